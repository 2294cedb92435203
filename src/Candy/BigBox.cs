/*
 * A big cardboard box wardrobe item with a shorter inventory name and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class BigBox : WardrobeItem
    {
        public BigBox() : base("BoxBig")
        {
            Name = "Big Cardboard Box";
            ShortName = "Big Box";
            LookAtString = "I think I can fit in it.";
        }
    }
}
