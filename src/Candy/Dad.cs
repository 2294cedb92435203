/*
 * Drives Dad's fishing-magazine task: he refuses other items, and being given the magazine sets a
 * saved flag, unlocks a storage box and sends him to the kitchen chair to read. The
 * GaveDadMagazine key is the single switch. It picks his look-at text, the animation he starts
 * when added to a room, and whether items can be offered to him at all, so the state holds across
 * saving and reloading.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Dad : BehavingActor
    {
        public override string LookAtString
        {
            get
            {
                if (PixSaveState.HasKey("GaveDadMagazine"))
                    return "He seems engrossed in\nthat boring magazine.";
                else
                    return "He's messing with his fishing gear.\nMom makes him keep it up here.";
                
            }
        }

        public Dad()
        {
            Name = "Dad";
            Animation = new PixAnimation("Dad");
            // Repeated frame indices set the timing: in SittingOnBox, frame 0 appears in four of
            // the ten steps, frame 1 in two, and frame 2 in the last four.
            Animation.AddSequence("SittingOnBox", new int[] { 0, 0, 1, 0, 0, 1, 2, 2, 2, 2 }, 1, true);
            Animation.AddSequence("WalkLeft", new int[] { 3, 4 },0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.AddSequence("Stand", new int[] { 4, 4},0, true);

            Animation.AddSequence("Reading", new int[] { 5, 5, 5, 6, 5, 5, 6 }, .5f, true);
            TextBubble.AvoidActionContext = true;

            CanOpenDoors = true;

            AddBehavior("FindObject", new FindObjectBehavior());
        }

        public override void AddedToRoom()
        {
            base.AddedToRoom();
            // The sequence is chosen again each time Dad enters a room, so he is shown reading
            // after a reload even though the walk to the chair ran in an earlier session.
            if (PixSaveState.HasKey("GaveDadMagazine"))
                Animation.PlaySequence("Reading");
            else
            Animation.PlaySequence("SittingOnBox");
        }

        public override bool CanItemInteract(InventoryItem item)
        {
            // Once the magazine has been given, no item can be offered to him, whatever it is.
            return !PixSaveState.HasKey("GaveDadMagazine");
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            return "Give " + item.ShortName + " to Dad";
        }

        public override bool ItemInteract(InventoryItem item)
        {
            // Any other item is refused with false and is not taken from the player.
            if (!(item is FishingMag))
            {
                SayText("Can't you see I'm busy\nwith my fishing gear?");
                return false;
            }

            // The flag is saved to storage immediately, not left for exit. The achievement is
            // awarded only when an achievement interface exists.
            PixSaveState.SetBool("GaveDadMagazine", true);
            PixSaveState.Save();
            if (AppStore.AchievementInterface != null)
                AppStore.AchievementInterface.AwardAchievement("GoneFishing");
            InGame.Instance.Player.Item = null;
            // Everything after the thanks runs in the speech callback, in order: unlock the
            // storage box, speak, then walk to the kitchen chair. On arrival Dad is placed 4
            // scaled pixels left of the chair (32 pixels at scale 8), his motion stops, and he
            // starts reading.
            SayText("Thanks, honey!",2f,() => {
                StorageBoxDad.Instance.Locked = false;
                SayText("Too dark to read up here.\n");
                SimpleObject chair = ((Kitchen)InGame.Instance.GetRoom("Kitchen")).Chair;
                ((FindObjectBehavior)GetBehavior("FindObject")).StartFindObject(chair,() => {
                    X = chair.X - PixGame.PixelScale * 4;
                    DX = 0;
                    Animation.PlaySequence("Reading");
                },false,true);
                });
            return true;
        }
    }

}
