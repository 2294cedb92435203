using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// One of the nine pieces of a nine-patch: the part of the image it takes and where it is drawn.
    /// </summary>
    public struct NinePatchRectangle
    {
        /// <summary>
        /// The source rectangle within the image.
        /// </summary>
        public Rectangle Source;

        /// <summary>
        /// The rectangle the piece is drawn into.
        /// </summary>
        public Rectangle Destination;
    }
}
