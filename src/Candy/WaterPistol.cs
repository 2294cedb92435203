/*
 * A water pistol wardrobe item with its display name and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class WaterPistol : WardrobeItem
    {
        public WaterPistol() : base("WaterPistol")
        {
            Name = "Water Pistol";
            LookAtString = "One of the Trick-or-Treaters dropped it.\nFinders keepers!";
        }
    }
}
