/*
 * Lists the two axis orientations for this input: horizontal and vertical.
 */
namespace PixelEngine
{
    public enum EJoyToucpadAxisType
    {
        Horizontal,
        Vertical
    }
}
