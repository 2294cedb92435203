/*
 * Lists the four directions an object can face.
 */
namespace AdventureLib
{
    public enum EObjectFacingDirection
    {
        Left,
        Right,
        Front,
        Back
    }
}
