/*
 * A hook that holds one HangableItem on a spring. Adding an item swaps in the band image and
 * places the item EquilibriumLength below the hook. Update then applies a damped Hooke's-law force
 * to the item's vertical speed each frame and picks an Up or Down animation from that speed. Draw
 * crops the band image so it reaches down to the item's middle, and removing the item restores the
 * bare hook image.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class HangingBand : ItemContainer
    {
        public float EquilibriumLength { get; set; }
        public float SpringConstant { get; set; }

        public override Rectangle BoundingBox
        {
            get
            {
                // The box reaches ten scaled pixels below the image height.
                return new Rectangle((int)X, (int)Y, (int)Width, (int)Height + PixGame.PixelScale * 10);
            }
        }

        public HangingBand()
        {
            Image = PixGame.Instance.GetImage("HangingHook");
            Open = true;
            SpringConstant = 30;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            return "Hang " + item.Name + " on Hook";
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            if (Item != null)
            {
                // An item already held when the hook enters the game is put at its rest position.
                Item.MidPoint = new Vector2(MidX, Y + EquilibriumLength);
                Item.Animation.PlaySequence("Down");
            }
        }

        public override bool AddItem(InventoryItem item, bool force)
        {
            if(!(item is HangableItem))
            {
                InGame.Instance.Player.SayText("That won't work!");
                return false;
            }

            // Passes force as true whatever the caller supplied; items that are not HangableItem
            // were already rejected above.
            if(base.AddItem(item, true))
            {
                (Item as HangableItem).Hang(this);
                Item.MidPoint = new Vector2(MidX, Y + EquilibriumLength);
                Item.Animation.PlaySequence("Down");
                Image = PixGame.Instance.GetImage("HangingBand");
                return true;
            }
            else return false;
        }

        public override bool RemoveItem(InventoryItem item, bool force)
        {
            if(base.RemoveItem(item, force))
            {
                Image = PixGame.Instance.GetImage("HangingHook");
                (item as HangableItem).UnHang();
                ActionString = null;
                return true;
            }
            return false;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if(Item != null)
            {
                // Positive when the item's middle hangs below rest. For example, with
                // SpringConstant 30, a stretch of 10 and a 0.1 s frame, DY changes by -30 * 10 *
                // 0.1 = -30.
                float stretchLength = Item.MidY - (Y + EquilibriumLength);
                //Hook's law
                Item.DY += -SpringConstant * stretchLength * secondsElapsed;

                //cause it to decay
                Item.DY *= .99f;

                // Speeds within one scaled pixel either way fall through to Down.
                if(Item.DY <= -PixGame.PixelScale)
                {
                    if (Item.Animation.CurrentSequence.Name != "Down")
                        Item.Animation.PlaySequence("Down");
                }
                else if (Item.DY >= PixGame.PixelScale)
                {
                    if (Item.Animation.CurrentSequence.Name != "Up")
                        Item.Animation.PlaySequence("Up");
                }
                else Item.Animation.PlaySequence("Down");
            }
        }

        public override void Draw()
        {
            if (Item != null)
            {
                // The source height equals the distance from the hook's top to the item's middle,
                // so the drawn band ends at the item.
                SrcRectangle = new Rectangle(0, 0, (int)Width, (int)(Item.MidY - Y));
            }
            base.Draw();
        }
    }
}
