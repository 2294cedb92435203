/*
 * A cardboard box with holes cut in it, short-named Box, with look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class SmallBoxWithEyes : WardrobeItem
    {
        public SmallBoxWithEyes() : base("BoxSmallWithEyes")
        {
            Name = "Box with Holes";
            ShortName = "Box";
            LookAtString = "It's a cardboard box\nwith holes in it.";
        }
    }
}
