using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// Draws images and rectangles of a 2D scene through the game's SpriteBatch. Positions are in
    /// world pixels: the scene's camera is subtracted. Between Begin and End the draws are sorted
    /// by depth, 1 at the back and 0 at the front.
    /// </summary>
    public class Pix2DGraphicsContext
    {
        private PixScene2D scene;

        /// <summary>
        /// Initialize a context that draws for a scene.
        /// </summary>
        public Pix2DGraphicsContext(PixScene2D scene)
        {
            this.scene = scene;
        }

        private SpriteBatch SpriteBatch => PixGame.Instance.SpriteBatch;

        /// <summary>
        /// Starts collecting draws.
        /// </summary>
        public void Begin()
        {
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp);
        }

        /// <summary>
        /// Draws what was collected since Begin, back to front.
        /// </summary>
        public void End()
        {
            SpriteBatch.End();
        }

        /// <summary>
        /// Draws the source part of an image stretched over the destination rectangle.
        /// </summary>
        public void DrawImage(PixImage image, float depth, ref Rectangle source, ref Rectangle destination, PixColor color)
        {
            Rectangle dest = new Rectangle(destination.X - (int)scene.CameraX, destination.Y - (int)scene.CameraY, destination.Width, destination.Height);
            SpriteBatch.Draw(image.Texture, dest, Offset(image, source), color.ToNativeColor(), 0, Vector2.Zero, SpriteEffects.None, depth);
        }

        /// <summary>
        /// Draws the source part of an image at x,y, enlarged by scale and flipped by effects.
        /// </summary>
        public void DrawImage(PixImage image, int x, int y, float depth, ref Rectangle source, PixColor color, float scale, SpriteEffects effects)
        {
            SpriteBatch.Draw(image.Texture, new Vector2(x - (int)scene.CameraX, y - (int)scene.CameraY), Offset(image, source), color.ToNativeColor(), 0, Vector2.Zero, scale, effects, depth);
        }

        /// <summary>
        /// Fills the source rectangle's size at x,y with the image repeated. The source position
        /// wraps around the image, so it scrolls the pattern.
        /// </summary>
        public void DrawImageTiled(PixImage image, int x, int y, float depth, ref Rectangle source, PixColor color, float scale)
        {
            int startX = PixUtil.Mod(source.X, image.Width);
            int startY = PixUtil.Mod(source.Y, image.Height);
            for (int tileY = 0; tileY < source.Height;)
            {
                int srcY = (startY + tileY) % image.Height;
                int height = System.Math.Min(image.Height - srcY, source.Height - tileY);
                for (int tileX = 0; tileX < source.Width;)
                {
                    int srcX = (startX + tileX) % image.Width;
                    int width = System.Math.Min(image.Width - srcX, source.Width - tileX);
                    Rectangle tile = new Rectangle(srcX, srcY, width, height);
                    DrawImage(image, x + (int)(tileX * scale), y + (int)(tileY * scale), depth, ref tile, color, scale, SpriteEffects.None);
                    tileX += width;
                }
                tileY += height;
            }
        }

        /// <summary>
        /// Fills a rectangle with a colour.
        /// </summary>
        public void DrawRectangle(ref Rectangle rectangle, float depth, PixColor color)
        {
            Rectangle source = new Rectangle(0, 0, 1, 1);
            DrawImage(PixGame.Instance.SingleWhitePixelImage, depth, ref source, ref rectangle, color);
        }

        private static Rectangle Offset(PixImage image, Rectangle source)
        {
            return new Rectangle(source.X + image.XOffset, source.Y + image.YOffset, source.Width, source.Height);
        }
    }
}
