/*
 * Wraps one WardrobeItem as a selectable tile in the wardrobe's item row. The constructor uses the
 * item's InWardrobeImage when it has one, otherwise its normal Image. It crops to SrcRectangle
 * only when the normal image is used and the rectangle is not empty. A tap toggles IsSelected,
 * moves WardrobeUI's cursor highlight to this tile and plays a sound. ToggleSelected flips the
 * flag and paints the child yellow or transparent. This is separate from the cursor highlight,
 * which WardrobeUI paints on the tile itself.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class WardrobeItemDisplay : UIElementWrapper
    {
        public WardrobeItem Item { get; private set; }

        public bool IsSelected { get; set; }
        private WardrobeUI wardrobeUI;

        public WardrobeItemDisplay(WardrobeItem item, WardrobeUI wardrobeUI)
        {
            this.Item = item;
            this.wardrobeUI = wardrobeUI;
            this.HorizontalAlignment = EHorizontalAlignment.Center;
            this.HorizontalPadding = PixGame.PixelScale / 2;
            this.VerticalAlignment = EVerticalAlignment.Stretch;
            PixImage image = item.InWardrobeImage ?? item.Image;
            Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);
            if (image == item.Image && item.SrcRectangle != Rectangle.Empty)
            {
                srcRect = item.SrcRectangle;
            }
            this.Child = new ImageElement(image)
            {   
                SourceRectangle = srcRect,
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalAlignment = EVerticalAlignment.Bottom
            };
            
        }

        /// <summary>
        /// Only taps are handled here; other gestures go to the base class.
        /// </summary>
        public override bool HandleGesture(PixGesture gesture)
        {
            if(gesture.GestureType == EGestureType.Tap)
            {
                this.ToggleSelected();
                Wardrobe.WardrobeUI.SetSelectedChild(this);
                PixGame.Instance.PlaySound("MenuSelect");
                return true;
            }
            return base.HandleGesture(gesture);
        }

        public void ToggleSelected()
        {
            this.IsSelected = !this.IsSelected;
            this.Child.BackgroundColor = this.IsSelected ? PixColor.Yellow : PixColor.Transparent;
        }
    }
}
