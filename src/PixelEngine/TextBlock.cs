using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Text in the game's default font, in white; lines are split at '\n'. Null shows nothing.
    /// </summary>
    public class TextBlock : UIElement
    {
        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string Text { get; set; }

        public TextBlock()
        {
        }

        public TextBlock(string text)
        {
            Text = text;
        }

        protected override void MeasureContents(out float width, out float height)
        {
            Vector2 size = Text == null ? Vector2.Zero : PixGame.Instance.DefaultFont.MeasureString(Text, 1);
            width = size.X;
            height = size.Y;
        }

        protected override void DrawContents()
        {
            if (Text != null)
            {
                PixGame.Instance.DefaultFont.DrawString(UserInterface.GraphicsContext, Text, Layout.Offset.X, Layout.Offset.Y, UserInterface.NextDepth(), PixColor.White, 1);
            }
        }
    }
}
