/*
 * Heavy duty tin foil item, short-named Tin Foil, with a plural name and not divisible.
 */
using PixelEngine;

namespace Candy
{
    public class TinFoil : WardrobeItem
    {
        public TinFoil() : base("TinFoil")
        {
            Name = "Heavy Duty Tin Foil";
            ShortName = "Tin Foil";
            LookAtString = "Ooh, shiny.";
            IsNamePlural = true;
            IsDivisible = false;
        }
    }
}
