using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Mom sitting in her chair with the masquerade mask. She drops the mask when she gets up to
    /// hand out candy, picks it back up if it is still lying there when she sits down, and lets it
    /// slip once she falls asleep.
    /// </summary>
    public class MomInLayZBoy : Speaker
    {
        private MasqueradeMask mask;
        private bool hasMask;
        private bool asleep;

        public static MomInLayZBoy Instance { get; private set; }

        public MomInLayZBoy()
        {
            Instance = this;
            Name = "Mom";
            LookAtString = "Mom's relaxing in\nher Lay-Z-Boy.";
            Animation = new PixAnimation("MomInLayZBoy");
            Animation.AddSequence("Sit", new int[] { 0 }, 0, false);
            Animation.AddSequence("SitNoMask", new int[] { 1 }, 0, false);
            Animation.AddSequence("Sleep", new int[] { 2 }, 0, false);
            Animation.AddSequence("SleepNoMask", new int[] { 3 }, 0, false);
            Depth = .4f;
            mask = new MasqueradeMask();
            // As CandyRoom does for the items it places, a mask saved in the wardrobe goes back
            // there instead of to Mom.
            hasMask = !(PixSaveState.HasKey("InWardrobe" + mask.Name) && Wardrobe.WardrobeUI.AddItem(mask));
        }

        /// <summary>
        /// She is asleep from the moment the leftover candy has been taken.
        /// </summary>
        public override void AddedToRoom()
        {
            base.AddedToRoom();
            if (PixSaveState.HasKey("HaveLeftoverCandy"))
            {
                GoToSleep();
            }
            else
            {
                ShowPose();
            }
        }

        public void GoToSleep()
        {
            asleep = true;
            LookAtString = "Mom fell asleep\nin front of the TV.";
            DropMask();
            ShowPose();
        }

        /// <summary>
        /// Drops the mask at her feet, if she has it.
        /// </summary>
        public void DropMask()
        {
            if (hasMask)
            {
                hasMask = false;
                mask.Drop(this, false);
                ShowPose();
            }
        }

        /// <summary>
        /// Takes the mask back if it still lies loose in her room: not carried, in a container or
        /// in the wardrobe.
        /// </summary>
        public void PickupMask()
        {
            if (!hasMask && mask.Room == Room && mask.Container == null && InGame.Instance.Player.Item != mask &&
                !PixSaveState.HasKey("InWardrobe" + mask.Name))
            {
                Room.RemoveObject(mask);
                hasMask = true;
                ShowPose();
            }
        }

        private void ShowPose()
        {
            Animation.PlaySequence((asleep ? "Sleep" : "Sit") + (hasMask ? "" : "NoMask"));
        }
    }
}
