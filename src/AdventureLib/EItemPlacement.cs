/*
 * Lists the places in a room where an item may be put.
 */
namespace AdventureLib
{
    public enum EItemPlacement
    {
        Anywhere,
        FloorMid,
        FloorBack,
        FloorFront,
        Wall,
        Ceiling
    }
}
