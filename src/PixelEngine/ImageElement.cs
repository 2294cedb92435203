using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Shows an image, or a part of it, enlarged by Scale and tinted by Color.
    /// </summary>
    public class ImageElement : UIElement
    {
        /// <summary>
        /// Gets or sets the image shown.
        /// </summary>
        public PixImage Image { get; set; }

        /// <summary>
        /// Gets or sets how many screen pixels one image pixel takes.
        /// </summary>
        public float Scale { get; set; } = 1;

        /// <summary>
        /// Gets or sets the part of the image shown; empty shows the whole image.
        /// </summary>
        public Rectangle SourceRectangle { get; set; }

        /// <summary>
        /// Gets or sets the tint.
        /// </summary>
        public PixColor Color { get; set; } = PixColor.White;

        public ImageElement()
        {
        }

        public ImageElement(PixImage image)
        {
            Image = image;
        }

        private Rectangle Source => SourceRectangle.IsEmpty ? new Rectangle(0, 0, Image.Width, Image.Height) : SourceRectangle;

        protected override void MeasureContents(out float width, out float height)
        {
            width = Source.Width * Scale;
            height = Source.Height * Scale;
        }

        /// <summary>
        /// Stretches the image over the element.
        /// </summary>
        protected override void DrawContents()
        {
            Rectangle source = Source;
            Rectangle destination = Layout.ToRectangle();
            UserInterface.GraphicsContext.DrawImage(Image, UserInterface.NextDepth(), ref source, ref destination, Color);
        }
    }
}
