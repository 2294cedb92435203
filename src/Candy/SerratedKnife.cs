/*
 * The serrated knife. Holding it lets the player open the pumpkin carving popup.
 */
using PixelEngine;

namespace Candy
{
    public class SerratedKnife : WardrobeItem
    {
        public SerratedKnife() : base("SerratedKnife")
        {
            Name = "Serrated Knife";
            LookAtString = "Good for cutting cardboard.\nAnd pumpkins!";
        }
    }
}
