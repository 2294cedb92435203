/*
 * A long black cape wardrobe item that switches to its BlackCape2 image when picked up.
 */
using PixelEngine;

namespace Candy
{
    public class BlackCape : WardrobeItem
    {
        public BlackCape() : base("BlackCape")
        {
            Name = "Mr. Peabody's Cape";
            ShortName = "Cape";
            LookAtString = "It's a really long Cape. I don't\nthink Mr. Peabody needs it anymore.";
        }

        /// <summary>
        /// The swap is one-way. Nothing here restores the first image on drop.
        /// </summary>
        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("BlackCape2");
            base.DoExtraPickupStuff(entity);
        }
    }
}
