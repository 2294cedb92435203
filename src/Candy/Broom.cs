/*
 * A straw broom wardrobe item using the Broom image and look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class Broom : WardrobeItem
    {
        public Broom() : base("Broom")
        {
            Name = "Broom";
            LookAtString = "It's a straw broom.";
        }
    }
}
