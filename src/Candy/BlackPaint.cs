/*
 * Black spray paint item. Its name is treated as plural and the item is marked not divisible.
 */
using PixelEngine;

namespace Candy
{
    public class BlackPaint : WardrobeItem
    {
        public BlackPaint() : base("BlackSprayPaint")
        {
            Name = "Black Spray Paint";
            ShortName = "Spray Paint";
            LookAtString = "It says:\n'World's Fastest Drying Paint'.";
            IsNamePlural = true;
            IsDivisible = false;
        }
    }
}
