namespace PixelEngine
{
    /// <summary>
    /// Where one character sits in a font image.
    /// </summary>
    public class PixFontGlyph
    {
        /// <summary>
        /// The character this glyph draws.
        /// </summary>
        public ushort Character { get; set; }

        /// <summary>
        /// The left edge of the glyph in the font image.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// The top edge of the glyph in the font image.
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// The glyph's width in image pixels.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// The glyph's height in image pixels.
        /// </summary>
        public int Height { get; set; }
    }
}
