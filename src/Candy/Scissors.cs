/*
 * Scissors wardrobe item with a plural name and no look-at text set.
 */
using PixelEngine;

namespace Candy
{
    public class Scissors : WardrobeItem
    {
        public Scissors() : base("Scissors")
        {
            Name = "Scissors";
            IsNamePlural = true;
        }
    }
}
