using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The line a speaker is saying, drawn above its head in the game's default font and kept on
    /// screen.
    /// </summary>
    public class TextBubble
    {
        private Speaker speaker;

        /// <summary>
        /// Gets or sets whether the bubble stays below the action context texts at the top of the
        /// screen, for speakers whose heads are near it.
        /// </summary>
        public bool AvoidActionContext { get; set; }

        /// <summary>
        /// Gets or sets the text shown; null or empty shows nothing.
        /// </summary>
        public string Text { get; set; }

        public TextBubble(Speaker speaker)
        {
            this.speaker = speaker;
        }

        /// <summary>
        /// Draws the text on a dark box, centred above the speaker.
        /// </summary>
        public void Draw(Pix2DGraphicsContext context)
        {
            PixFont font = PixGame.Instance.DefaultFont;
            if (string.IsNullOrEmpty(Text) || font == null)
            {
                return;
            }
            int margin = PixGame.PixelScale;
            Vector2 size = font.MeasureString(Text, 1);
            PixScene2D scene = speaker.Scene;
            float x = speaker.MidX - size.X / 2;
            float y = speaker.Y - size.Y - margin * 3;
            // Kept inside the screen so lines of speakers near an edge stay readable.
            x = MathHelper.Clamp(x, scene.CameraX + margin, scene.CameraX + PixGame.Instance.ScreenWidth - size.X - margin);
            float top = scene.CameraY + margin;
            if (AvoidActionContext)
            {
                top += font.TextHeight * 3;
            }
            if (y < top)
            {
                y = top;
            }
            Rectangle box = new Rectangle((int)x - margin, (int)y - margin, (int)size.X + margin * 2, (int)size.Y + margin * 2);
            context.DrawRectangle(ref box, 0.011f, new PixColor(0, 0, 0, 160));
            font.DrawString(context, Text, x, y, 0.01f, PixColor.White, 1);
        }
    }
}
