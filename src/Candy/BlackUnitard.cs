/*
 * A black unitard wardrobe item, listed as Unitard where the short name is used.
 */
using PixelEngine;

namespace Candy
{
    public class BlackUnitard : WardrobeItem
    {
        public BlackUnitard() : base("BlackUnitard")
        {
            Name = "Full Body Unitard";
            ShortName = "Unitard";
            LookAtString = "It's from a dance recital when\nI was little. I was a shadow.";
        }
    }
}
