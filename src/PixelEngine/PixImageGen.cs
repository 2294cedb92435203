namespace PixelEngine
{
    /// <summary>
    /// Reads and writes single pixels of an image's colour data, stored row by row.
    /// </summary>
    public static class PixImageGen
    {
        /// <summary>
        /// Gets the pixel at x,y of colour data that is width pixels wide.
        /// </summary>
        public static PixColor GetTexturePixel(PixColor[] data, int width, int x, int y)
        {
            return data[x + y * width];
        }

        /// <summary>
        /// Sets the pixel at x,y of colour data that is width pixels wide.
        /// </summary>
        public static void SetTexturePixel(PixColor[] data, int width, int x, int y, PixColor color)
        {
            data[x + y * width] = color;
        }
    }
}
