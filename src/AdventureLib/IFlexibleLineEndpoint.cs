/*
 * Declares an object that supplies a two-dimensional offset for a line endpoint.
 */
using Microsoft.Xna.Framework;

namespace AdventureLib
{
    public interface IFlexibleLineEndpoint
    {
        Vector2 LineOffset { get; }
    }
}
