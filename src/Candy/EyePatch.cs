/*
 * An eye patch that lies in the world as a small image. It shows the full EyePatch image in the
 * wardrobe and after pickup.
 */
using PixelEngine;

namespace Candy
{
    public class EyePatch : WardrobeItem
    {
        public EyePatch() : base("EyePatchSmall")
        {
            Name = "Eye Patch";
            LookAtString = "Arrr, Matey!";
            InWardrobeImage = PixGame.Instance.GetImage("EyePatch");
        }

        /// <summary>
        /// Pickup replaces the small image with the full one before the base pickup logic runs.
        /// </summary>
        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("EyePatch");
            base.DoExtraPickupStuff(entity);
        }
    }
}
