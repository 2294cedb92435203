/*
 * Foil-covered boxes wardrobe item with a plural name, short name Boxes, and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class MetalicBoxes : WardrobeItem
    {
        public MetalicBoxes() : base("MetalicBoxes")
        {
            Name = "Foil-Covered Boxes";
            ShortName = "Boxes";
            IsNamePlural = true;
            LookAtString = "Cool, they look like metal.";
        }
    }
}
