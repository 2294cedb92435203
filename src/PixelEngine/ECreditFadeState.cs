/*
 * Lists the phases of a credits fade: in, shown, out and between.
 */
namespace PixelEngine
{
    enum ECreditFadeState
    {
        In,
        Show,
        Out,
        Between
    }
}
