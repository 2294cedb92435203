/*
 * A clean white sheet wardrobe item, short-named Sheet, with look-at text.
 */
using PixelEngine;

namespace Candy
{
    public class WhiteSheet : WardrobeItem
    {
        public WhiteSheet() : base("WhiteSheet")
        {
            Name = "Clean White Sheet";
            ShortName = "Sheet";
            LookAtString = "It's almost a costume in itself.\nIt just needs a little modification.";
        }
    }
}
