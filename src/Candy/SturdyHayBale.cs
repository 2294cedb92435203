/*
 * A hay bale the player can stand on. The first use lifts the player onto its top and limits side
 * movement to around the bale; the next use sets the player back on the floor. While the player is
 * on top, the bale cannot be picked up.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class SturdyHayBale : InventoryItem
    {
        /// <summary>
        /// Whether the player is on top. It drives the action text and blocks pickup.
        /// </summary>
        private bool playerOnBale;

        public override string ActionString => playerOnBale ? "Climb down" : "Climb on Hay Bale";

        public SturdyHayBale() : base("HayBale")
        {
            Name = "Hay Bale";
            NPCCanPickup = false;
        }

        /// <summary>
        /// Pickup is blocked for every entity while the player is on top.
        /// </summary>
        public override bool CanPickup()
        {
            return !playerOnBale;
        }

        public override InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            // The refusal line is spoken only when a Player tries to take the bale.
            if (playerOnBale && entity is Player)
            {
                InGame.Instance.Player.SayText("Not while I'm standing on it!");
                return null;
            }
            return base.Pickup(entity, playSound);
        }

        public override bool Interact(RoomObject entity)
        {
            if (entity is Player)
            {
                // A moving bale is first settled on the floor and stopped, so the player lands on
                // a still top.
                if (DX != 0f || DY != 0f)
                {
                    Y = FloorLevel - Height;
                    DX = DY = 0f;
                }
                if (playerOnBale)
                {
                    // Stepping down puts the player's feet at the room's floor middle and removes
                    // the movement limits.
                    InGame.Instance.Player.Y = Room.FloorMid - InGame.Instance.Player.Height;
                    InGame.Instance.Player.ClearForceStart();
                    playerOnBale = false;
                }
                else
                {
                    // The player's feet go one scaled pixel below the bale top. Movement is held
                    // to three scaled pixels past each side of the bale.
                    InGame.Instance.Player.Y = BoundingBox.Top - InGame.Instance.Player.Height + PixGame.PixelScale;
                    InGame.Instance.Player.ForceStartMoveX = BoundingBox.Left - PixGame.PixelScale * 3;
                    InGame.Instance.Player.ForceEndMoveX = BoundingBox.Right + PixGame.PixelScale * 3;
                    playerOnBale = true;
                }
                PlaySound("DefaultItem");
                return true;
            }
            return false;
        }
    }
}
