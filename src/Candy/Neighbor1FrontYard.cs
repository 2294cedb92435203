/*
 * Builds the first neighbour's front yard: a fence, two window lights, a treehouse with a ladder,
 * a hanging band, decorations, a saber, a magazine stack and a doorbell. The doorbell runs a
 * scripted trick-or-treat visit. Its steps run in order, and later steps use the neighborMan field
 * created in the second step, so reordering them would break them. The Hanger property is read by
 * the Treehouse room, which updates and draws the same band.
 */
using PixelEngine;
using Microsoft.Xna.Framework;
using AdventureLib;

namespace Candy
{
    public class Neighbor1FrontYard : OutsideRoom
    {
        /// <summary>
        /// Created fresh by the doorbell sequence on each visit and removed in its last step; it is
        /// null until the first visit.
        /// </summary>
        NeighborMan neighborMan;

        public float NextYardGroundLevel { get; private set; }
        public HangingBand Hanger { get; private set; }

        public Neighbor1FrontYard() : base("Neighbor1", 0, 0, "Neighbor1FrontYard")
        {
            // The neighbouring yard's ground level sits 4 scale units above EndY, and the fence is
            // placed on it rather than on a floor line.
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;
            EndMoveX = EndX - PixGame.PixelScale * 5;

            // Two 6 by 5 unit lights are stacked 27 and 33 units below StartY, both registered
            // under the Neighbor1 key.
            AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 106,
                                                    StartY + PixGame.PixelScale * 27,
                                                    PixGame.PixelScale * 6,
                                                    PixGame.PixelScale * 5));
            AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 106,
                                                    StartY + PixGame.PixelScale * 33,
                                                    PixGame.PixelScale * 6,
                                                    PixGame.PixelScale * 5));

            var fence = new TiledObject("FrontFence", 12, true);
            fence.Depth = 0.91f;
            AddObject(fence, 0, NextYardGroundLevel);

            AddObject(new SimpleObject("Treehouse") { Depth = 0.905f }, PixGame.PixelScale * 22, FloorMid);
            AddObject(new SimpleObject("TreehouseFG") { Depth = 0.06f }, PixGame.PixelScale * 43, FloorMid - PixGame.PixelScale * 18);
            var ladder = new Ladder();
            ladder.TopOffset = PixGame.PixelScale * 14;
            // At the top of the ladder the walkable range runs from 26 to 72 scale units past
            // StartX.
            ladder.TopStartMoveX = StartX + PixGame.PixelScale * 26;
            ladder.TopEndMoveX = StartX + PixGame.PixelScale * 72;
            AddObject(ladder, PixGame.PixelScale * 26, FloorMid);

            Hanger = new HangingBand();
            Hanger.EquilibriumLength = PixGame.PixelScale * 8;
            Hanger.X = StartX + PixGame.PixelScale * 58;
            Hanger.Y = FloorBack - PixGame.PixelScale * 35;
            AddObject(Hanger);

            AddObject(new PumpkinDecoration("PumpkinMediumWide", "PumpkinCarvingMediumWide1"), PixGame.PixelScale * 60, FloorMid);

            var saber = new Saber();
            AddObject(saber, PixGame.PixelScale * 69, FloorMid);
            // FloorLevel is assigned after AddObject, 3 units above FloorMid.
            saber.FloorLevel = FloorMid - PixGame.PixelScale * 3;

            AddObject(new SimpleObject("DoorGreenTrim"), PixGame.PixelScale * 89, FloorBack);

            var doorbell = new CandyDoorbell("Neighbor1", "WallSwitch");
            doorbell.CandySequence = new ScriptedSequence();
            // Timing: the pose holds 2 s before the neighbour appears, the door step lasts 1 s,
            // and the greeting lasts 3 s. The candy step waits on Busy, the goodbye lasts 2 s, and
            // the door then closes.
            doorbell.CandySequence.Steps = new SequenceStep[] {
            new SequenceStep {
                StartAction = () =>
                {
                    InGame.Instance.Player.StartCandyPose(StartX + PixGame.PixelScale * 92);
                }, StepLengthSeconds = 2 },
            new SequenceStep {
                StartAction = () =>
                {
                    neighborMan = new NeighborMan();
                    AddObject(neighborMan, PixGame.PixelScale * 92, FloorMid);
                    neighborMan.PlaySound("OpenDoor");
                }, StepLengthSeconds = 1 },
            new SequenceStep {
                StartAction = () =>
                {
                    // The player stops 10 scale units left of the neighbour's centre.
                    InGame.Instance.Player.GoToX(neighborMan.MidX - PixGame.PixelScale * 10);
                    InGame.Instance.Player.SayText("Trick or Treat!");
                }, StepLengthSeconds = 3 },
            new SequenceStep { StartAction = () =>
                {
                    // This step has no fixed length; its FinishCheck holds the sequence until the
                    // neighbour is no longer Busy.
                    neighborMan.GiveCandy();
                }, FinishCheck = (sequence) => { return !neighborMan.Busy; }},
            new SequenceStep {
                StartAction = () =>
                {
                    neighborMan.Animation.PlaySequence("Wait");
                    neighborMan.SayText("Bye, now!");
                }, StepLengthSeconds = 2 },
            new SequenceStep {
                StartAction = () =>
                { 
                    neighborMan.PlaySound("OpenDoor");
                    // The neighbour is removed here, so the next ring creates a new one in step
                    // two.
                    RemoveObject(neighborMan);
                    InGame.Instance.Player.EndCandyPose();
                }}};

            AddObject(doorbell, PixGame.PixelScale * 84, FloorBack - PixGame.PixelScale * 7);

            MagazineStack magazineStack = new MagazineStack();
            AddObject(magazineStack, PixGame.PixelScale * 111, FloorMid);
            // The magazine is put back in the stack unless GaveDadMagazine is saved.
            if (!PixSaveState.HasKey("GaveDadMagazine"))
            {
                AddItemToContainer(new FishingMag(), magazineStack);
            }
        }
    }
}
