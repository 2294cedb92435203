/*
 * Draws one image at any size as a three-by-three grid: corners keep their texel size, edge strips
 * stretch along one axis and the centre stretches along both. Setting Image recomputes how the
 * image is split. Update rebuilds the nine source/destination rectangle pairs from the current
 * position and size, and Draw renders them. A change to X, Y, Width or Height therefore shows only
 * after the next Update.
 */
namespace PixelEngine
{
    public class NinePatchDrawable : PixDrawable
    {
        /// <summary>
        /// The nine grid cells, listed top row to bottom row and left to right within a row; Update
        /// rewrites them and Draw reads them.
        /// </summary>
        NinePatchRectangle ul, um, ur;
        NinePatchRectangle ml, m, mr;
        NinePatchRectangle ll, lm, lr;

        /// <summary>
        /// Half the image size, rounded down; each corner uses this many texels in both its source
        /// and its destination.
        /// </summary>
        public int CornerTexelWidth { get; private set; }
        public int CornerTexelHeight { get; private set; }
        /// <summary>
        /// Whatever is left of the image after two corners: 0 for even sizes and 1 for odd ones.
        /// </summary>
        int midTexelWidth, midTexelHeight;

        /// <summary>
        /// Declared with new, not override, so this accessor applies only through a
        /// NinePatchDrawable reference; its setter writes the width field directly.
        /// </summary>
        public new float Width
        {
            get { return base.Width; }
            set { width = value; }
        }

        public new float Height
        {
            get { return base.Height; }
            set { height = value; }
        }

        public NinePatchDrawable(PixImage image)
        {
            Image = image;
            UpdateImage();
        }

        public override PixImage Image
        {
            get
            {
                return base.Image;
            }
            // A new image must refresh the corner and middle sizes, or Update would slice it with
            // the old image's sizes.
            set
            {
                base.Image = value;
                UpdateImage();
            }
        }

        public void UpdateImage()
        {
            // Integer division, e.g. a 5-texel-wide image gives corners of 2 and a middle column
            // of 1.
            CornerTexelWidth = Image.Width / 2;
            CornerTexelHeight = Image.Height / 2;
            midTexelWidth = Image.Width - CornerTexelWidth * 2;
            midTexelHeight = Image.Height - CornerTexelHeight * 2;
        }


        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            // Screen space left for the stretched middle after both corners, e.g. Width 40 with
            // 2-texel corners gives 36, which puts the columns at X, X+2 and X+38. Below twice the
            // corner size the value is negative.
            int destWidth = (int)Width - CornerTexelWidth * 2;
            int destHeight = (int)Height - CornerTexelHeight * 2;

            // Source columns start at 0, CornerTexelWidth and CornerTexelWidth+midTexelWidth;
            // destination columns start at X, X+CornerTexelWidth and X+CornerTexelWidth+destWidth.
            // Rows follow the same pattern, and (int) casts truncate X and Y toward zero.
            ul = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(0, 0, CornerTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X, (int)Y, CornerTexelWidth, CornerTexelHeight)
            };
            um = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth, 0, midTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth, (int)Y, destWidth, CornerTexelHeight)
            };
            ur = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth + midTexelWidth, 0, CornerTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth + destWidth, (int)Y, CornerTexelWidth, CornerTexelHeight)
            };
            ml = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(0, CornerTexelHeight, CornerTexelWidth, midTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X, (int)Y + CornerTexelHeight, CornerTexelWidth, destHeight)
            };
            m = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth, CornerTexelHeight, midTexelWidth, midTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth, (int)Y + CornerTexelHeight, destWidth, destHeight)
            };
            mr = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth + midTexelWidth, CornerTexelHeight, CornerTexelWidth, midTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth + destWidth, (int)Y + CornerTexelHeight, CornerTexelWidth, destHeight)
            };
            ll = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(0, CornerTexelHeight + midTexelHeight, CornerTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X, (int)Y + CornerTexelHeight + destHeight, CornerTexelWidth, CornerTexelHeight)
            };
            lm = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth, CornerTexelHeight + midTexelHeight, midTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth, (int)Y + CornerTexelHeight + destHeight, destWidth, CornerTexelHeight)
            };
            lr = new NinePatchRectangle()
            {
                Source = new Microsoft.Xna.Framework.Rectangle(CornerTexelWidth + midTexelWidth, CornerTexelHeight + midTexelHeight, CornerTexelWidth, CornerTexelHeight),
                Destination = new Microsoft.Xna.Framework.Rectangle((int)X + CornerTexelWidth + destWidth, (int)Y + CornerTexelHeight + destHeight, CornerTexelWidth, CornerTexelHeight)
            };
        }

        public override void Draw()
        {
            if (!Visible)
            {
                return;
            }
            // Reads only the rectangles stored by the latest Update, so Update has to run first.
            graphicsContext.DrawImage(Image, Depth, ref ul.Source, ref ul.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref um.Source, ref um.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref ur.Source, ref ur.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref ml.Source, ref ml.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref m.Source, ref m.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref mr.Source, ref mr.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref ll.Source, ref ll.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref lm.Source, ref lm.Destination, Color);
            graphicsContext.DrawImage(Image, Depth, ref lr.Source, ref lr.Destination, Color);
        }
    }
}
