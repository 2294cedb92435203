/*
 * Robot parts wardrobe item with a plural name. It sets no look-at text here.
 */
using PixelEngine;

namespace Candy
{
    public class MetalicBoxesWithEyes : WardrobeItem
    {
        public MetalicBoxesWithEyes() : base("MetalicBoxesWithEyes")
        {
            Name = "Robot Parts";
            IsNamePlural = true;
        }
    }
}
