/*
 * A red sash that starts hanging and out of NPC reach. On pickup it switches to its flat image,
 * and NPCs may take it from then on.
 */
using PixelEngine;

namespace Candy
{
    public class RedSash : WardrobeItem
    {
        public RedSash() : base("RedSashHanging")
        {
            Name = "Red Sash";
            LookAtString = "Mom's 'silk' sash.\nVery flamboyant";
            NPCCanPickup = false;
        }

        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("RedSashFlat");
            NPCCanPickup = true;
            base.DoExtraPickupStuff(entity);
        }
    }
}
