/*
 * Lists where one room can sit relative to another room.
 */
namespace AdventureLib
{
    public enum ERoomPosition
    {
        Above,
        Below,
        ToRight,
        ToLeft
    }
}
