/*
 * Lists an item's stacking options: none, top, bottom or both.
 */
namespace AdventureLib
{
    public enum EItemStackable
    {
        None,
        Top, 
        Bottom,
        Both
    }
}
