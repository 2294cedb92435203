/*
 * A window seen from inside that draws a sky image behind its frame. The sky is tinted by the sky
 * colour at the window's height and by the room's light level.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    public class InsideWindow : Window
    {
        private PixImage backgroundImage;
        public InsideWindow()
        {
            Animation = new PixAnimation("Window");
            Animation.AddSequence("Closed", new int[] { 0 }, 0f, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0f, false);
            backgroundImage = PixGame.Instance.GetImage("WindowBackgroundSky");
        }

        public override void Draw()
        {
            base.Draw();
            // The background uses the window animation's current frame index, so the closed and
            // open frames line up.
            Rectangle backgroundSrcRect = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            // The background is offset by 0.001 in depth from the window itself.
            Scene.DrawImage(backgroundImage, X, Y, Depth - 0.001f, ref backgroundSrcRect, InGame.Instance.GetSkyColor(MidY) * Room.LightLevel);
        }
    }
}
