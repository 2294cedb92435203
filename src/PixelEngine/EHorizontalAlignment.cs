/*
 * Horizontal placement modes for UI elements, including stretch and absolute.
 */
namespace PixelEngine
{
    public enum EHorizontalAlignment
    {
        Left,
        Right,
        Center,
        Stretch,
        Absolute
    }
}
