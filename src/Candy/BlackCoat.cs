/*
 * A black coat that is placed hanging and changes to its flat image once picked up.
 */
using PixelEngine;

namespace Candy
{
    public class BlackCoat : WardrobeItem
    {
        public BlackCoat() : base("BlackCoatHanging")
        {
            Name = "Black Coat";
            LookAtString = "It's Dad's black overcoat.";
        }

        /// <summary>
        /// The image swap happens before the base pickup logic runs, and it is not undone here.
        /// </summary>
        public override void DoExtraPickupStuff(PixEntity entity)
        {
            Image = PixGame.Instance.GetImage("BlackCoatFlat");
            base.DoExtraPickupStuff(entity);
        }
    }
}
