namespace PixelEngine
{
    /// <summary>
    /// A line of text in a scene, in the game's default font and the drawable's Color, with its
    /// top left at X,Y. It is drawn in front of the scene.
    /// </summary>
    public class PixText : PixDrawable
    {
        /// <summary>
        /// Gets or sets the text; null draws nothing.
        /// </summary>
        public string Text { get; set; }

        public PixText(string text)
        {
            Text = text;
            Depth = 0;
        }

        public override void Draw()
        {
            if (!Visible || Text == null)
            {
                return;
            }
            // The camera is added back for absolute drawing, as PixDrawable does.
            float x = DrawAbsolute ? X + Scene.CameraX : X;
            float y = DrawAbsolute ? Y + Scene.CameraY : Y;
            PixGame.Instance.DefaultFont.DrawString(graphicsContext, Text, x, y, Depth, Color, 1);
        }
    }
}
