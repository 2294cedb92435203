/*
 * A one-time candy pickup from Mom. Its animation frame shows whether the candy is still there and
 * is restored from the "HaveLeftoverCandy" save key on each room entry. Interacting freezes the
 * player and asks Mom. She agrees only if the "NoTrespassing" key exists (set by HomeGate): then
 * one candy is added, the bowl empties, the flag is saved and Mom falls asleep. Every branch
 * unfreezes the player at the end of its callback.
 */
using PixelEngine;
using AdventureLib;
using System;

namespace Candy
{
    public class HouseCandy : InteractableEntity
    {
        public override string ActionString
        {
            get
            {
                // Returns null once the candy is gone.
                if (Animation.CurrentSequence.Name == "Full")
                    return "Ask Mom for left-over candy";
                else return null;
            }
        }

        public HouseCandy()
            : base("HouseCandy")
        {
            Name = "House Candy";
            Animation = new PixAnimation("HouseCandy");
            // Frame 0 is the full image; frame 1 is the empty one.
            Animation.AddSequence("Full", new int[] { 0 }, 0);
            Animation.AddSequence("Empty", new int[] { 1 }, 0);
        }

        public override bool Interact(RoomObject entity)
        {
            if (entity is AdventurePlayer)
            {
                InGame.Instance.Player.Freeze();
                InGame.Instance.Player.Animation.PlaySequence("WalkRight");
                InGame.Instance.Player.SayText("Mom, can I have this candy?", 3, 
                    new Action(() =>
                        {
                            // The decision is made in the callback, after the player's line
                            // finishes, from save state at that moment.
                            if(PixSaveState.HasKey("NoTrespassing"))
                            {
                                MomInLayZBoy.Instance.SayText("Sure, honey. The trick-or-treaters\nseem to have stopped.", 4, new Action(() =>
                                    {
                                        InGame.Instance.Player.SayText("I'll just help myself, then!");
                                        InGame.Instance.Player.NumCandy++;
                                        InGame.Instance.Player.PlaySound("DefaultItem");
                                        Animation.PlaySequence("Empty");
                                        PixSaveState.SetBool("HaveLeftoverCandy", true);
                                        // NumCandy's setter saved before HaveLeftoverCandy was
                                        // set, so this separate Save is what persists the flag.
                                        PixSaveState.Save();
                                        MomInLayZBoy.Instance.GoToSleep();
                                        InGame.Instance.Player.Unfreeze();
                                    }));
                            }
                            else
                            {
                                MomInLayZBoy.Instance.SayText("No dear, I'm still giving it out\nto the kids coming by.");
                                InGame.Instance.Player.Unfreeze();
                            }
                        }));
                return true;
            }
            else return false;
        }

        public override void AddedToRoom()
        {
            // Set before the base call, on every room entry, so the frame matches save state.
            Animation.PlaySequence(PixSaveState.HasKey("HaveLeftoverCandy") ? "Empty" : "Full");
            base.AddedToRoom();
        }
    }
}
