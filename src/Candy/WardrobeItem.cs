/*
 * Base for costume items. It holds a separate wardrobe image that defaults to the image the item
 * is built with.
 */
using PixelEngine;

namespace Candy
{
    public class WardrobeItem : AdventureLib.InventoryItem
    {
        public PixImage InWardrobeImage { get; set; }

        public WardrobeItem() : base() { }
        public WardrobeItem(string imageName) : base(imageName)
        {
            InWardrobeImage = Image;
        }
    }
}
