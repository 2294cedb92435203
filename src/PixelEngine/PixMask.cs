using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// A collision mask taken from an image's alpha: a pixel is solid when its alpha is above 0.
    /// Coordinates are relative to MaskRectangle and follow its flips.
    /// </summary>
    public class PixMask
    {
        private PixColor[] data;
        private int dataWidth;

        /// <summary>
        /// Gets the image the mask was made from.
        /// </summary>
        public PixImage Image { get; private set; }

        /// <summary>
        /// Gets or sets the part of the texture the mask covers, such as one sprite sheet frame.
        /// </summary>
        public Rectangle MaskRectangle { get; set; }

        /// <summary>
        /// Gets or sets the flips applied to the mask, matching those the sprite is drawn with.
        /// </summary>
        public SpriteEffects SpriteEffects { get; set; }

        /// <summary>
        /// Initialize a mask covering the whole image. The pixels are read once, here.
        /// </summary>
        public PixMask(PixImage image)
        {
            Image = image;
            data = image.GetData();
            dataWidth = image.ActualWidth;
            MaskRectangle = new Rectangle(image.XOffset, image.YOffset, image.Width, image.Height);
        }

        /// <summary>
        /// Returns whether the pixel at x,y is solid. Outside the mask rectangle nothing is solid.
        /// </summary>
        public bool GetMask(int x, int y)
        {
            return GetPixel(x, y).A > 0;
        }

        /// <summary>
        /// Gets the image's colour at x,y, or transparent outside the mask rectangle.
        /// </summary>
        public PixColor GetPixel(int x, int y)
        {
            Rectangle rect = MaskRectangle;
            if (x < 0 || y < 0 || x >= rect.Width || y >= rect.Height)
            {
                return PixColor.Transparent;
            }
            if ((SpriteEffects & SpriteEffects.FlipHorizontally) != 0)
            {
                x = rect.Width - 1 - x;
            }
            if ((SpriteEffects & SpriteEffects.FlipVertically) != 0)
            {
                y = rect.Height - 1 - y;
            }
            return data[rect.X + x + (rect.Y + y) * dataWidth];
        }
    }
}
