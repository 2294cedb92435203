/*
 * A robot-head wardrobe item built from the MetalicBoxWithEyes image, with look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class MetalicBoxWithEyes : WardrobeItem
    {
        public MetalicBoxWithEyes() : base("MetalicBoxWithEyes")
        {
            Name = "Robot Head";
            LookAtString = "It looks like metal.";
        }
    }
}
