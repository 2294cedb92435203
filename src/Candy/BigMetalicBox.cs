/*
 * A body-sized shiny box wardrobe item drawn with MetalicBoxBig, shown as Box where short names
 * are used.
 */
using PixelEngine;

namespace Candy
{
    public class BigMetalicBox : WardrobeItem
    {
        public BigMetalicBox() : base("MetalicBoxBig")
        {
            Name = "Body-Sized Shiny Box";
            ShortName = "Box";
            LookAtString = "Future, here we come!";
        }
    }
}
