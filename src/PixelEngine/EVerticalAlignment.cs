/*
 * Vertical placement modes for UI elements, including stretch and absolute.
 */
namespace PixelEngine
{
    public enum EVerticalAlignment
    {
        Top,
        Bottom,
        Center,
        Stretch,
        Absolute
    }
}
