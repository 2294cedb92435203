/*
 * Defines gate doors. Gate is a Door whose action reads "Open Gate". NeighborGate and HomeGate
 * install OpenAction predicates that return false, after a spoken reason, to block passage.
 * HomeGate also takes the NoTrespassing sign: it places the sign on the gate, records the
 * "NoTrespassing" save key that HouseCandy reads, and awards an achievement.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Gate : Door
    {
        public Gate(string imageName)
            : base(imageName)
        {
            ActionString = "Open Gate";
        }
    }

    public class NeighborGate : Gate
    {
        public NeighborGate()
            : base("GateFront")
        {
            // Checks run in order and the first failing one blocks. The first two never block a
            // move into PeabodyFrontYard, so the player can always get home in trial mode or while
            // Mr. Pickles follows.
            OpenAction = (PixEntity entity) =>
                {
                    if (entity is AdventurePlayer)
                    {
                        if (PixGame.Instance.IsTrialMode && !(OtherDoor.Room is PeabodyFrontYard))
                        {
                            InGame.Instance.ShowUpsell(entity, "Uh oh, you can't go in there");
                            return false;
                        }
                        if (MrPickles.Instance != null && MrPickles.Instance.IsFollowingPlayer &&
                            !(OtherDoor.Room is PeabodyFrontYard))
                        {
                            InGame.Instance.Player.SayText("I'd better take Mr. Pickles\nhome first.");
                            return false;
                        }
                        // More than 2 carried candies blocks the gate whatever the destination;
                        // for example, holding 3 means depositing them first.
                        if (InGame.Instance.Player.NumCandy > 2)
                        {
                            if (entity is AdventurePlayer)
                                InGame.Instance.Player.SayText("We should drop off our\ncandy at home before\nwe try to get more.");
                            return false;
                        }
                    }
                    return true;
                };
        }
    }

    public class SideGate : Gate
    {
        public SideGate()
            : base("GateSide")
        {
        }
    }

    public class HomeGate : Gate
    {
        public HomeGate()
            : base("GateFront")
        {
            OpenAction = (PixEntity entity) =>
                {
                    // Blocks only a move away from PeabodyFrontYard while Mr. Pickles follows the
                    // player.
                    if (entity is AdventurePlayer && MrPickles.Instance != null &&
                        MrPickles.Instance.IsFollowingPlayer && !(OtherDoor.Room is PeabodyFrontYard))
                    {
                        InGame.Instance.Player.SayText("I'd better take Mr. Pickles\nhome first.");
                        return false;
                    }
                    return true;
                };
        }

        public override bool CanItemInteract(InventoryItem item)
        {
            // Only the sign can be used on this gate, which is why GetItemInteractText returns a
            // fixed label.
            return item is NoTrespassingSign;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put Sign on Gate";
        }

        public override bool ItemInteract(InventoryItem item)
        {
            // Gravity is zeroed so the sign stays where it is placed, two scaled pixels right of
            // the gate's X at the gate's Y.
            item.Gravity = 0;
            item.X = X + PixGame.PixelScale * 2;
            item.Y = Y;
            this.Room.AddObject(item);
            (item as NoTrespassingSign).OnHouse = true;
            // Clearing the held item leaves the sign owned by the room it was just added to.
            InGame.Instance.Player.Item = null;
            InGame.Instance.Player.SayText("That should keep pesky\n" +
                "Trick-or-Treaters away!\n" +
                "More candy for me!");
            // Saved immediately so the flag persists for HouseCandy and across restarts.
            PixSaveState.SetBool("NoTrespassing", true);
            PixSaveState.Save();
            if(AppStore.AchievementInterface != null)
                AppStore.AchievementInterface.AwardAchievement("NoTrespassing");
            return true;
        }
    }
}
