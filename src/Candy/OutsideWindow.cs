/*
 * A window seen from outside whose animation splits the Window image into two half-width frames,
 * closed and open. It draws a lit background behind the frame with no tint.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    public class OutsideWindow : Window
    {
        private PixImage backgroundImage;
        public OutsideWindow()
        {
            PixImage image = PixGame.Instance.GetImage("Window");
            // Frame width is half the sheet, so frame 0 is the left half and frame 1 the right
            // half.
            Animation = new PixAnimation(image, image.Width / 2, image.Height);
            Animation.AddSequence("Closed", new int[] { 0 }, 0f, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0f, false);
            backgroundImage = PixGame.Instance.GetImage("WindowOutsideLight");
        }

        /// <summary>
        /// Shows the open frame after the base open logic.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            Animation.PlaySequence("Open");
        }

        public override void Draw()
        {
            base.Draw();
            Rectangle backgroundSrcRect = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            // Uses the current window frame index and a 0.001 depth offset. The white colour
            // leaves the background unaffected by room lighting.
            Scene.DrawImage(backgroundImage, X, Y, Depth - 0.001f, ref backgroundSrcRect, PixColor.White);
        }
    }
}
