/*
 * A toy saber first shown stuck in a pumpkin with the SaberDown image. Pickup switches to the
 * Saber image, and the first drop changes its look-at line permanently.
 */
using PixelEngine;

namespace Candy
{
    public class Saber : WardrobeItem
    {
        public Saber() : base("SaberDown")
        {
            Name = "Toy Saber";
            InWardrobeImage = PixGame.Instance.GetImage("Saber");
        }

        /// <summary>
        /// Cleared by any drop. Nothing here sets it back to true.
        /// </summary>
        private bool inPumpkin = true;
        public override string LookAtString
        {
            get
            {
                if (inPumpkin)
                    return "That plastic sword is stuck in\na pumpkin. It's a bit freaky.";
                else
                    return "My trusty sword!";
            }
        }

        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("Saber");
            base.DoExtraPickupStuff(entity);
        }

        public override bool Drop(AdventureLib.RoomObject entity, bool useMomentum)
        {
            inPumpkin = false;
            return base.Drop(entity, useMomentum);
        }
    }
}
