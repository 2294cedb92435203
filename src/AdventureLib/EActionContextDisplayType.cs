/*
 * Lists the input methods an action context can be shown for.
 */
namespace AdventureLib
{
    public enum EActionContextDisplayType
    {
        Keyboard,
        GamePad,
        Touch
    }
}
