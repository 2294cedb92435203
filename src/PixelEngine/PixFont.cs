using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A bitmap font drawn from glyphs of a font image. Sizes are in font image pixels and are
    /// multiplied by the scale given to MeasureString and DrawString.
    /// </summary>
    public class PixFont
    {
        /// <summary>
        /// The colour that separates glyphs in a font image read by PixFont(PixImage).
        /// </summary>
        private static readonly PixColor keyColor = new PixColor(255, 0, 255, 255);

        protected PixImage fontImage;
        protected int width, height;
        protected int rowHeight, emptyRowHeight;

        /// <summary>
        /// Glyphs indexed by character code.
        /// </summary>
        protected PixFontGlyph[] glyphs = new PixFontGlyph[256];

        /// <summary>
        /// Gets or sets whether every glyph has the same width.
        /// </summary>
        public bool IsFixedWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of a line of text.
        /// </summary>
        public int TextHeight { get; set; }

        /// <summary>
        /// Gets or sets the pixels added between two glyphs; negative draws them closer.
        /// </summary>
        public int Spacing { get; set; }

        /// <summary>
        /// Gets or sets the gap between lines as a share of TextHeight; negative overlaps the lines.
        /// </summary>
        public float LineSpacing { get; set; } = 0.25f;

        protected PixFont()
        {
        }

        /// <summary>
        /// Reads a font image in which each glyph is a rectangle bordered by magenta (255,0,255)
        /// pixels. Glyphs are taken row by row, left to right, as the characters from ' ' on.
        /// </summary>
        public PixFont(PixImage fontImage)
        {
            this.fontImage = fontImage;
            width = fontImage.Width;
            height = fontImage.Height;
            PixColor[] data = fontImage.GetData();
            Func<int, int, bool> isKey = (x, y) => data[x + y * fontImage.ActualWidth] == keyColor;
            int character = ' ';
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // A glyph starts at a pixel with a border (or the image edge) above and to its left.
                    if (isKey(x, y) || (x > 0 && !isKey(x - 1, y)) || (y > 0 && !isKey(x, y - 1)) || character >= glyphs.Length)
                    {
                        continue;
                    }
                    int w = 1, h = 1;
                    while (x + w < width && !isKey(x + w, y))
                    {
                        w++;
                    }
                    while (y + h < height && !isKey(x, y + h))
                    {
                        h++;
                    }
                    glyphs[character] = new PixFontGlyph() { Character = (ushort)character, X = x, Y = y, Width = w, Height = h };
                    character++;
                    rowHeight = Math.Max(rowHeight, h);
                }
            }
            TextHeight = emptyRowHeight = rowHeight;
        }

        /// <summary>
        /// Gets the size of text drawn at a scale. Lines are split at '\n'.
        /// </summary>
        public Vector2 MeasureString(string text, float scale)
        {
            return Layout(text, 0, 0, scale, null);
        }

        /// <summary>
        /// Draws text with its top left at x,y through a scene's graphics context.
        /// </summary>
        public void DrawString(Pix2DGraphicsContext context, string text, float x, float y, float depth, PixColor color, float scale)
        {
            Layout(text, x, y, scale, (src, dest) => context.DrawImage(fontImage, depth, ref src, ref dest, color));
        }

        /// <summary>
        /// Places each glyph, passing its source and destination rectangles to draw, and returns the
        /// size of the text. A character without a glyph takes the space glyph.
        /// </summary>
        private Vector2 Layout(string text, float x, float y, float scale, Action<Rectangle, Rectangle> draw)
        {
            string[] lines = text.Split('\n');
            float textWidth = 0;
            float lineY = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                float lineX = 0;
                foreach (char c in lines[i])
                {
                    PixFontGlyph glyph = (c < glyphs.Length ? glyphs[c] : null) ?? glyphs[' '];
                    if (lineX > 0)
                    {
                        lineX += Spacing;
                    }
                    draw?.Invoke(new Rectangle(glyph.X, glyph.Y, glyph.Width, glyph.Height),
                        new Rectangle((int)(x + lineX * scale), (int)(y + lineY * scale), (int)(glyph.Width * scale), (int)(glyph.Height * scale)));
                    lineX += glyph.Width;
                }
                textWidth = Math.Max(textWidth, lineX);
                lineY += lines[i].Length == 0 ? emptyRowHeight : TextHeight;
                if (i < lines.Length - 1)
                {
                    lineY += LineSpacing * TextHeight;
                }
            }
            return new Vector2(textWidth, lineY) * scale;
        }
    }
}
