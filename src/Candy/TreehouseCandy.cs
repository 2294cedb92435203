/*
 * A candy source in the tree house controlled by two save keys. Until "ScaredTreehouseKid" exists,
 * the kid objects and the player gets nothing. After that, the first interaction adds one candy
 * and records "TookTreehouseCandy", and later ones only comment. The player always gets true;
 * other entities get false.
 */
using System;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class TreehouseCandy : InteractableEntity
    {
        public TreehouseCandy()
            : base("TreehouseCandy")
        {
            Name = "Bag of Candy";
            ActionString = "Take some Candy";
            Depth = .45f;
        }

        public override bool Interact(RoomObject entity)
        {
            if (entity is AdventurePlayer)
            {
                if (!PixSaveState.HasKey("ScaredTreehouseKid"))
                {
                    // The player walks to the kid's right edge and stays frozen until the second
                    // line of the exchange finishes.
                    InGame.Instance.Player.Freeze();
                    InGame.Instance.Player.GoToX(TreeHouseKid.Instance.BoundingBox.Right,new Action(() => {
                        InGame.Instance.Player.Animation.PlaySequence("WalkLeft");
                        }));
                    TreeHouseKid.Instance.SayText("Hey! I probably won't eat it all,\nbut that's *my* candy!", 4, new Action(
                        () =>
                        {
                            InGame.Instance.Player.SayText("Hmmm.. I don't think he\nneeds all that candy...", 4, new Action(()=>
                            {
                                InGame.Instance.Player.Unfreeze();
                            }));
                        }));
                }
                else if (PixSaveState.HasKey("TookTreehouseCandy"))
                {
                    InGame.Instance.Player.SayText("I already took enough\nof his candy.");
                }
                else
                {
                    InGame.Instance.Player.SayText("I'll just take a bit.\nHe won't even miss it.");
                    PlaySound("DefaultItem");
                    InGame.Instance.Player.NumCandy++;
                    PixSaveState.SetBool("TookTreehouseCandy", true);
                    // NumCandy's setter already saved before this flag was set, so this separate
                    // Save persists TookTreehouseCandy.
                    PixSaveState.Save();
                }
                return true;
            }
            return false;
        }
    }
}
