/*
 * Runs the main game state. The constructor builds two timed ScriptedSequence step lists, the
 * opening intro and the ending, and Start rebuilds the world each time the state begins. On a
 * first start, Start plays the intro, which ends by switching to the "InGame" state again; by then
 * PlayedIntro is true, so the next Start places the player, Snowball and Brother in the house and
 * resumes from saved keys in PixSaveState. Sequence steps that change rooms or state hand a
 * closure to nextFrameAction, which Update runs once at the top of the following frame. Update
 * also handles skipping the intro and spawns a new group of walking kids whenever the kids list is
 * empty and groups are not suppressed.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Candy
{
    /// <summary>
    /// Game state that owns the intro and ending sequences, the map of rooms and doors, light
    /// groups, and the kids that walk along the street.
    /// </summary>
    public class InGame : AdventureGameState
    {
		/// <summary>
		/// The "as" cast yields null whenever the active adventure state is not an InGame.
		/// </summary>
		public static InGame Instance
        {
            get { return AdventureGameState.Instance as InGame; }
        }
        /// <summary>
        /// Hides the base Player with the game's own Player type; the getter returns null if the
        /// base holds some other AdventurePlayer.
        /// </summary>
        public new Player Player
        {
            get { return base.Player as Player; }
            set { base.Player = value; }
        }
        /// <summary>
        /// Built once in the constructor and added to the scene again on each first-time Start, so
        /// its steps capture this instance's fields.
        /// </summary>
        private ScriptedSequence introSequence;
        private FadeCredits introCredits;
        /// <summary>
        /// True from a first Start until the state is entered again; while true, Update watches
        /// input for skipping the intro.
        /// </summary>
        public bool InIntro
        {
            get;
            private set;
        }
        /// <summary>
        /// Set to true as soon as the intro begins and never reset here, so every later Start takes
        /// the gameplay branch.
        /// </summary>
        public bool PlayedIntro
        {
            get;
            set;
        }
        /// <summary>
        /// While true, Update does not spawn new kid groups; the intro keeps it true until its
        /// fifth step adds its own two groups.
        /// </summary>
        private bool supressKidGroups;
        /// <summary>
        /// Kids currently walking; Update refills it only when it is empty, and RemoveKid and Stop
        /// are the ways it shrinks.
        /// </summary>
        private List<Kid> kids = new List<Kid>();
        /// <summary>
        /// Created only on a first Start, so it stays null until the intro has been started once.
        /// </summary>
        private DialogButton skipIntroButton;
        private RecordUI recordUI;
        private ScriptedSequence endSequence;
        private EndCredits endCredits;
        private PixText pressStartText;
        /// <summary>
        /// True once the intro reaches its press-start step; a press then skips straight into the
        /// game instead of first revealing the skip button.
        /// </summary>
        private bool inPressStart;
        /// <summary>
        /// One-shot closure that Update runs before base.Update on the next frame, then clears.
        /// </summary>
        private Action nextFrameAction;

        /// <summary>
        /// Recreated on every Start, so entities registered during an earlier run do not carry
        /// over.
        /// </summary>
        public List<IScarableEntity> ScarableEntities
        {
            get;
            private set;
        }
        /// <summary>
        /// Light groups keyed by name, recreated on every Start before the rooms are built.
        /// </summary>
        public Dictionary<string, List<RectangularLight>> Lights
        {
            get;
            private set;
        }
        /// <summary>
        /// Builds the reusable UI pieces, the intro and end sequences, the record panel and the
        /// candy wrapper particle type; nothing here places the player or rooms, which Start does.
        /// </summary>
        public InGame()
        {
            // Registers an input alias pairing "SkipIntro" with "VisitWebsite"; "SkipIntro" is the
            // name used by the skip button and by the WasClicked check in Update.
            PixGame.InputManager.AddMappingAlias("SkipIntro", "VisitWebsite");
            introCredits = new FadeCredits();
            introCredits.RemoveFromSceneOnFinish = true;
            introCredits.TextColor = PixColor.Orange;
            introCredits.ShowSeconds = 2.0f;
            // Places the credits at 10% of the screen width and height from the top-left corner;
            // the press-start text reuses this spot.
            introCredits.X = PixGame.Instance.ScreenWidth * 0.1f;
            introCredits.Y = PixGame.Instance.ScreenHeight * 0.1f;
            introCredits.Credits = new string[]
            {
                "Brarafen Software Presents",
                null,
                "A \"Quiet, Please!\" Game",
                null,
                "Candy, Please!"
            };
            // Picks the start prompt to match the platform's input: a tap prompt for touch-only
            // devices, named console buttons for specific store types, and otherwise a menu,
            // controller or mouse prompt.
            if (PixGame.IsTouchOnly)
            {
                pressStartText = new PixText("Tap to Start");
            }
            else if (AppStore.StoreType == EAppStore.Ouya)
            {
                pressStartText = new PixText("Press 'O' Button to Start");
            }
            else if (AppStore.StoreType == EAppStore.AmazonBox || AppStore.StoreType == EAppStore.WiiU || AppStore.StoreType == EAppStore.N3DS)
            {
                pressStartText = new PixText("Press the A Button to Start");
            }
            else
            {
                // Xbox gets the menu-button prompt; other stores get "Press Start" when a
                // controller is the primary input and "Click to Start" otherwise.
                pressStartText = new PixText(AppStore.StoreType == EAppStore.Xbox ? "Press Menu to Start" : PixGame.InputManager.UseControllerAsPrimaryInput() ? "Press Start" : "Click to Start");
            }
            pressStartText.DrawAbsolute = true;
            pressStartText.X = introCredits.X;
            pressStartText.Y = introCredits.Y;
            introSequence = new ScriptedSequence();
            introSequence.RemoveFromSceneOnFinish = true;
            // Intro steps run in order; a step with StepLengthSeconds moves on after that time,
            // while one with FinishCheck waits until the check returns true.
            introSequence.Steps = new SequenceStep[]
            {
                new SequenceStep()
                {
                    // Opening shot: a 5 second fade-in over the second neighbor's front yard, with
                    // the camera released from any entity so its own DX can pan it.
                    StartAction = () =>
                    {
                        FadeIn(5.0f);
                        CameraFocusEntity = null;
                        PixGame.Instance.PlayBackgroundMusic("CandyPlease");
                        SetRoom(GetRoom("FrontYardNeighbor2"));
                        CenterCameraOnRoom();
                        // Starts the camera 20 pixel-scale units left of centre and drifts it
                        // right at 4 units per step of CameraDX, giving a slow pan across the
                        // room.
                        this.Scene.CameraX -= PixGame.PixelScale * 20;
                        this.Scene.CameraDX = PixGame.PixelScale * 4;
                    },
                    StepLengthSeconds = 4.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        Scene.AddObject(introCredits);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // The cast depends on the first step having set the current room to
                        // "FrontYardNeighbor2"; any other room would make this null.
                        Crow crow = (CurrentRoom as Neighbor2FrontYard).Crow2;
                        crow.Caw();
                        crow.FlyTo(crow.MidPoint + new Vector2(1000, -500), null);
                    },
                    StepLengthSeconds = 3.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Three kids walking right and two walking left cross the street; clearing
                        // supressKidGroups lets Update keep spawning groups after these leave.
                        this.AddKidGroup(3, 1.0f);
                        this.AddKidGroup(2, -1.0f);
                        supressKidGroups = false;
                        // The room switch waits until the next Update, outside this step's start,
                        // while the 1 second fade-in begins at once.
                        this.nextFrameAction = () =>
                        {
                            SetRoom(GetRoom("FrontYardNeighbor1"));
                            CenterCameraOnRoom();
                            this.Scene.CameraX -= PixGame.PixelScale * 20;
                            this.Scene.CameraDX = PixGame.PixelScale * 4;
                            //Add a stray cat
                            StrayCat stray = new StrayCat();
                            // The cat ignores room bounds and is sent a million units to the
                            // right, so it keeps walking off across the yard for the rest of the
                            // shot.
                            stray.IgnoreBounds = true;
                            stray.Room = CurrentRoom;
                            stray.X = stray.Room.StartX + PixGame.PixelScale * 10;
                            stray.Y = stray.Room.FloorMid - stray.Height;
                            Scene.AddObject(stray);
                            stray.GoToX(stray.X + 1000000);
                        };
                        FadeIn(1.0f);
                    },
                    StepLengthSeconds = 8.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Switches to the left street next frame and pans faster, 5 units per step
                        // from 30 units left of centre.
                        this.nextFrameAction = () =>
                        {
                            SetRoom(GetRoom("FrontStreetLeft"));
                            CenterCameraOnRoom();
                            this.Scene.CameraX -= PixGame.PixelScale * 30;
                            this.Scene.CameraDX = PixGame.PixelScale * 5;
                            FadeIn(1.0f);
                        };
                    },
                    FinishCheck = (sequence) =>
                    {
                        // This step has no length; it ends once the camera's right edge, CameraX
                        // plus the screen width, passes the end of "FrontStreetRight", so the pan
                        // covers both street rooms.
                        return Scene.CameraX + PixGame.Instance.ScreenWidth > GetRoom("FrontStreetRight").EndX;
                    }
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Stops the pan and holds the final framing for half a second before the
                        // prompt appears.
                        Scene.CameraDX = 0;
                    },
                    StepLengthSeconds = 0.5f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Hides the skip button so that, during this step, Update reacts to any
                        // initial input rather than to clicks on the button.
                        PixGame2D.Instance.CameraDX = 0.0f;
                        Scene.AddObject(pressStartText);
                        if (skipIntroButton != null)
                        {
                            skipIntroButton.Visible = false;
                        }
                        // Tells Update that a press now means leaving the intro rather than
                        // revealing the skip button.
                        inPressStart = true;
                    },
                    FinishCheck = CheckPressStart
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Fades both the picture and the music out over the same 1.5 second step.
                        FadeOut(1.0f);
                        PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.5f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Last step: re-entering "InGame" from the next frame; when Start runs
                        // again, PlayedIntro is already true, so the gameplay branch runs.
                        this.nextFrameAction = () =>
                        {
                            PixGame.Instance.SetGameState("InGame");
                        };
                    }
                }
            };

            endCredits = new EndCredits();
            // Credits stay in the scene after finishing so the end sequence's FinishCheck can keep
            // reading endCredits.Finished.
            endCredits.RemoveFromSceneOnFinish = false;
            endSequence = new ScriptedSequence();
            endSequence.RemoveFromSceneOnFinish = true;
            endSequence.Steps = new SequenceStep[]
            {
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Swaps the playable characters for the candy-eating scene while the
                        // screen is black after the first step's fade-out.
                        Scene.RemoveObject(InGame.Instance.Player);
                        Scene.RemoveObject(Brother.Instance);
                        Scene.RemoveObject(Snowball.Instance);
                        // The menu button is hidden only when it exists, since the base state may
                        // not have created one.
                        if(menuButton != null)
                            menuButton.Visible = false;
                        GirlEatingCandy girl = new GirlEatingCandy();
                        girl.Room = CurrentRoom;
                        girl.X = InGame.Instance.Player.X;
                        girl.Y = CurrentRoom.FloorMid - girl.Height;
                        Scene.AddObject(girl);
                        girl.Animation.PlaySequence("EatCandyRight");
                        // The bowl sits 5 units right of where the player stood, and the brother 9
                        // units right of the girl, all resting on the room's mid floor.
                        CandyBowl.Instance.X = InGame.Instance.Player.X + PixGame.PixelScale * 5;
                        CandyBowl.Instance.Y = CurrentRoom.FloorMid - CandyBowl.Instance.Height;
                        BrotherEatingCandy brother = new BrotherEatingCandy();
                        brother.Room = CurrentRoom;
                        brother.X = girl.X + PixGame.PixelScale * 9;
                        brother.Y = CurrentRoom.FloorMid - brother.Height;
                        Scene.AddObject(brother);
                        brother.Animation.PlaySequence("EatCandyLeft");
                        FadeIn(2.0f);
                    },
                    StepLengthSeconds = 10.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 1.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Both Instance properties refer to the figures created two steps earlier;
                        // the change to sleep happens between a fade-out and a fade-in, so it is
                        // never seen mid-change.
                        GirlEatingCandy.Instance.Animation.PlaySequence("SleepRight");
                        BrotherEatingCandy.Instance.Animation.PlaySequence("SleepLeft");
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeIn(2.0f);
                    },
                    StepLengthSeconds = 5.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        FadeOut(5.0f);
                    },
                    StepLengthSeconds = 5.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Clears the scene for the credits; the running endSequence is kept
                        // because it must stay in the scene to keep stepping.
                        PixGame.Instance.BackgroundColor = PixColor.Black;
                        FadeIn(1.0f);
                        Scene.RemoveAllObjectsExcept(endSequence);
                        Scene.CameraX = Scene.CameraY = 0.0f;
                        CameraFocusEntity = null;
                        PixGame.Instance.PlayBackgroundMusic("CandyPlease");
                        Scene.AddObject(endCredits);
                    },
                    FinishCheck = (sequence) =>
                    {
                        // Waits as long as the credits take rather than a fixed time.
                        return endCredits.Finished;
                    }
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Fades the music out over the 2 second step before the game-over popup.
                        PixGame.Instance.PlayBackgroundMusic(null, 2.0f, 0.0f);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = () =>
                    {
                        // Final step with neither length nor check; it only shows the closing
                        // popup.
                        ShowGameOver();
                    }
                }
            };

            // Side panel docked right and centred, hidden until ShowRecordUI; TextWasSaid forwards
            // each spoken line to it.
            recordUI = new RecordUI()
            {
                HorizontalAlignment = EHorizontalAlignment.Right,
                HorizontalPadding = PixUI.DefaultScale * 3f,
                VerticalAlignment = EVerticalAlignment.Center,
                Visible = false
            };
            baseDock.Children.Add(recordUI);
            // Registers the "CandyWrapper" particle once per state object: wrappers launch upward
            // with random velocity, fall under gravity and bounce on a floor 3 units above the
            // bottom of the room, without fading.
            PixelParticleSystem.AddParticleType("CandyWrapper", new SimplePhysicsParticle()
            {
                Duration = 100.0f,
                DurationRand = 0.3f,
                DX = 0,
                DY = -PixGame.PixelScale * 30,
                VelocityRand = 30 * PixGame.PixelScale,
                Gravity = 90 * PixGame.PixelScale,
                BaseY = Room.RoomHeight - PixGame.PixelScale * 3,
                YRestitution = 0.3f,
                XRestitution = 0.5f,
                Fade = false
            });
        }
        /// <summary>
        /// FinishCheck for the press-start step: on the first initial input it removes the prompt
        /// and clears pressed input so the same press does not also reach Update's skip handling.
        /// </summary>
        private bool CheckPressStart(ScriptedSequence sequence)
        {
            if (PixGame.InputManager.GetInitialInput())
            {
                Scene.RemoveObject(pressStartText);
                PixGame.InputManager.ClearPressed();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resets per-run data and rebuilds rooms, then either starts the intro (first time) or
        /// places the characters for play; it ends by snapping the camera into position.
        /// </summary>
        public override void Start()
        {
            base.Start();
            // Fades out whatever music was playing over half a second.
            PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.0f);
            CloseAllPopups();
            Instance.HideRecordUI();
            // Loads saved progress before anything reads it; the room setup, wardrobe items,
            // lights and costumes below all depend on these keys.
            PixSaveState.Load();
            {
                // Fresh collections and a new Player for every start, so nothing from an earlier
                // run stays registered.
                ScarableEntities = new List<IScarableEntity>();
                Lights = new Dictionary<string, List<RectangularLight>>();
                Kid.PistolInWorld = false;
                Player = new Player();
                // InIntro must be set before PlayedIntro changes below, so it reflects whether
                // this start plays the intro.
                InIntro = !PlayedIntro;
                inPressStart = false;
                Wardrobe.WardrobeUI = new WardrobeUI();
                Wardrobe.WardrobeUI.ClearItems();
                AddRooms();
                AddWardrobeCreatedItems();
                // Runs after AddRooms, so only light groups already registered through AddLight by
                // then are checked.
                CheckLights();

                // First-time path: hides the in-game menu and input buttons and adds a hidden skip
                // button, which Update shows after the first press.
                if (!PlayedIntro)
                {
                    if (menuButton != null)
                    {
                        menuButton.Visible = false;
                    }
                    if (inputButtonDock != null)
                    {
                        inputButtonDock.Visible = false;
                    }
                    mainDock.Children.Add(skipIntroButton = new DialogButton("SkipIntro", "Skip")
                    {
                        HorizontalAlignment = EHorizontalAlignment.Right,
                        Visible = false
                    });
                    // When a secondary UI is present, the skip button gets extra padding of 5
                    // default UI units on both axes.
                    if (PixGame.Instance.SecondaryUI != null)
                    {
                        skipIntroButton.HorizontalPadding = skipIntroButton.VerticalPadding = PixUI.DefaultScale * 5.0f;
                    }
                    // Marked before the sequence starts so the restart at the end of the intro
                    // goes to the gameplay branch.
                    PlayedIntro = true;
                    this.supressKidGroups = true;

                    // The sequence is added to the scene before Start is called on it.
                    Scene.AddObject(introSequence);
                    introSequence.Start();
                }
                else
                {
                    InIntro = false;
                    this.supressKidGroups = false;
                    // Defaults to "Girl" when no costume is saved; TryGetString overwrites the
                    // value only when the key exists.
                    string costume = "Girl";
                    PixSaveState.TryGetString("GirlCostume", ref costume);
                    Costume.GetCostume(costume).PutOn();
                    Scene.AddObject(Player);
                    // New games start in the bedroom 65 units from its left edge; Snowball waits
                    // in the hallway and Brother in his own room, each standing on their room's
                    // mid floor.
                    Player.Room = GetRoom("Bedroom");
                    Player.X = Player.Room.StartX + PixGame.PixelScale * 65;
                    Player.Y = Player.Room.FloorMid - Player.Height;
                    Snowball snowball = new Snowball();
                    snowball.Room = GetRoom("Hallway");
                    snowball.X = snowball.Room.StartX + PixGame.PixelScale * 20;
                    snowball.Y = snowball.Room.FloorMid - snowball.Height;
                    Scene.AddObject(snowball);
                    Brother brother = new Brother();
                    string brotherCostume = "Brother";
                    PixSaveState.TryGetString("BrotherCostume", ref brotherCostume);
                    // Restores the saved costume for the brother, defaulting to "Brother", in the
                    // same way as the girl's costume above.
                    Costume.GetCostume(brotherCostume).PutOn();
                    brother.Room = GetRoom("BedroomBrother");
                    brother.X = brother.Room.StartX + PixGame.PixelScale * 20;
                    brother.Y = brother.Room.FloorMid - brother.Height;
                    Scene.AddObject(brother);
                    SetRoom(Player.Room);
                    // The four-line opening monologue plays only once per save; the player stays
                    // frozen until the last line ends, and then the key is stored and saved so it
                    // is skipped next time.
                    if (!PixSaveState.HasKey("SaidIntroText") && Player.Room is Bedroom)
                    {
                        Player.Freeze();
                        // Each SayText callback starts the next line, so lines play one after
                        // another with their given durations of 5, 4, 4 and 5 seconds.
                        Player.SayText("Halloween. One of my favorite\ntimes of the year.", 5.0f, () =>
                        {
                            Player.SayText("You are *supposed* to\nmake mischief!", 4.0f, () =>
                            {
                                Player.SayText("And also there's the candy...", 4.0f, () =>
                                {
                                    Player.SayText("Speaking of candy, we\nneed to get ourselves some!", 5.0f, () =>
                                    {
                                        PixSaveState.SetBool("SaidIntroText", true);
                                        Player.Unfreeze();
                                        brother.StartWander();

                                    // Saves once the last line's callback runs, persisting the
                                    // "SaidIntroText" key written just before.
                                    PixSaveState.Save();
                                    });
                                });
                            });
                        });
                    }
                    else
                    {
                        brother.StartWander();
                    }
                    // Gameplay camera follows the player, with free vertical movement and without
                    // centring or ground fixing.
                    PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
                    CameraFocusEntity = Player;
                    FreeCameraY = true;
                    FixCameraToGround = false;
                    CenterCameraOnEntity = false;
                    if (inputButtonDock != null)
                    {
                        inputButtonDock.Visible = true;
                    }
                    if (menuButton != null)
                    {
                        menuButton.Visible = true;
                    }
                    if (skipIntroButton != null)
                    {
                        skipIntroButton.Visible = false;
                    }
                    FadeIn(1.0f);
                }
                // Makes the first camera update jump straight to its target instead of easing
                // there.
                MoveCameraInstantly = true;
                UpdateCamera();
            }
        }
        /// <summary>
        /// Clears the kids list so a later Start begins with no kids tracked from this run.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            kids.Clear();
        }
        /// <summary>
        /// Builds every room and connection: street and yard rooms, gates whose OpenAction can
        /// refuse entry, house rooms joined by side doors, stairs and flip-side doors, then a strip
        /// of clouds. Each room name given to AddRoom is the key later passed to GetRoom.
        /// </summary>
        private void AddRooms()
        {
            AddRoom("FrontStreetRight", new FrontStreetRight());
            AddRoom("FrontStreetLeft", new FrontStreetLeft());
            AddRoom("FrontStreetDerelict", new FrontStreetDerelict());

            AddZone(new Zone()
            {
                Name = "HouseFront"
            });
            // Ground level for the "HouseFront" zone is 48 units.
            SetZoneGroundLevel("HouseFront", PixGame.PixelScale * 48);
            // OutsideRoom entries take a zone name, two grid offsets and a background name, so
            // several rooms share one zone laid out around its main room.
            AddRoom("FrontYardToStreet", new OutsideRoom("HouseFront", -2, 0, "CurbToStreetLeft"));
            FrontYard frontYard = new FrontYard();
            AddRoom("FrontYard", frontYard);
            HomeGate homeGate = new HomeGate();
            // The home gate lets only the player through, and only after the pumpkin is on the end
            // table and both the player and the brother wear something other than their default
            // costumes; the first failing check speaks its hint and blocks.
            AddGate(GetRoom("FrontStreetRight"), homeGate, PixGame.PixelScale * 95, 0, GetRoom("FrontYard"), new SideGate()
            {
                OpenAction = entity =>
                {
                    if (!(entity is AdventurePlayer))
                    {
                        return false;
                    }
                    if (!(Pumpkin.Instance.Container is EndTable))
                    {
                        Player.SayText("I should put the pumpkin on the table\nlike Mom asked me to.");
                        return false;
                    }
                    if (Player.Costume.Name == "Girl")
                    {
                        Player.SayText("It doesn't make sense\nto go trick-or-treating\nwithout a costume...");
                        return false;
                    }
                    if (Brother.Instance.Costume.Name == "Brother")
                    {
                        Player.SayText("I need a costume for\nmy brother as well.");
                        return false;
                    }
                    return true;
                }
            });
            // Once the "NoTrespassing" key is saved, the sign is recreated on the house next to
            // the home gate on every start.
            if (PixSaveState.HasKey("NoTrespassing"))
            {
                NoTrespassingSign sign = new NoTrespassingSign();
                sign.Gravity = 0;
                sign.X = homeGate.X + PixGame.PixelScale * 2;
                sign.Y = homeGate.Y;
                GetRoom("FrontStreetRight").AddObject(sign);
                sign.OnHouse = true;
            }

            // The far-left and far-right street rooms are where AddKidGroup starts each group.
            AddRoom("FrontStreetFarRight", new OutsideRoom("FrontStreet", 1, 0, "CurbToStreetRight"));
            AddRoom("FrontStreetFarLeft", new OutsideRoom("FrontStreet", -3, 0, "CurbToStreetLeft"));

            AddRoom("PeabodyFrontYard", new PeabodyFrontYard());
            AddGate(GetRoom("FrontStreetRight"), new NeighborGate()
            {
                Color = new PixColor(107, 155, 214)
            }, PixGame.PixelScale * 26, 0, GetRoom("PeabodyFrontYard"), new SideGate()
            {
                Color = new PixColor(107, 155, 214)
            });
            AddRoom("PeabodyFrontStreet", new OutsideRoom("Peabody", -1, 0, "CurbToStreetLeft"));
            AddRoom("PeabodyFrontUpstairs", new OutsideRoom("Peabody", 0, -1, "PeabodyFrontUpstairs"));
            AddRoom("PeabodySide", new OutsideRoom("Peabody", 1, 0, "PeabodySide"));
            AddRoom("PeabodySideUpstairs", new OutsideRoom("Peabody", 1, -1, "PeabodySideUpstairs"));

            AddRoom("FrontYardNeighbor1", new Neighbor1FrontYard());
            AddGate(GetRoom("FrontStreetLeft"), new NeighborGate(), PixGame.PixelScale * 105, 0, GetRoom("FrontYardNeighbor1"), new SideGate());
            AddRoom("FrontStreetNeighbor1", new OutsideRoom("Neighbor1", -1, 0, "CurbToStreetLeft"));
            AddRoom("Neighbor1FrontUpstairs", new OutsideRoom("Neighbor1", 0, -1, "Neighbor1FrontUpstairs"));
            AddRoom("Neighbor1Side", new OutsideRoom("Neighbor1", 1, 0, "Neighbor1Side"));
            AddRoom("Neighbor1SideUpstairs", new OutsideRoom("Neighbor1", 1, -1, "Neighbor1SideUpstairs"));
            AddRoom("Treehouse", new Treehouse());
            Door door = new Door("TreehouseDoor");
            // Connects the first neighbor's yard to the treehouse by a ladder door 20 units above
            // the yard floor and limits the door's approach to between 26 and 72 units from the
            // yard's left edge.
            AddDoor(GetRoom("FrontYardNeighbor1"), door, PixGame.PixelScale * 36, -PixGame.PixelScale * 20, GetRoom("Treehouse"), new Door("TreehouseDoor"), PixGame.PixelScale * 26, 0.0f, "Ladder", "Ladder");
            door.DoorEntityYOffset = PixGame.PixelScale;
            door.ForceStartMoveX = GetRoom("FrontYardNeighbor1").StartX + PixGame.PixelScale * 26;
            door.ForceEndMoveX = GetRoom("FrontYardNeighbor1").StartX + PixGame.PixelScale * 72;

            AddRoom("FrontYardNeighbor2", new Neighbor2FrontYard());
            AddGate(GetRoom("FrontStreetLeft"), new NeighborGate()
            {
                Color = new PixColor(55, 55, 55)
            }, PixGame.PixelScale * 36, 0, GetRoom("FrontYardNeighbor2"), new SideGate()
            {
                OpenAction = entity =>
                {
                    // Only a player holding the sturdy hay bale is stopped; everything else
                    // passes.
                    if(entity is Player && ((entity as Player).Item is SturdyHayBale))
                    {
                        Player.SayText("Not while I'm carrying\nthis hay bale!");
                        return false;
                    }
                    return true;
                }
            });
            AddRoom("FrontStreetNeighbor2", new OutsideRoom("Neighbor2", -1, 0, "CurbToStreetLeft"));
            AddRoom("Neighbor2FrontUpstairs", new OutsideRoom("Neighbor2", 0, -1, "Neighbor2FrontUpstairs"));
            AddRoom("Neighbor2Side", new OutsideRoom("Neighbor2", 1, 0, "Neighbor2Side"));
            AddRoom("Neighbor2SideUpstairs", new OutsideRoom("Neighbor2", 1, -1, "Neighbor2SideUpstairs"));

            AddRoom("DerelictFrontYard", new DerelictFrontYard());
            AddGate(GetRoom("FrontStreetDerelict"), new NeighborGate()
            {
                Color = new PixColor(87, 122, 122)
            }, PixGame.PixelScale * 95, 0, GetRoom("DerelictFrontYard"), new SideGate()
            {
                Color = new PixColor(87, 122, 122)
            });
            AddRoom("DerelictFrontStreet", new OutsideRoom("Derelict", -1, 0, "CurbToStreetLeft"));
            AddRoom("DerelictFrontUpstairs", new OutsideRoom("Derelict", 0, -1, "DerelictFrontUpstairs"));
            AddRoom("DerelictSide", new OutsideRoom("Derelict", 1, 0, "DerelictSide"));
            AddRoom("DerelictSideUpstairs", new OutsideRoom("Derelict", 1, -1, "DerelictSideUpstairs"));

            LivingRoom livingRoom = new LivingRoom();
            AddRoom("LivingRoom", livingRoom);
            AddSideDoor(new SideDoor()
            {
                OpenAction = entity =>
                {
                    // Front door rule: once "PumpkinOnTable" is saved, anyone passes; before that,
                    // only the player, who can always come back in from the front yard but may
                    // leave the living room only after carving the pumpkin.
                    if (PixSaveState.HasKey("PumpkinOnTable"))
                    {
                        return true;
                    }
                    if (!(entity is Player))
                    {
                        return false;
                    }
                    if (Player.Room is FrontYard)
                    {
                        return true;
                    }
                    if (Pumpkin.Instance.IsCarved)
                    {
                        // Fewer than 4 carved pixels, for example 3, gets the grudging line; 4 or
                        // more gets the praise, and either way the door opens.
                        if (Pumpkin.Instance.NumCarvedPixels < 4)
                        {
                            MomInLayZBoy.Instance.SayText("Pretty minimal carving job,\nbut ok...");
                        }
                        else
                        {
                            MomInLayZBoy.Instance.SayText("Nice carving job!\nJust put it on the table outside.");
                        }
                        return true;
                    }
                    else
                    {
                        MomInLayZBoy.Instance.SayText("Before you go trick-or-treating,\ncan you carve the pumpkin and\nput it on the table outside?");
                    }
                    return false;
                }
            }, frontYard, livingRoom, PixGame.PixelScale * 2, 0);
            Kitchen kitchen = new Kitchen();
            AddRoom("Kitchen", kitchen);
            AddSideDoor(new SideDoor(), livingRoom, kitchen);
            Hallway hallway = new Hallway();
            AddRoom("Hallway", hallway);
            AddDoor(kitchen, new StairsUp(), PixGame.PixelScale * 11, 0.0f, hallway, new StairsDown(), PixGame.PixelScale * 25, 0.0f, "Ladder", "Ladder");
            DiningRoom diningRoom = new DiningRoom();
            AddRoom("DiningRoom", diningRoom);
            AddSideDoor(new SideDoor(), kitchen, diningRoom);
            AtticRight atticRoom = new AtticRight();
            AddRoom("RoofRight", atticRoom);
            AtticLeft atticLeft = new AtticLeft();
            AddRoom("RoofLeft", atticLeft);
            Porch porch = new Porch();
            AddRoom("Porch", porch);
            AddDoorToFlipside(livingRoom, new Door(), PixGame.PixelScale * 100, 0, porch, new Door(), "OpenDoor");
            Garage garage = new Garage();
            AddRoom("Garage", garage);
            AddSideDoor(new SideDoor(), garage, porch);
            Backyard backYard = new Backyard();
            AddRoom("Backyard", backYard);
            Bedroom bedroom = new Bedroom();
            AddRoom("Bedroom", bedroom);
            AddSideDoor(new SideDoor(), bedroom, hallway);
            BedroomBrother brotherRoom = new BedroomBrother();
            AddRoom("BedroomBrother", brotherRoom);
            AddDoorToFlipside(hallway, new Door(), PixGame.PixelScale * 45, 0, brotherRoom, new Door(), "OpenDoor");
            BedroomParents parentsRoom = new BedroomParents();
            AddRoom("BedroomParents", parentsRoom);
            AddSideDoor(new SideDoor(), hallway, parentsRoom);
            WallOutsideBack outsideBack = new WallOutsideBack();
            AddRoom("WallOutsideBack", outsideBack);
            AddRoom("WallOutsideFront", new OutsideRoom("HouseBack", 0, -1, "HouseWallFront"));
            AddRoom("FrontFromBehind", new OutsideRoom("HouseBack", 1, 0, "FrontYard"));
            AddRoom("RoofOutsideBack", new OutsideRoom("HouseBack", -Room.RoomWidth, -77 * PixGame.PixelScale, "RoofOutsideBack"));
            AddRoom("RoofOutsideFront", new OutsideRoom("HouseBack", 0, -2, "RoofOutsideFront"));
            BackRoomFront backRoomFront = new BackRoomFront();
            AddRoom("BackRoomFront", backRoomFront);
            AddSideDoor(new SideDoor(), diningRoom, backRoomFront);
            AddRoom("BackerYardFront", new BackerYardFront());
            AddRoom("BackerYardUnderground", new OutsideRoom("HouseFront", 4, 1, "Underground"));
            BackRoomBack backRoomBack = new BackRoomBack();
            AddRoom("BackRoomBack", backRoomBack);
            AddRoom("BackerYardBack", new OutsideRoom("HouseBack", -4, 0, "FrontYard"));
            AddDoorToFlipside(backRoomFront, new Door(), PixGame.PixelScale * 10, 0, backRoomBack, new Door(), "OpenDoor");
            BackRoomBasement backRoomBasement = new BackRoomBasement();
            AddRoom("BackRoomBasement", backRoomBasement);
            AddDoor(backRoomFront, new StairsDown()
            {
                OpenAction = entity =>
                {
                    // In trial mode the basement stairs refuse everyone, but only players are
                    // shown the upsell message.
                    if(PixGame.Instance.IsTrialMode)
                    {
                        if(entity is AdventurePlayer)
                        {
                            ShowUpsell(entity, "Uh oh, you can't go down there");
                        }
                        return false;
                    }
                    return true;
                }
            }, PixGame.PixelScale * 30, 0.0f, backRoomBasement, new StairsUp(), PixGame.PixelScale * 10, 0.0f, "Ladder", "Ladder");
            LaundryRoom laundryRoom = new LaundryRoom();
            AddRoom("LaundryRoom", laundryRoom);
            AddSideDoor(new SideDoor(), laundryRoom, backRoomBasement);
            AddRoom("Underground", new OutsideRoom("HouseFront", 1, 1, "Underground"));
            // Clouds are spread from one room width left of the front yard to one room width right
            // of the dining room, each free to drift within that range.
            float cloudMinX = frontYard.StartX - Room.RoomWidth;
            float cloudMaxX = diningRoom.EndX + Room.RoomWidth;
            float cloudX = cloudMinX;
            float depth = 0.99f;
            // Each cloud is placed between half a room width and a full room width after the last,
            // with a small random height and speed.
            while (cloudX < cloudMaxX)
            {
                Cloud cloud = new Cloud();
                cloud.Depth = depth;
                cloud.X = cloudX;
                cloud.MinX = cloudMinX;
                cloud.MaxX = cloudMaxX;
                cloud.Y = (-15 + PixGame.Random.Next(20)) * PixGame.PixelScale;
                cloud.DX = 2 + PixGame.Random.Next() * 2.5f * PixGame.PixelScale;
                Scene.AddObject(cloud);
                cloudX += Room.RoomWidth * (0.5f + PixGame.Random.Next() * 0.5f);
                // Each cloud's depth is 0.0001 above the previous one, starting at 0.99, so no two
                // clouds share a depth.
                depth += 0.0001f;
            }
        }
        /// <summary>
        /// Static offset for items that don't fit in the wardrobe; reset to 40 units on each
        /// AddWardrobeCreatedItems call, then moved 5 units per dropped item.
        /// </summary>
        private static float itemOffset;
        private void AddWardrobeCreatedItems()
        {
            itemOffset = PixGame.PixelScale * 40;
            AddWardrobeCreatedItem(new BlackHat());
            AddWardrobeCreatedItem(new ShortBlackCape());
            AddWardrobeCreatedItem(new BigMetalicBox());
            AddWardrobeCreatedItem(new SmallMetalicBox());
            AddWardrobeCreatedItem(new MetalicBoxes());
            AddWardrobeCreatedItem(new MetalicBoxWithEyes());
            AddWardrobeCreatedItem(new MetalicBoxesWithEyes());
            AddWardrobeCreatedItem(new SmallBoxWithEyes());
            AddWardrobeCreatedItem(new WaterPistol());
        }
        /// <summary>
        /// Recreates an item the player previously made or stored; if the wardrobe rejects it, the
        /// item goes on the bedroom floor instead, for example at 40 units, then 45 for the next
        /// one.
        /// </summary>
        private void AddWardrobeCreatedItem(InventoryItem item)
        {
            if (PixSaveState.HasKey("InWardrobe" + item.Name) || PixSaveState.HasKey("Created" + item.Name))
            {
                if (!Wardrobe.Instance.AddItem(item, true))
                {
                    // Dropping the "InWardrobe" key records that the item is no longer stored; its
                    // "Created" key, if present, still brings it back on the next start.
                    PixSaveState.DeleteKey("InWardrobe" + item.Name);
                    GetRoom("Bedroom").AddObject(item, itemOffset, GetRoom("Bedroom").FloorMid);
                    itemOffset += PixGame.PixelScale * 5;
                }
            }
        }
        /// <summary>
        /// Creates the group's list on first use, so any string is a valid new group name.
        /// </summary>
        public void AddLight(string lightGroup, RectangularLight light)
        {
            if (!Lights.ContainsKey(lightGroup))
            {
                Lights[lightGroup] = new List<RectangularLight>();
            }
            Lights[lightGroup].Add(light);
        }
        /// <summary>
        /// Applies to every light in the group; the indexer throws KeyNotFoundException if the
        /// group was never added with AddLight.
        /// </summary>
        public void TurnOffLights(string lightGroup)
        {
            foreach (RectangularLight light in Lights[lightGroup])
            {
                light.IsLit = true;
            }
        }
        /// <summary>
        /// A group is affected only when its saved "&lt;group&gt;NumVisits" count is exactly 3;
        /// missing keys count as 0, and counts of 4 or more are left alone.
        /// </summary>
        public void CheckLights()
        {
            foreach (string lightGroup in Lights.Keys)
            {
                int numVisits = 0;
                PixSaveState.TryGetInt(lightGroup + "NumVisits", ref numVisits);
                if (numVisits == 3)
                {
                    TurnOffLights(lightGroup);
                }
            }
        }
        /// <summary>
        /// Places a gate pair: the outside door at xOffset from the outside room's start on its
        /// back floor, and the inside door at the inside room's very start on its front floor, then
        /// links each to the other so travel works both ways instantly.
        /// </summary>
        protected void AddGate(Room outsideRoom, Door outsideDoor, float xOffset, float yOffset, Room insideRoom, Door insideDoor)
        {
            outsideDoor.InstantTransport = true;
            outsideDoor.X = outsideRoom.StartX + xOffset;
            outsideDoor.DoorEntityYOffset = PixGame.PixelScale;
            outsideRoom.AddObject(outsideDoor, outsideRoom.FloorBack + yOffset);
            insideDoor.InstantTransport = true;
            insideDoor.Depth = 0.1f;
            insideDoor.X = insideRoom.StartX;
            insideDoor.DoorEntityYOffset = PixGame.PixelScale * -1;
            insideDoor.DoorEntityXOffset = PixGame.PixelScale * 2;
            // Moves the inside room's start of movement 2 units in from the edge, matching the
            // inside door's 2 unit entity offset.
            insideRoom.StartMoveX = insideRoom.StartX + PixGame.PixelScale * 2;
            insideRoom.AddObject(insideDoor, insideRoom.FloorFront);
            outsideDoor.OtherDoor = insideDoor;
            insideDoor.OtherDoor = outsideDoor;
        }
        public void ShowRecordUI()
        {
            recordUI.Visible = true;
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }
        public void HideRecordUI()
        {
            recordUI.Visible = false;
        }
        /// <summary>
        /// Passes each spoken line to the base handling first and then to the record panel.
        /// </summary>
        public override void TextWasSaid(Speaker speaker, string text)
        {
            base.TextWasSaid(speaker, text);
            recordUI.TextWasSaid(speaker, text);
        }
        /// <summary>
        /// Spawns numKids kids just off the street: 50 units left of the far-left room when dir is
        /// positive, 50 units right of the far-right room when negative, walking in the dir
        /// direction.
        /// </summary>
        private void AddKidGroup(int numKids, float dir)
        {
            float x = GetRoom("FrontStreetFarLeft").StartX - PixGame.PixelScale * 50;
            if (dir < 0)
            {
                x = GetRoom("FrontStreetFarRight").EndX + PixGame.PixelScale * 50;
            }
            // Costumes are unique within one group; the do-while keeps drawing, so numKids must
            // not exceed the number of distinct costumes Kid.GetCostume can return.
            Dictionary<string, bool> costumesUsed = new Dictionary<string, bool>();
            float depth = 0.2f;
            for (int i = 0; i < numKids; i++)
            {
                string costume;
                do
                {
                    costume = Kid.GetCostume();
                } while (costumesUsed.ContainsKey(costume));
                costumesUsed[costume] = true;
                Kid kid = new Kid(costume);
                kid.Room = GetRoom("FrontStreetFarLeft");
                kid.X = x;
                kid.Y = kid.Room.FloorMid - kid.Height;
                kid.Gravity = 0;
                // Each next kid is placed further along dir by the previous kid's width plus a
                // small random gap, so the group forms a line.
                x += dir * (kid.Width + PixGame.Random.Next() * PixGame.PixelScale * 3);
                kid.DX = dir * PixGame.PixelScale * (15 + PixGame.Random.Next());
                kid.Animation.PlaySequence(dir > 0 ? "WalkRight" : "WalkLeft");
                kid.Animation.RandomizeFrame();
                // Depth starts at 0.2 and drops 0.001 for each kid already tracked, for example
                // 0.197 with three tracked, so kids overlap in a fixed order.
                kid.Depth = depth - kids.Count * 0.001f;
                Scene.AddObject(kid);
                kids.Add(kid);
            }
        }
        /// <summary>
        /// Once the last kid is removed, Update spawns a new group on the next frame unless groups
        /// are suppressed.
        /// </summary>
        public void RemoveKid(Kid kid)
        {
            kids.Remove(kid);
        }
        /// <summary>
        /// Starts the ending; the sequence must be in the scene to run its steps.
        /// </summary>
        public void EndGame()
        {
            Scene.AddObject(endSequence);
            endSequence.Start();
        }
        /// <summary>
        /// The popup stays open after input and its button opens the pause menu.
        /// </summary>
        public void ShowGameOver()
        {
            ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput()
            {
                Text = "Main Menu",
                ButtonName = "ContinueOrBack",
                CloseOnInput = false,
                Action = AdventureGame.Instance.ShowPauseMenu
            });
        }
        /// <summary>
        /// Per frame: first any deferred action, then the intro skip input, then the base update,
        /// then kid group spawning.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            // Cleared after running so the action happens only once; a step that sets a new action
            // while this one runs would lose it.
            if (nextFrameAction != null)
            {
                nextFrameAction();
                nextFrameAction = null;
            }
            if (InIntro)
            {
                // While the skip button is shown, only a click on "SkipIntro" counts; otherwise
                // any initial input does.
                if (skipIntroButton.Visible ? PixGame.InputManager.WasClicked("SkipIntro") : PixGame.InputManager.GetInitialInput())
                {
                    // The first press during the intro only reveals the skip button; a second
                    // press, or any press at the press-start prompt, fades out the music and
                    // enters the game.
                    if (!inPressStart && skipIntroButton != null && !skipIntroButton.Visible)
                    {
                        skipIntroButton.Visible = true;
                        PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
                    }
                    else
                    {
                        skipIntroButton.Visible = false;
                        PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.5f);
                        PixGame.Instance.SetGameState("InGame");
                    }
                    // Clears pressed input so the press handled here is not also seen later in the
                    // same frame.
                    PixGame.InputManager.ClearPressed();
                }
            }
            base.Update(secondsElapsed);
            // Spawns a fresh group in a random direction with 2 plus Random.Next(2) kids whenever
            // none are left.
            if (!supressKidGroups && kids.Count == 0)
            {
                AddKidGroup(2 + PixGame.Random.Next(2), PixGame.Random.Next() < 0.5 ? 1 : -1);
            }
        }
    }
}
