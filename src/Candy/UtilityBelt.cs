/*
 * A utility belt wardrobe item with its display name and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class UtilityBelt : WardrobeItem
    {
        public UtilityBelt() : base("UtilityBelt")
        {
            Name = "Utility Belt";
            LookAtString = "It's got lots of pockets.";
        }
    }
}
