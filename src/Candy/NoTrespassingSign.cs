/*
 * A sign that cannot be picked up while nailed to the Gate container or while flagged as on the
 * house. Using the crowbar on it at the gate pries it off and drops it in the player's room. The
 * screwdriver only gets a refusal line.
 */
using PixelEngine;

namespace Candy
{
    public class NoTrespassingSign : WardrobeItem
    {
        /// <summary>
        /// When true, Pickup refuses with a line of speech instead of taking the sign.
        /// </summary>
        public bool OnHouse { get; set; }
        public NoTrespassingSign() : base("NoTrespassing")
        {
            Name = "Sign";
            IsItemInteractable = true;
            LookAtString = "\"No Trespassing\"";
            CutOffBottomPixelOnPickup = true;
        }

        /// <summary>
        /// Offers an item action only while the sign is inside an object named Gate, and only for
        /// the crowbar or screwdriver.
        /// </summary>
        public override bool CanItemInteract(AdventureLib.InventoryItem item)
        {
            return Container != null && Container.Name == "Gate" && (item is CrowBar || item is ScrewDriver);
        }

        public override string GetItemInteractText(AdventureLib.InventoryItem item)
        {
            return "Pry Sign off of Gate";
        }

        public override bool ItemInteract(AdventureLib.InventoryItem item)
        {
            if (item is CrowBar)
            {
                InGame.Instance.Player.SayText("Who would want to\ntrespass anyway?");
                // Removal from the gate comes first, so the Gate check in Pickup no longer
                // applies. Then the pickup image change runs and the sign is dropped at its
                // current spot.
                Container.RemoveItem(this, true);
                DoExtraPickupStuff(this);
                Drop(X, Y, InGame.Instance.Player.Room);
                return true;
            }
            else if (item is ScrewDriver)
            {
                InGame.Instance.Player.SayText("It's a Screwdriver,\nnot a nailpuller.");
                // Returning false reports the action as not done, and the sign stays on the gate.
                return false;
            }
            return false;
        }

        /// <summary>
        /// The Gate check comes before the house check. Either refusal returns null without calling
        /// the base pickup.
        /// </summary>
        public override AdventureLib.InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            if (Container != null && Container.Name == "Gate")
            {
                InGame.Instance.Player.SayText("It is nailed to the gate.");
                return null;
            }
            if (OnHouse)
            {
                InGame.Instance.Player.SayText("I think I'll leave it\nto keep the kids away.");
                return null;
            }
            return base.Pickup(entity, playSound);
        }
    }
}
