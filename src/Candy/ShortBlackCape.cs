/*
 * A short black cape, short-named Cape, that switches to its ShortBlackCape2 image when picked up.
 */
using PixelEngine;

namespace Candy
{
    public class ShortBlackCape : WardrobeItem
    {
        public ShortBlackCape() : base("ShortBlackCape")
        {
            Name = "Short Black Cape";
            ShortName = "Cape";
            LookAtString = "That cape will fit much better.";
        }

        /// <summary>
        /// The image change comes before the base pickup work and is not undone on drop here.
        /// </summary>
        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("ShortBlackCape2");
            base.DoExtraPickupStuff(entity);
        }
    }
}
