using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// A font with 8x8 glyphs. The first row holds the letters a-z,
    /// the second row the digits 0-9 followed by punctuation (.,;:!? - %).
    /// The space glyph is the bottom-right cell of the image.
    /// </summary>
    public class PixFixedWidthFont : PixFont
    {
        public PixFixedWidthFont(PixImage fontImage)
        {
            this.fontImage = fontImage;
            width = fontImage.Width;
            height = fontImage.Height;

            InitializeFixedWidth();

            // Every glyph is 8 pixels tall, so text height and empty-row height are both one glyph
            // row.
            TextHeight = emptyRowHeight = rowHeight;
        }

        private void InitializeFixedWidth()
        {
            IsFixedWidth = true;
            rowHeight = 8;

            //Initialize alphabet.
            for (int i = 0; i < 26; ++i)
            {
                // Upper and lower case share the same cells, so text renders with one set of
                // letter shapes.
                glyphs['A' + i] = new PixFontGlyph() { Character = (ushort)('A' + i), X = i * 8, Y = 0, Width = 8, Height = 8 };
                glyphs['a' + i] = new PixFontGlyph() { Character = (ushort)('a' + i), X = i * 8, Y = 0, Width = 8, Height = 8 };
            }

            //Initialize numbers row.
            for (int i = 0; i < 10; ++i)
            {
                glyphs['0' + i] = new PixFontGlyph() { Character = (ushort)('0' + i), X = i * 8, Y = 8, Width = 8, Height = 8 };
            }

            // White space
            glyphs[' '] = new PixFontGlyph() { Character = ' ', X = width - 8, Y = height - 8, Width = 8, Height = 8 };

            //Assign the other panels using ASCII character numbers for them.
            glyphs['.'] = new PixFontGlyph() { Character = '.', X = 10*8, Y = 8, Width = 8, Height = 8 };
            glyphs[','] = new PixFontGlyph() { Character = ',', X = 11*8, Y = 8, Width = 8, Height = 8 };
            glyphs[';'] = new PixFontGlyph() { Character = ';', X = 12*8, Y = 8, Width = 8, Height = 8 };
            glyphs[':'] = new PixFontGlyph() { Character = ':', X = 13*8, Y = 8, Width = 8, Height = 8 };
            glyphs['!'] = new PixFontGlyph() { Character = '!', X = 14 * 8, Y = 8, Width = 8, Height = 8 };
            glyphs['?'] = new PixFontGlyph() { Character = '?', X = 15 * 8, Y = 8, Width = 8, Height = 8 };
            glyphs['-'] = new PixFontGlyph() { Character = '-', X = 17 * 8, Y = 8, Width = 8, Height = 8 };
            glyphs['%'] = new PixFontGlyph() { Character = '%', X = 19 * 8, Y = 8, Width = 8, Height = 8 };
        }
    }
}
