/*
 * Base for items that can be hung from a HangingBand. When hung, they use a two-frame Down/Up
 * animation and offer a Pull action. UnHang returns them to their plain image with no action. Hang
 * and UnHang toggle the hanging flag that Interact checks.
 */
using PixelEngine;

namespace Candy
{
    public class HangableItem : WardrobeItem
    {
        /// <summary>
        /// Kept so UnHang can restore the loose image after the animation replaced it.
        /// </summary>
        private PixImage unHungImage;
        private PixAnimation hangAnimation;
        private HangingBand band;
        private bool hanging;

        public HangableItem(string imageName, string hangingImageName)
        {
            Image = unHungImage = PixGame.Instance.GetImage(imageName);
            InWardrobeImage = unHungImage;
            hangAnimation = new PixAnimation(hangingImageName);
            hangAnimation.AddSequence("Down", new int[] { 0 }, 0f, false);
            hangAnimation.AddSequence("Up", new int[] { 1 }, 0f, false);
        }

        /// <summary>
        /// After the base interaction, a hung item stops moving vertically. Its middle is snapped
        /// to four scaled pixels below the band's rest length.
        /// </summary>
        public override bool Interact(AdventureLib.RoomObject entity)
        {
            base.Interact(entity);
            if (hanging)
            {
                DY = 0f;
                MidY = band.Y + band.EquilibriumLength + PixGame.PixelScale * 4;
            }
            return true;
        }

        /// <summary>
        /// The band must be set here before Interact reads its position.
        /// </summary>
        public void Hang(HangingBand band)
        {
            this.band = band;
            Animation = hangAnimation;
            ActionString = "Pull " + Name;
            hanging = true;
        }

        public void UnHang()
        {
            Animation = null;
            Image = unHungImage;
            ActionString = null;
            hanging = false;
        }
    }
}
