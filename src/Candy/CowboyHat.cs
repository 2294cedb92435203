/*
 * A cowboy hat whose hit area reaches below its image. It takes a different collision priority
 * when it is placed on the scarecrow.
 */
using PixelEngine;

namespace Candy
{
    public class CowboyHat : WardrobeItem
    {
        /// <summary>
        /// Adds three scaled pixels to the height. For example, if PixelScale were 4, a 20-high hat
        /// would get a 32-high box.
        /// </summary>
        public override Microsoft.Xna.Framework.Rectangle BoundingBox
        {
            get
            {
                return new Microsoft.Xna.Framework.Rectangle((int)X, (int)Y, (int)Width, (int)Height + PixGame.PixelScale * 3);
            }
        }
        public CowboyHat() : base("CowboyHat")
        {
            Name = "Cowboy Hat";
            LookAtString = "We need this Hat more\nthan Mr. Scarecrow.";
            CutOffBottomPixelOnPickup = true;
        }

        /// <summary>
        /// Runs after base setup and sets the priority only when the containing object is a
        /// ScareCrow.
        /// </summary>
        public override void AddedToRoom()
        {
            base.AddedToRoom();
            if (Container is ScareCrow)
                CollisionPriority = 0.75f;
        }
    }
}
