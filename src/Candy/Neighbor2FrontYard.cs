/*
 * Builds the second neighbour's yard with a scarecrow wearing a cowboy hat, hay bales, pumpkins
 * and a side-door doorbell that runs its own trick-or-treat sequence. Crows are added during the
 * intro, or while HaveCrows is saved but GotRidOfCrows is not. AttractCrows ends the crow state:
 * it saves GotRidOfCrows and sends the aggressive crow to grab the given object. Both crows and
 * the object then fly off and are removed from the scene at the end. NumVisits forwards the
 * doorbell's visit count.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;


namespace Candy
{
    public class Neighbor2FrontYard : OutsideRoom
    {
        /// <summary>
        /// Created by the doorbell sequence on each visit and removed by its last step.
        /// </summary>
        private NeighborLady neighborLady;
        private CandyDoorbell neighbor2DoorBell;

        public float NextYardGroundLevel { get; private set; }
        public bool HasCrows { get; private set; }
        public Crow Crow1 { get; private set; }
        public Crow Crow2 { get; private set; }

        /// <summary>
        /// Reads the doorbell directly, so it is valid only once the constructor has created the
        /// doorbell.
        /// </summary>
        public int NumVisits => neighbor2DoorBell.NumVisits;

        public Neighbor2FrontYard() : base("Neighbor2", 0, 0, "Neighbor2FrontYard")
        {
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;
            EndMoveX = EndX - PixGame.PixelScale * 4;

            var fence = new TiledObject("FrontFence", 18, true);
            fence.Depth = 0.91f;
            var bush = new SimpleObject("FallBushHalf");
            bush.Depth = 0.88f;
            AddObject(bush, PixGame.PixelScale * 108, FloorBack);
            AddObject(fence, 0, NextYardGroundLevel);

            ScareCrow scareCrow = new ScareCrow();
            AddObject(scareCrow, PixGame.PixelScale * 49, FloorMid);
            AddItemToContainer(new CowboyHat(), scareCrow);

            // AddCrows runs before the hay bales, pumpkins and doorbell below are added, so its
            // repositioning loop only sees objects already in the room. The hat is skipped because
            // it sits in a container.
            if ((PixSaveState.HasKey("HaveCrows") && !PixSaveState.HasKey("GotRidOfCrows")) || InGame.Instance.InIntro) { AddCrows(); }

            AddObject(new InteractableEntity("HayBale") { Name = "Hay Bale", LookAtString = "There's a jack-o-lantern on it.", Depth = 0.58f}, PixGame.PixelScale * 34, FloorMid);
            AddObject(new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall2") { Depth = 0.59f }, PixGame.PixelScale * 36, FloorMid - PixGame.PixelScale * 5);
            AddObject(new PumpkinDecoration("PumpkinMediumTall", "PumpkinCarvingMediumTall1"), PixGame.PixelScale * 62, FloorMid);

            SturdyHayBale hayBale = new SturdyHayBale();
            AddObject(hayBale, PixGame.PixelScale * 70, FloorMid);
            hayBale.Depth = 0.4f;

            AddObject(new SimpleObject("SideDoorTealTrim"), PixGame.PixelScale * 106, FloorMid);

            neighbor2DoorBell = new CandyDoorbell("Neighbor2", "WallSwitchSideView");
            neighbor2DoorBell.CandySequence = new ScriptedSequence();
            neighbor2DoorBell.CandySequence.Steps = new SequenceStep[] {
            new SequenceStep {
                StartAction = () =>
                {
                    // The pose position follows the doorbell's X, 18 units to its left, rather
                    // than a fixed room offset.
                    InGame.Instance.Player.StartCandyPose(neighbor2DoorBell.X - PixGame.PixelScale * 18);
                }, StepLengthSeconds = 2 },
            new SequenceStep {
                StartAction = () =>
                {
                    neighborLady = new NeighborLady();
                    AddObject(neighborLady, PixGame.PixelScale * 100, FloorMid);
                    neighborLady.PlaySound("OpenDoor");
                }, StepLengthSeconds = 1 },
            new SequenceStep { StartAction = () =>
                {
                    // The player stops 9 units left of the lady's centre.
                    InGame.Instance.Player.GoToX(neighborLady.MidX - PixGame.PixelScale * 9);
                    InGame.Instance.Player.SayText("Trick or Treat!");
                }, StepLengthSeconds = 4 },
            new SequenceStep { StartAction = () =>
                {
                    // This step has no fixed length; FinishCheck holds the sequence until the lady
                    // is no longer Busy.
                    neighborLady.GiveCandy();
                }, FinishCheck = (sequence) => { return !neighborLady.Busy; }},
            new SequenceStep {
                StartAction = () =>
                {
                    neighborLady.Animation.PlaySequence("Wait");
                    neighborLady.SayText("Good-Bye!");
                }, StepLengthSeconds = 1 },
            new SequenceStep {
                StartAction = () =>
                { 
                    neighborLady.PlaySound("OpenDoor");
                    RemoveObject(neighborLady);
                    InGame.Instance.Player.EndCandyPose();
                }}};

            AddObject(neighbor2DoorBell, PixGame.PixelScale * 119, FloorMid - PixGame.PixelScale * 6);
        }

        public void AddCrows()
        {
            // Only the first crow is aggressive. Its depth of 0.351 against 0.35 keeps the two
            // crows in a fixed draw order.
            Crow crow1 = new Crow() { IsAgressive = true, Depth = 0.351f };
            Crow1 = crow1;
            AddObject(crow1, PixGame.PixelScale * 49, FloorMid - PixGame.PixelScale * 12);
            Crow crow2 = new Crow() { Depth = 0.35f };
            Crow2 = crow2;
            AddObject(crow2, PixGame.PixelScale * 59, FloorMid - PixGame.PixelScale * 12);

            // Loose inventory items, meaning those in no container and not the sturdy hay bale,
            // are lined up 5 units apart from 10 units past StartX. x only grows while it is below
            // 40 units, compared without StartX, so later items share one spot. With StartX 0 the
            // positions are 10, 15, 20 and so on up to 40, then 40, 40.
            float x = StartX + PixGame.PixelScale * 10;
            foreach (RoomObject roomObj in roomObjects)
            {
                if (roomObj is InventoryItem && !(roomObj is SturdyHayBale) && (roomObj as InventoryItem).Container == null)
                {
                    roomObj.X = x;
                    if (x < PixGame.PixelScale * 40) { x += PixGame.PixelScale * 5; }
                }
            }
            HasCrows = true;
        }

        public void AttractCrows(RoomObject attractEntity)
        {
            // HasCrows is cleared at once, so a second call before the crows leave does nothing.
            if (HasCrows)
            {
                InGame.Instance.Player.Unfreeze();
                // The save and the achievement are recorded before any flight starts.
                PixSaveState.SetBool("GotRidOfCrows", true);
                PixSaveState.Save();
                if (AppStore.AchievementInterface != null) { AppStore.AchievementInterface.AwardAchievement("GotRidOfCrows"); }
                HasCrows = false;
                Crow1.Caw();
                // Crow1 flies to the object, grabs it and heads for (1500, -750). That flight's
                // completion removes both crows and the object from the scene.
                Crow1.FlyToTarget(attractEntity, delegate
                {
                    Crow1.GrabObject(attractEntity);
                    Crow1.FlyTo(new Vector2(1500f, -750f), () =>
                    {
                        scene.RemoveObject(Crow1);
                        scene.RemoveObject(Crow2);
                        scene.RemoveObject(attractEntity);
                    });
                    // Once that flight is set up, both crows and the object move out of the room's
                    // list and are added straight to the scene. The final callback removes them
                    // from there.
                    RemoveObject(Crow1);
                    scene.AddObject(Crow1, true);
                    RemoveObject(attractEntity);
                    scene.AddObject(attractEntity, true);
                    RemoveObject(Crow2);
                    scene.AddObject(Crow2, true);
                });
                // Crow2 flies to the object's midpoint and then on to (1500, -450) without
                // grabbing anything.
                Crow2.FlyTo(attractEntity.MidPoint, () => { Crow2.FlyTo(new Vector2(1500f, -450f)); });
            }
        }
    }
}
