/*
 * A crowbar wardrobe item that switches to the CrowBarFlat image on pickup. It is the item that
 * pries the sign off the gate.
 */
using PixelEngine;

namespace Candy
{
    public class CrowBar : WardrobeItem
    {
        public CrowBar() : base("CrowBar")
        {
            Name = "Crowbar";
            LookAtString = "Nice and heavy.";
        }

        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("CrowBarFlat");
            base.DoExtraPickupStuff(entity);
        }
    }
}
