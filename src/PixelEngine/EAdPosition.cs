/*
 * Lists where an ad is shown: the top or the bottom.
 */
namespace PixelEngine
{
    public enum EAdPosition
    {
        Top,
        Bottom
    }
}
