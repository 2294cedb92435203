/*
 * A small, clean cardboard box wardrobe item, short-named Box.
 */
using PixelEngine;

namespace Candy
{
    public class SmallBox : WardrobeItem
    {
        public SmallBox() : base("BoxSmall")
        {
            Name = "Small Cardboard Box";
            ShortName = "Box";
            LookAtString = "It's nice and clean inside.";
        }
    }
}
