/*
 * Builds Mr. Peabody's graveyard yard and drives the dog subplot through save-state keys. Before
 * DogCatChase the dog wanders the yard. After it, a cape appears and, until ReturnedPickles, a
 * searching Peabody takes the dog's place. The doorbell sequence gives candy and saves
 * ReadyForDogCatChase. Update watches for the dog entering this room during the chase: it freezes
 * the player, walks owner and dog to the door, removes them and saves ReturnedPickles. Start adds
 * a one-time remark while the dog is missing.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    public class PeabodyFrontYard : OutsideRoom
    {
        /// <summary>
        /// Set by AddPeabodySearching or by the doorbell sequence's second step. Update calls
        /// methods on it while DogCatChase holds and ReturnedPickles does not, which is when the
        /// constructor creates the searching Peabody.
        /// </summary>
        Peabody peabody;
        /// <summary>
        /// Only created before the chase starts; AddPeabodySearching removes it if present.
        /// </summary>
        MrPickles mrPickles;

        public float NextYardGroundLevel { get; private set; }

        public PeabodyFrontYard() : base("Peabody", 0, 0, "PeabodyFrontYard")
        {
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;
            EndMoveX = EndX - PixGame.PixelScale * 5;

            var fence = new TiledObject("FrontFence", 18, true);
            fence.Depth = 0.91f;
            AddObject(fence, 0, NextYardGroundLevel);
            fence.Color = new PixColor(107, 155, 214); // blue graveyard fence

            AddObject(new SimpleObject("FallBush") { Depth = 0.89f }, PixGame.PixelScale * 16, FloorBack);

            // The cape appears once DogCatChase is saved.
            if (PixSaveState.HasKey("DogCatChase"))
            {
                AddCape();
            }

            AddObject(new InteractableEntity("TombStone1") { Name = "Tomb Stone", LookAtString = "\"Here lies Ned.\nHe done got dead.\"" }, PixGame.PixelScale * 25, FloorBack);
            AddObject(new InteractableEntity("TombStone2") { Name = "Tomb Stone", LookAtString = "\"Yule B. Next\"" }, PixGame.PixelScale * 34, FloorBack);
            AddObject(new InteractableEntity("TombStone3") { Name = "Tomb Stone", LookAtString = "\"I. M. Dead\"" }, PixGame.PixelScale * 41, FloorBack);
            AddObject(new InteractableEntity("TombStoneBig") { Name = "Big Tomb Stone" }, PixGame.PixelScale * 55, FloorBack);
            var popup = new FrankenPopup { Depth = 0.49f };
            AddObject(popup, PixGame.PixelScale * 56, FloorMid);
            AddObject(new InteractableEntity("TombStone1") { Name = "Tomb Stone", LookAtString = "\"Barry da'Live\"" }, PixGame.PixelScale * 71, FloorBack);
            AddObject(new InteractableEntity("TombStone2") { Name = "Tomb Stone", LookAtString = "\"George Johnson\nHanged by Mistake\"" }, PixGame.PixelScale * 79, FloorBack);
            AddObject(new InteractableEntity("TombStone3") { Name = "Tomb Stone", LookAtString = "\"Ted N. Buried\"" }, PixGame.PixelScale * 91, FloorBack);

            AddObject(new SimpleObject("SideDoorBlueTrim"), PixGame.PixelScale * 107, FloorMid);

            var door = new PeabodyDoorbell("Peabody", "WallSwitchSideView");
            door.CandySequence = new ScriptedSequence();
            // The sequence runs: pose, Peabody opens the door and walks left, three 3 s howls,
            // greeting, candy, goodbye, a half-second walk back, exit. Each step starts after the
            // previous step's StepLengthSeconds, except the candy step, which waits on
            // FinishCheck.
            door.CandySequence.Steps = new SequenceStep[] {
            new SequenceStep { StartAction = () =>
                {
                    InGame.Instance.Player.StartCandyPose(EndX - PixGame.PixelScale * 25);
                }, StepLengthSeconds = 2 },
            new SequenceStep {
                StartAction = () => 
                {
                    peabody = new Peabody();
                    AddObject(peabody, PixGame.PixelScale * 110, FloorMid);
                    // He walks to 23 units left of EndX, which is 2 units right of the player's
                    // pose at 25.
                    peabody.GoToX(EndX - PixGame.PixelScale * 23);
                    peabody.PlaySound("OpenDoor");
                }, StepLengthSeconds = 1 },
            new SequenceStep { StartAction = () =>
                {
                    peabody.SayText("Owwoo!");
                    peabody.Animation.PlaySequence("Oowoo");
                }, StepLengthSeconds = 3 },
            new SequenceStep { StartAction = () =>
                {
                    peabody.Animation.PlaySequence("Oowoo");
                    peabody.SayText("Oowwwoo!");
                }, StepLengthSeconds = 3 },
            new SequenceStep { StartAction = () =>
                {
                    peabody.Animation.PlaySequence("Oowoo");
                    peabody.SayText("Ha! Ha Ha!");
                }, StepLengthSeconds = 3 },
            new SequenceStep {
                StartAction = () =>
                {
                    InGame.Instance.Player.GoToX(peabody.MidX - PixGame.PixelScale * 10);
                    InGame.Instance.Player.SayText("Trick or Treat!");
                }, StepLengthSeconds = 3 },
            new SequenceStep {
                StartAction = () =>
                {
                    peabody.GiveCandy();
                    // Finishing this visit is what saves ReadyForDogCatChase.
                    PixSaveState.SetBool("ReadyForDogCatChase", true);
                    PixSaveState.Save();
                }, FinishCheck = (sequence) => { return !peabody.Busy; }},
            new SequenceStep { StartAction = () =>
                {
                    peabody.Animation.PlaySequence("Stand");
                    peabody.SayText("Toodle-oo!");
                }, StepLengthSeconds = 2 },
            new SequenceStep { StartAction = () => { peabody.GoToX(EndX - PixGame.PixelScale * 16); }, StepLengthSeconds = .5f },
            new SequenceStep { StartAction = () =>
                {
                    // He has had half a second to walk toward EndX minus 16 units before the door
                    // sound plays and he is removed.
                    peabody.PlaySound("OpenDoor");
                    RemoveObject(peabody);
                    InGame.Instance.Player.EndCandyPose();
                }}};

            AddObject(door, PixGame.PixelScale * 119, FloorMid - PixGame.PixelScale * 7);

            // The wandering dog exists only before the chase, and its walk range is clamped
            // between 20 units past StartX and 50 units before EndX.
            if (!PixSaveState.HasKey("DogCatChase"))
            {
                mrPickles = new MrPickles();
                AddObject(mrPickles, PixGame.PixelScale * 50, FloorMid);
                mrPickles.ForceStartMoveX = StartX + PixGame.PixelScale * 20;
                mrPickles.ForceEndMoveX = EndX - PixGame.PixelScale * 50;
                mrPickles.StartWander();
            }

            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles"))
            {
                AddPeabodySearching();
            }
        }

        /// <summary>
        /// Runs every frame and acts when the dog's singleton Room is this room during the chase.
        /// It clears the dog's behaviours and pushes Idle. Peabody is walked back to 30 units past
        /// StartX only when he is right of that point. Speech callbacks are chained: after the
        /// first 2-second line, both walk to EndX minus 18 units, and the dog's arrival removes it
        /// from the scene and unfreezes the player.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles") && MrPickles.Instance.Room == this)
            {
                InGame.Instance.Player.Freeze();
                MrPickles.Instance.ClearBehaviors();
                MrPickles.Instance.PushBehavior(MrPickles.Instance.GetBehavior("Idle"));
                MrPickles.Instance.IsFollowingPlayer = false;
                MrPickles.Instance.Animation.PlaySequence("WalkRight");
                MrPickles.Instance.Stop();
                peabody.Stop();
                peabody.ClearBehaviors();
                if (peabody.X > StartX + PixGame.PixelScale * 30)
                {
                    peabody.GoToX(StartX + PixGame.PixelScale * 30);
                }
                peabody.SayText("Mr. Pickles!\nYou're back!", 2f, () =>
                {
                    peabody.SayText("I'm so glad you are safe.\nNow get inside!");
                    peabody.GoToX(EndX - PixGame.PixelScale * 18, () =>
                    {
                        RemoveObject(peabody);
                    });
                    MrPickles.Instance.GoToX(EndX - PixGame.PixelScale * 18, () =>
                    {
                        scene.RemoveObject(MrPickles.Instance);
                        InGame.Instance.Player.Unfreeze();
                    });
                });
                // Saving ReturnedPickles here is what the guard above tests, so the block does not
                // repeat on the next frame while the speech callbacks are still pending.
                PixSaveState.SetBool("ReturnedPickles", true);
                PixSaveState.Save();
                if (AppStore.AchievementInterface != null) { AppStore.AchievementInterface.AwardAchievement("MrPickles"); }
            }
        }

        public override void Start()
        {
            base.Start();
            // The remark needs the chase on, the dog not returned and the remark not yet made. It
            // also needs no dog instance, or one that is not following the player.
            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles") && !PixSaveState.HasKey("TalkedAboutPickles"))
            {
                if (MrPickles.Instance == null || !MrPickles.Instance.IsFollowingPlayer)
                {
                    InGame.Instance.Player.SayText("Mr. Peabody seems pretty upset\nabout Mr. Pickles running off.");
                    PixSaveState.SetBool("TalkedAboutPickles", true);
                }
            }
        }

        public void AddCape()
        {
            var cape = new BlackCape();
            AddObject(cape, PixGame.PixelScale * 24, FloorMid);
        }

        public void AddPeabodySearching()
        {
            peabody = new Peabody();
            AddObject(peabody, StartX + PixGame.PixelScale * 50, FloorMid);
            peabody.StartWander();
            // Removes the wandering dog if it was created, so the wandering dog and the searching
            // Peabody never share the yard.
            if (mrPickles != null) { RemoveObject(mrPickles); }
        }
    }
}
