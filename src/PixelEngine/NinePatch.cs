using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A frame drawn from an image cut in a 3x3 grid: the corners, half the image each way, keep
    /// their size, the edges and centre stretch. The child sits inside the corners.
    /// </summary>
    public class NinePatch : UIElementWrapper
    {
        private bool drawCenter;

        /// <summary>
        /// Gets the frame image.
        /// </summary>
        public PixImage Image { get; private set; }

        /// <summary>
        /// Initialize a frame; with drawCenter false the middle piece is left out, so what is
        /// behind shows through.
        /// </summary>
        public NinePatch(PixImage image, bool drawCenter = true)
        {
            Image = image;
            this.drawCenter = drawCenter;
        }

        public override UILayout ContentLayout => new UILayout(Layout.Offset + new Vector2(Image.Width / 2, Image.Height / 2),
            Layout.Width - Image.Width / 2 * 2, Layout.Height - Image.Height / 2 * 2);

        protected override void MeasureContents(out float width, out float height)
        {
            base.MeasureContents(out width, out height);
            width += Image.Width / 2 * 2;
            height += Image.Height / 2 * 2;
        }

        protected override void DrawContents()
        {
            Rectangle area = Layout.ToRectangle();
            int cornerWidth = Image.Width / 2, cornerHeight = Image.Height / 2;
            Span<int> sourceX = stackalloc[] { 0, cornerWidth, Image.Width - cornerWidth, Image.Width };
            Span<int> sourceY = stackalloc[] { 0, cornerHeight, Image.Height - cornerHeight, Image.Height };
            Span<int> destinationX = stackalloc[] { area.Left, area.Left + cornerWidth, area.Right - cornerWidth, area.Right };
            Span<int> destinationY = stackalloc[] { area.Top, area.Top + cornerHeight, area.Bottom - cornerHeight, area.Bottom };
            float depth = UserInterface.NextDepth();
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    if (drawCenter || row != 1 || column != 1)
                    {
                        Rectangle source = new Rectangle(sourceX[column], sourceY[row], sourceX[column + 1] - sourceX[column], sourceY[row + 1] - sourceY[row]);
                        Rectangle destination = new Rectangle(destinationX[column], destinationY[row],
                            destinationX[column + 1] - destinationX[column], destinationY[row + 1] - destinationY[row]);
                        UserInterface.GraphicsContext.DrawImage(Image, depth, ref source, ref destination, PixColor.White);
                    }
                }
            }
            base.DrawContents();
        }
    }
}
