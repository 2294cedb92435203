/*
 * A head-sized shiny box wardrobe item drawn with MetalicBoxSmall, short-named Box.
 */
using PixelEngine;

namespace Candy
{
    public class SmallMetalicBox : WardrobeItem
    {
        public SmallMetalicBox() : base("MetalicBoxSmall")
        {
            Name = "Head-Sized Shiny Box";
            ShortName = "Box";
            LookAtString = "Cool, it looks like metal.";
        }
    }
}
