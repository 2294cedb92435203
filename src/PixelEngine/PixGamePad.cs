/*
 * Declares enums naming gamepad axes (left-right, up-down, trigger) and a left or right side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    public enum EGamePadAxis
    {
        LeftRight,
        UpDown,
        Trigger
    }

    public enum EGamePad
    {
        Left,
        Right
    }
}
