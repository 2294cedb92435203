/*
 * Tracks progress toward the candy goal. Using the bowl moves the player's carried candy
 * (NumCandy) into the bowl count (NumCandyInBowl); both counts live on Player and are backed by
 * save state. When the player carries no candy, using the bowl instead reports progress as a
 * fraction of NumCandyNeeded. Achievements are awarded at the first deposit, at half the goal and
 * at the goal itself. Reaching the goal swaps in the full-bowl image and starts a chain of speech
 * callbacks that ends the game.
 */
using PixelEngine;
using AdventureLib;
using PixelEngine.UI;
using Microsoft.Xna.Framework;
using System;

namespace Candy
{
    public class CandyBowl : InteractableEntity
    {
        /// <summary>
        /// Target bowl count. The half-goal check uses integer division, so with 11 the halfway
        /// mark is 11 / 2 = 5.
        /// </summary>
        public static int NumCandyNeeded = 11;
        public static CandyBowl Instance { get; private set; }

        public override string ActionString
        {
            get
            {
                // A carried count of zero or less labels the action as checking rather than
                // adding.
                if (InGame.Instance.Player.NumCandy <= 0)
                    return "Check Candy Bowl";
                else return "Add Candy to Bowl";
            }
        }

        public CandyBowl()
            : base("CandyBowl")
        {
            // Each construction overwrites Instance, so it refers to the most recently created
            // bowl.
            Instance = this;
        }

        public override bool Interact(RoomObject entity)
        {
            // Only the player can use the bowl; any other entity gets false.
            if (entity is AdventurePlayer)
            {
                if (InGame.Instance.Player.NumCandy > 0)
                {
                    // The count before the deposit is kept so the threshold checks below fire only
                    // on the deposit that crosses them.
                    int previousCandy = InGame.Instance.Player.NumCandyInBowl;
                    // The bowl count must be set before NumCandy, because the NumCandy setter
                    // calls PixSaveState.Save and so also persists this new bowl count, which its
                    // own setter does not save.
                    InGame.Instance.Player.NumCandyInBowl += InGame.Instance.Player.NumCandy;
                    InGame.Instance.Player.NumCandy = 0;
                    PlaySound("DefaultItem");
                    InGame.Instance.Player.SayText("In you go, my precious\nsweet treasure.", 3,true,
                        new Action(() =>
                        {
                            // Runs after the speech ends. For example, 2 in the bowl plus 1
                            // carried crosses 3 and drops one popcorn ball; later deposits start
                            // at 3 or more, so it never drops again.
                            if(previousCandy < 3 && InGame.Instance.Player.NumCandyInBowl >= 3)
                            {
                                new PopcornBall().Drop(InGame.Instance.Player, false);
                                InGame.Instance.Player.SayText("Oh, this popcorn ball was\nin with the legitimate candy.");
                            }
                        }));
                    if (AppStore.AchievementInterface != null)
                    {
                        // A previous count of 0 means this is the first deposit.
                        if (previousCandy == 0)
                            AppStore.AchievementInterface.AwardAchievement("Candy");
                        // With 11 needed, a bowl going from 4 to 6 crosses 5 and awards CandyHalf;
                        // a deposit starting at 5 or more never does.
                        if (previousCandy < NumCandyNeeded / 2 && InGame.Instance.Player.NumCandyInBowl >=
                            NumCandyNeeded / 2)
                            AppStore.AchievementInterface.AwardAchievement("CandyHalf");
                    }
                }
                else if(InGame.Instance.Player.NumCandyInBowl == 0)
                {
                    InGame.Instance.Player.SayText("This is where we'll put our candy.\n" +
                        "Gotta get some, first!");
                }
                else
                {
                    // The float cast avoids integer division. For example, 4 of 11 gives about
                    // 0.36, which picks the less-than-half message. A ratio of 1 or more leaves
                    // text null, so nothing is said.
                    float ratio = (float)InGame.Instance.Player.NumCandyInBowl / NumCandyNeeded;
                    string text = null;
                    if(ratio < .25f)
                    {
                        text = "We have hardly any candy.\nThis is *not* acceptable!";
                    }
                    else if(ratio < .5f)
                    {
                        text = "We still have less that half\n" +
                            "the candy I expect. It's not\n" +
                            "nearly enough!";
                    }
                    else if (ratio < .75f)
                    {
                        text = "We're getting there, but still\n" +
                            "need more candy!";
                    }
                    else if (ratio < .9f)
                    {
                        text = "We're almost there!\n" +
                            "More candy!";
                    }
                    else if (ratio < 1f)
                    {
                        text = "Only a tiny bit more candy\n" +
                            "and I'll be satisfied!";
                    }
                    if (text != null)
                        InGame.Instance.Player.SayText(text);
                }
                    
                // Runs after either branch and tests for equality only, so checking a bowl that
                // already holds exactly NumCandyNeeded repeats the ending, while a count that
                // jumps past the target never matches.
                if(InGame.Instance.Player.NumCandyInBowl == NumCandyNeeded)
                {
                    if (AppStore.AchievementInterface != null)
                    {
                        // The Vita store uses the ID "3" for this achievement.
                        if (AppStore.StoreType == EAppStore.Vita)
                            AppStore.AchievementInterface.AwardAchievement("3");
                        else AppStore.AchievementInterface.AwardAchievement("CandyPlease");
                    }
                    // Moves the bowl up two scaled pixels as it switches to the full image.
                    Y -= PixGame.PixelScale * 2;
                    Image = PixGame.Instance.GetImage("CandyBowlFull");
                    // The player stays frozen through both lines; EndGame runs only after the
                    // second line finishes.
                    InGame.Instance.Player.Freeze();
                    InGame.Instance.Player.SayText("We did it! We have a truly\nepic amount of candy!", 4, new Action(
                        () =>
                        {
                            InGame.Instance.Player.SayText("Time to dig in!", 3, new Action(() =>
                                {
                                    InGame.Instance.EndGame();
                                }));
                        }));
                }
                return true;
            }
            else return false;
        }
    }
}
