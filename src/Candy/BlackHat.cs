/*
 * A black hat wardrobe item with its display name and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class BlackHat : WardrobeItem
    {
        public BlackHat() : base("BlackHat")
        {
            Name = "Black Hat";
            LookAtString = "It's stiff and pointy now\nthat I've painted it.";
        }
    }
}
