/*
 * Runs the front-street part of the game: a pumpkin-carving popup, a voice-recorder widget, a
 * shared base for the game's rooms, and the two street rooms. The carving popup edits the pixels
 * of a shared overlay image and stores them in save state as a string of '1' and '0' flags. The
 * recorder captures the next line spoken in the player's room and replays it; in the derelict
 * front yard that replay can pull Mr. Pickles to the player. Rooms reroute saved wardrobe items,
 * set the time of day from the candy count, and check lights shortly after starting. The street
 * rooms place lights, fences and pumpkins, and run scripted scenes from save flags.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using System;
using System.Linq;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Popup where the player carves the pumpkin overlay pixel by pixel with directional input, a
    /// confirm button or taps, and leaves through a back button that saves the result.
    /// </summary>
    public class PumpkinCarvingUI : Dock
    {
        private PixImage pumpkinImage;
        private ImageElement pumpkinImageElement;

        /// <summary>
        /// Working copy of the overlay pixels from GetData. TogglePixel edits it in place and
        /// pushes the whole array back with SetData, and the save string is built from it.
        /// </summary>
        private PixColor[] imageData;

        private NinePatch pumpkinCursor;

        /// <summary>
        /// Cursor position in overlay image pixels, not screen units. DrawContents scales it by 4 *
        /// PixelScale when placing the cursor.
        /// </summary>
        private int cursorXOffset, cursorYOffset;

        /// <summary>
        /// Yellow marks a carved pixel. The save code tests only the red channel against it and
        /// TogglePixel tests only the green channel, so both need to stay distinctive if the colour
        /// changes.
        /// </summary>
        private PixColor orangeColor = new PixColor(222, 123, 50), yellowColor = new PixColor(236, 200, 32);
        
        /// <summary>
        /// Seeded from the saved string in the constructor, then raised or lowered by one on each
        /// successful toggle.
        /// </summary>
        public int NumCarvedPixels { get; private set; }

        public PumpkinCarvingUI()
        {
            HorizontalStack introText = new HorizontalStack()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
            };
            // The prompt names the input used on the platform: controller buttons first, plus
            // mouse or touch as a fallback where available.
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                if(AppStore.StoreType == EAppStore.WiiU || AppStore.StoreType == EAppStore.N3DS)
                    introText.Children.Add(new TextBlock("+Control Pad and "));
                else
                    introText.Children.Add(new TextBlock("Directional buttons and "));
                
                introText.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage("Continue")));

                if (AppStore.HasMouse)
                    introText.Children.Add(new TextBlock(", or mouse"));
                else if (PixGame.SupportsTouch)
                    introText.Children.Add(new TextBlock(", or touch"));
                
                introText.Children.Add(new TextBlock(" to carve the pumpkin"));
            }
            else
            {
                if (AppStore.HasMouse)
                    introText.Children.Add(new TextBlock("Click the pumpkin to carve it"));
                else
                    introText.Children.Add(new TextBlock("Tap the pumpkin to carve it"));
            }
            Children.Add(introText);

            ImageElement pumpkinSample = new ImageElement(Pumpkin.Instance.Image)
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalAlignment = EVerticalAlignment.Center,
                Scale = 4
            };
            Children.Add(pumpkinSample);

            // The overlay image is taken from the shared Pumpkin instance, so the carving shows up
            // wherever that image is drawn.
            pumpkinImage = Pumpkin.Instance.OverlayImage;
            imageData = pumpkinImage.GetData();
            string saveData = null;
            // Character i of the saved string maps to entry i of imageData, in GetData order. '1'
            // paints that pixel yellow and counts it, and any other character leaves the pixel as
            // loaded.
            if (PixSaveState.TryGetString("PumpkinCarving", ref saveData))
            {
                int i = 0;
                foreach (char c in saveData)
                {
                    if (c == '1')
                    {
                        imageData[i] = yellowColor;
                        NumCarvedPixels++;
                    }
                    i++;
                }
                pumpkinImage.SetData(imageData);
            }

            pumpkinImageElement = new ImageElement(pumpkinImage)
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalAlignment = EVerticalAlignment.Center,
                Scale = 4 * PixGame.PixelScale
            };
            Children.Add(pumpkinImageElement);

            pumpkinCursor = new NinePatch(PixGame.Instance.GetImage("PumpkinCursor"), false);
            // The cursor is sized to its image width plus four art pixels.
            pumpkinCursor.Width = pumpkinCursor.Height = PixGame.PixelScale * 4 + pumpkinCursor.Image.Width;
            // Touch-only devices hide the cursor, since taps pick the pixel directly.
            pumpkinCursor.Visible = !PixGame.IsTouchOnly;
            Children.Add(pumpkinCursor);

            DialogButton backButton = new DialogButton("MenuBack", "Back")
            {
                HorizontalAlignment = EHorizontalAlignment.Right,
                VerticalAlignment = EVerticalAlignment.Bottom,
                HorizontalPadding = (VerticalPadding = Math.Max(PixGame.Instance.TitleSafeArea.X, PixGame.PixelScale * 5))
            };
            Children.Add(backButton);

            // The cursor starts at the centre of the image.
            cursorXOffset = pumpkinImage.ActualWidth / 2;
            cursorYOffset = pumpkinImage.ActualHeight / 2;
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            // Saving writes one character per pixel, '1' when its red channel equals yellow's, so
            // the string length equals imageData's length. The constructor reads the same layout
            // back.
            if (inputManager.WasClicked("MenuBack"))
            {
                string saveString = "";
                foreach (var pixel in imageData)
                {
                    saveString += (pixel.R == yellowColor.R) ? "1" : "0";
                }
                PixSaveState.SetString("PumpkinCarving", saveString);
                // On WiiU the string is stored but Save is not called here.
                if(AppStore.StoreType != EAppStore.WiiU)
                    PixSaveState.Save();
                InGame.Instance.ClosePopup();
                PixGame.Instance.ResumeGame();
            }
            // Each arrow moves the cursor one image pixel and clamps it to 0..Width-1 and
            // 0..Height-1. The move sound plays even when the cursor is already at an edge.
            if (inputManager.WasPressed("MenuLeft"))
            {
                if (cursorXOffset > 0)
                    cursorXOffset--;
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (inputManager.WasPressed("MenuRight"))
            {
                if (cursorXOffset < pumpkinImage.Width - 1)
                    cursorXOffset++;
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (inputManager.WasPressed("MenuUp"))
            {
                if (cursorYOffset > 0)
                    cursorYOffset--;
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (inputManager.WasPressed("MenuDown"))
            {
                if (cursorYOffset < pumpkinImage.Height - 1)
                    cursorYOffset++;
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (inputManager.WasPressed("Continue"))
            {
                TogglePixel(cursorXOffset, cursorYOffset);
                PixGame.Instance.PlaySound("PumpkinCut");
            }

            base.HandleInput(inputManager);
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            if(gesture.GestureType == EGestureType.Tap)
            {
                // Maps the tap from screen space to an image pixel. Example: with PixelScale 2,
                // each image pixel covers 8 units, so a tap 45 units right of the image offset
                // gives newX = 5.
                int newX = (int)((gesture.Position.X - pumpkinImageElement.ContentLayout.Offset.X) / (4 * PixGame.PixelScale));
                int newY = (int)((gesture.Position.Y - pumpkinImageElement.ContentLayout.Offset.Y) / (4 * PixGame.PixelScale));
                // Taps are accepted for columns 1..Width-1 and rows 1..Height-1. The cursor then
                // jumps to the tapped pixel so keyboard and controller input continue from there.
                if (newX > 0 && newX < pumpkinImage.Width &&
                    newY > 0 && newY < pumpkinImage.Height)
                {
                    TogglePixel(newX, newY);
                    cursorXOffset = newX;
                    cursorYOffset = newY;
                    PixGame.Instance.PlaySound("PumpkinCut");
                }
            }
            return base.HandleGesture(gesture);
        }

        /// <summary>
        /// An uncarved pixel has alpha exactly 1 and becomes yellow. A pixel whose green channel
        /// matches yellow goes back to (1,1,1,1), which makes it uncarved again. Any other pixel is
        /// left alone and the count is unchanged.
        /// </summary>
        private void TogglePixel(int xOffset, int yOffset)
        {
            PixColor pixel = PixImageGen.GetTexturePixel(imageData, pumpkinImage.ActualWidth, xOffset, yOffset);
            if (pixel.A == 1)
            {
                PixImageGen.SetTexturePixel(imageData, pumpkinImage.ActualWidth, xOffset, yOffset, yellowColor);
                NumCarvedPixels++;
            }
            else
            {
                if (pixel.G == yellowColor.G)
                {
                    PixImageGen.SetTexturePixel(imageData, pumpkinImage.ActualWidth, xOffset, yOffset, new PixColor(1, 1, 1, 1));
                    NumCarvedPixels--;
                }
            }
            // The whole buffer is uploaded after each toggle so the change shows on the next draw.
            pumpkinImage.SetData(imageData);
        }

        protected override void DrawContents()
        {
            // The cursor's layout starts from the image's content layout. It is shifted back by
            // half the cursor image so the cursor is centred, then forward by the cursor offset in
            // screen units. Example: cursor (3,2) with PixelScale 2 adds (24,16).
            UILayout layout = pumpkinImageElement.ContentLayout;
            layout.Offset -= new Vector2(pumpkinCursor.Image.Width / 2, pumpkinCursor.Image.Height / 2);
            layout.Offset += new Vector2(cursorXOffset * PixGame.PixelScale * 4, cursorYOffset * PixGame.PixelScale * 4);
            pumpkinCursor.SetLayout(layout, this);

            base.DrawContents();
        }
    }

    /// <summary>
    /// Voice-recorder panel with Record and Play buttons. While recording it waits for TextWasSaid
    /// to capture a line, and Play has the player repeat that line.
    /// </summary>
    public class RecordUI : NinePatch
    {
        private ArrowTouchButton recordButton;
        private bool recording;
        /// <summary>
        /// Countdown to the next blink of the record button while recording. It is reset to one
        /// second each time recording starts.
        /// </summary>
        private float blinkSeconds;
        private bool blink;

        private string recordedText;
        private Speaker recordedSpeaker;

        public RecordUI() : base(PixGame.Instance.GetImage("VoiceRecorderOutline"))
        {
            // The names Record and Play, used by the buttons, the prompt images and the WasPressed
            // checks below, are registered as aliases alongside the MenuBack and VisitWebsite
            // mappings.
            PixGame.InputManager.AddMappingAlias("Record", "MenuBack");
            PixGame.InputManager.AddMappingAlias("Play", "VisitWebsite");

            HorizontalStack horizontalStack = new HorizontalStack();
            horizontalStack.HorizontalPadding = PixGame.PixelScale * 3;
            horizontalStack.VerticalPadding = PixGame.PixelScale * 3;
            Child = horizontalStack;

            VerticalStack recordButtons = new VerticalStack();
            horizontalStack.Children.Add(recordButtons);

            recordButtons.Children.Add(recordButton = new ArrowTouchButton("Record")
            {
                Child = new ImageElement()
                {
                    Image = PixGame.Instance.GetImage("Record"),
                    Scale = ScalableUI.Scale,
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalAlignment = EVerticalAlignment.Center,
                    HorizontalPadding = horizontalPadding
                }
            });
            // With a controller as primary input, each button gets a one-pixel spacer and the
            // button prompt image below it. The same pattern is repeated for Play.
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                recordButtons.Children.Add(new UIElement()
                {
                    Height = PixGame.PixelScale
                });
                recordButtons.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage("Record"))
                {
                    HorizontalAlignment = EHorizontalAlignment.Center
                });
            }

            // Fixed horizontal gap between the record and play columns.
            horizontalStack.Children.Add(new UIElement()
            {
                Width = ScalableUI.Scale * 5
            });

            VerticalStack playButtons = new VerticalStack();
            horizontalStack.Children.Add(playButtons);

            playButtons.Children.Add(new ArrowTouchButton("Play")
            {
                Child = new ImageElement()
                {
                    Image = PixGame.Instance.GetImage("Play"),
                    Scale = ScalableUI.Scale,
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalAlignment = EVerticalAlignment.Center,
                    HorizontalPadding = horizontalPadding
                }
            });
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                playButtons.Children.Add(new UIElement()
                {
                    Height = PixGame.PixelScale
                });
                playButtons.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage("Play"))
                {
                    HorizontalAlignment = EHorizontalAlignment.Center
                });
            }
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);

            // Record toggles recording. The return skips the Play check for this input pass, so
            // one press never does both.
            if (inputManager.WasPressed("Record"))
            {
                if(recording)
                {
                    StopRecording();
                }
                else
                {
                    recording = true;
                    // The first blink comes after one second. With blink false, the first flip
                    // makes the button transparent.
                    blinkSeconds = 1;
                    blink = false;
                }
                PixGame.Instance.PlaySound("ButtonClick");
                return;
            }

            // Playback needs a player who can move, so it cannot interrupt a frozen scripted
            // sequence.
            if(inputManager.WasPressed("Play") && InGame.Instance.Player.CanMove)
            {
                if (string.IsNullOrEmpty(recordedText))
                    InGame.Instance.Player.SayText("I don't have anything recorded!");
                else
                    InGame.Instance.Player.SayText("- " + recordedText + " -", 3, () =>
                    {
                        if(InGame.Instance.Player.Room is DerelictFrontYard && PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles"))
                        {
                            // A Snowball line starting with "Me" works. One starting with "P" gets
                            // a hint. Anything else there gets a failure remark.
                            if (recordedSpeaker is Snowball && recordedText.StartsWith("Me"))
                            {
                                InGame.Instance.Player.Freeze();
                                InGame.Instance.Player.SayText("That got his attention!");

                                var pickles = ((DerelictFrontYard)InGame.Instance.GetRoom("DerelictFrontYard")).Pickles;

                                // The player is frozen while Pickles walks over with bounds
                                // ignored, then unfrozen as he starts following. IsFollowingPlayer
                                // is set at once, before the walk ends, so replaying the line does
                                // not send him again.
                                if (!pickles.IsFollowingPlayer)
                                {
                                    pickles.IgnoreBounds = true;
                                    pickles.GoToX(InGame.Instance.Player.MidX, () =>
                                    {
                                        InGame.Instance.Player.Unfreeze();
                                        ((FollowAndTalkBehavior)pickles.GetBehavior("FollowAndTalk")).StartFollow(InGame.Instance.Player, true);
                                        pickles.IgnoreBounds = false;
                                    });
                                    pickles.IsFollowingPlayer = true;
                                }
                            }
                            else if (recordedSpeaker is Snowball && recordedText.StartsWith("P"))
                                InGame.Instance.Player.SayText("I'm on the right track,\nbut not quite...");
                            else
                                InGame.Instance.Player.SayText("Hmmm... That didn't get\nMr. Pickles' attention...");
                        }
                    });
                PixGame.Instance.PlaySound("ButtonClick");
            }
        }

        /// <summary>
        /// Captures a line only while recording, only when it is non-empty, not said by the player,
        /// and said in the player's current room. Recording then stops, so later lines do not
        /// overwrite the captured one.
        /// </summary>
        public void TextWasSaid(Speaker speaker, string text)
        {
            if(!string.IsNullOrEmpty(text) && recording && !(speaker is AdventurePlayer) && speaker.Room == InGame.Instance.Player.Room)
            {
                PixGame.Instance.PlaySound("ButtonClick");
                StopRecording();
                recordedText = text;
                recordedSpeaker = speaker;
                if(InGame.Instance.Player.CanMove)
                    InGame.Instance.Player.SayText("Got it recorded!");
            }
        }

        /// <summary>
        /// Showing or hiding the panel ends any recording in progress.
        /// </summary>
        public override void VisibilityChanged()
        {
            base.VisibilityChanged();

            StopRecording();
        }

        /// <summary>
        /// Forces the button back to white, because the blink may have left it transparent.
        /// </summary>
        private void StopRecording()
        {
            recording = false;
            ((ImageElement)recordButton.Child).Color = PixColor.White;
        }

        protected override void DrawContents()
        {
            if(recording)
            {
                // Adding one second instead of resetting keeps the blink steady when a frame
                // overshoots. Example: 0.02 left minus 0.05 elapsed gives -0.03, which becomes
                // 0.97.
                blinkSeconds -= PixGame.Instance.SecondsElapsed;
                if (blinkSeconds < 0)
                {
                    ((ImageElement)recordButton.Child).Color =  blink ? PixColor.White : PixColor.Transparent;
                    blinkSeconds += 1;
                    blink = !blink;
                }
            }
            base.DrawContents();
        }
    }

    /// <summary>
    /// Base for the game's rooms. It adds grouped lights, reroutes wardrobe items saved as being in
    /// the wardrobe, and sets the time of day from the candy count on start.
    /// </summary>
    public class CandyRoom : Room
    {
        private float lightCheckSeconds;

        public CandyRoom(string zone, float startX, float startY, string backdropName) : base(zone, startX, startY, backdropName)
        {
        }

        /// <summary>
        /// This overload takes room-grid coordinates and multiplies them by RoomWidth and
        /// RoomHeight. Integer literals such as (0, 0) or (-1, 0) select it over the float
        /// overload, which takes raw positions.
        /// </summary>
        public CandyRoom(string zone, int startX, int startY, string backdropName) : base(zone, startX * RoomWidth, startY * RoomHeight, backdropName)
        {
        }

        public void AddLight(string lightGroup, RectangularLight light)
        {
            // The light is registered with InGame under its group name and also added as an object
            // of this room.
            InGame.Instance.AddLight(lightGroup, light);
            AddObject(light);
        }

        public void TurnOffLights()
        {
        }

        public override void AddObject(RoomObject roomObject, bool addToScene)
        {
            // A wardrobe item whose "InWardrobe" + Name flag is set goes to the wardrobe UI
            // instead of the room, but only when AddItem returns true. Otherwise it is added to
            // the room as usual.
            if(roomObject is WardrobeItem)
            {
                WardrobeItem item = (WardrobeItem)roomObject;
                bool inWardrobe = false;
                PixSaveState.TryGetBool("InWardrobe" + item.Name, ref inWardrobe);
                if (inWardrobe && Wardrobe.WardrobeUI.AddItem(item))
                    return;
            }
            base.AddObject(roomObject, addToScene);
        }

        public override void AddItemToContainer(InventoryItem item, ItemContainer container)
        {
            // Same reroute for items placed in containers, keyed on the item's name.
            bool inWardrobe = false;
            PixSaveState.TryGetBool("InWardrobe" + item.Name, ref inWardrobe);
            if (inWardrobe && Wardrobe.WardrobeUI.AddItem(item as WardrobeItem))
                return;

            base.AddItemToContainer(item, container);
        }

        public override void Start()
        {
            // Maps the candy bowl's fill to the hours 17 to 21. The float cast avoids integer
            // division. Example: 5 of 10 candies gives 17 + 0.5 * 4 = 19.
            AdventureGameState.Instance.TimeOfDay = 17 + (float)InGame.Instance.Player.NumCandyInBowl / CandyBowl.NumCandyNeeded * 4;
            // The light check is delayed by 1.5 seconds after each start.
            lightCheckSeconds = 1.5f;
            base.Start();
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // CheckLights runs once, on the frame the countdown reaches zero. After that the
            // countdown stays at or below zero until Start sets it again.
            if (lightCheckSeconds > 0)
            {
                lightCheckSeconds -= secondsElapsed;
                if (lightCheckSeconds <= 0)
                    InGame.Instance.CheckLights();
            }
        }
    }

    public class InsideRoom : CandyRoom
    {
        public InsideRoom(string zone, float startX, float startY, string backdropName) : base(zone, startX, startY, backdropName) { }
        public InsideRoom(string zone, int startX, int startY, string backdropName) : base(zone, startX, startY, backdropName) { }
    }

    public class OutsideRoom : CandyRoom
    {
        /// <summary>
        /// Outdoor brightness follows the time-of-day colour, so it tracks the hour set in Start.
        /// </summary>
        public override float LightLevel => InGame.Instance.TimeOfDayColor.LightLevel;

        public OutsideRoom(string zone, float startX, float startY, string backdropName) : base(zone, startX, startY, backdropName)
        {
        }

        public OutsideRoom(string zone, int startX, int startY, string backdropName) : base(zone, startX, startY, backdropName)
        {
        }
    }

    public class FrontStreetRight : OutsideRoom
    {
        /// <summary>
        /// The room sits at grid (0, 0); FrontStreetLeft sits one room-width to its left.
        /// </summary>
        public FrontStreetRight() : base("FrontStreet", 0, 0, "FrontStreetRight")
        {
            AddLeftExit();

            // Lights
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 15, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 25, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 35, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 45, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 15, StartY + PixGame.PixelScale * 34, PixGame.PixelScale * 7, PixGame.PixelScale * 4));
            AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 42, StartY + PixGame.PixelScale * 34, PixGame.PixelScale * 7, PixGame.PixelScale * 4));
            AddLight("Home", new RectangularLight(StartX + PixGame.PixelScale * 83, StartY + PixGame.PixelScale * 17, PixGame.PixelScale * 4, PixGame.PixelScale * 6));
            AddLight("Home", new RectangularLight(StartX + PixGame.PixelScale * 110, StartY + PixGame.PixelScale * 35, PixGame.PixelScale * 3, PixGame.PixelScale * 4));

            // Working fences
            TiledObject leftFence = new TiledObject("StreetFence", 3);
            // The small depth offset separates this fence's draw order from the other fence
            // segments.
            leftFence.Depth += .001f;
            // Starting one art pixel left of the room edge.
            AddObject(leftFence, -PixGame.PixelScale, FloorBack);
            TiledObject rightFence = new TiledObject("StreetFence", 3);
            AddObject(rightFence, PixGame.PixelScale * 36, FloorBack);
            // Both outer fences share one tint; the middle and Peabody fences keep their own
            // colours.
            leftFence.Color = rightFence.Color = new PixColor(107, 155, 214);
            TiledObject midWorkingFence = new TiledObject("StreetFence", 4);
            midWorkingFence.Depth += .001f;
            AddObject(midWorkingFence, PixGame.PixelScale * 63, FloorBack);

            // Peabody's fence
            TiledObject peabodyFence = new TiledObject("StreetFence", 2);
            AddObject(peabodyFence, PixGame.PixelScale * 105, FloorBack);

            PumpkinDecoration smallPumpkin1 = new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall1");
            AddObject(smallPumpkin1, PixGame.PixelScale * 70, FloorBack);

            PumpkinDecoration xTallPumpkin = new PumpkinDecoration("PumpkinXTall", "PumpkinCarvingKKF2");
            xTallPumpkin.LookAtString = "My brother is really\ninto that game.";
            AddObject(xTallPumpkin, PixGame.PixelScale * 78, FloorBack);
        }

        public override void Start()
        {
            base.Start();
            // When the player starts here and the brother is in another zone, he is moved in ten
            // art pixels to the player's right, with his feet on FloorMid, and set to follow.
            if (InGame.Instance.Player.Room == this && Brother.Instance.Room.Zone != Zone)
            {
                Brother.Instance.Room = this;
                Brother.Instance.X = InGame.Instance.Player.X + PixGame.PixelScale * 10;
                Brother.Instance.Y = FloorMid - Brother.Instance.Height;
                var followBehavior = (FollowAndTalkBehavior)Brother.Instance.GetBehavior("FollowAndTalk");
                followBehavior.StartFollow(InGame.Instance.Player, true);
            }
        }
    }

    public class FrontStreetLeft : OutsideRoom
    {
        /// <summary>
        /// Grid x of -1 places this room one room-width left of FrontStreetRight.
        /// </summary>
        public FrontStreetLeft() : base("FrontStreet", -1, 0, "FrontStreetLeft")
        {
            AddRightExit();
            AddLeftExit();

            // Lights
            AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 18, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));
            AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 25, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));
            AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 32, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));
            AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 94, StartY + PixGame.PixelScale * 32, PixGame.PixelScale * 8, PixGame.PixelScale * 6));
            AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 108, StartY + PixGame.PixelScale * 13, PixGame.PixelScale * 3, PixGame.PixelScale * 6));

            // Peabody's fence
            TiledObject leftFence = new TiledObject("StreetFence", 5);
            leftFence.Depth += .001f;
            AddObject(leftFence, -PixGame.PixelScale, FloorBack);

            // Working fences
            TiledObject rightFence = new TiledObject("StreetFence", 1);
            AddObject(rightFence, PixGame.PixelScale * 46, FloorBack);
            leftFence.Color = rightFence.Color = new PixColor(92, 50, 29);
            TiledObject midWorkingFence = new TiledObject("StreetFence", 6);
            midWorkingFence.Depth += .001f;
            AddObject(midWorkingFence, PixGame.PixelScale * 63, FloorBack);

            // Neighbor2's fence
            TiledObject neighbor2Fence = new TiledObject("StreetFence", 0);
            AddObject(neighbor2Fence, PixGame.PixelScale * 115, FloorBack);

            // Neighbor 2
            InteractableEntity hayBale = new InteractableEntity("HayBale");
            hayBale.Name = "Hay Bale";
            hayBale.LookAtString = "Nice decorations here.";
            // The bale and the pumpkin above it get fixed depths of 0.58 and 0.59 so their draw
            // order is set. The pumpkin sits five art pixels above FloorBack.
            hayBale.Depth = .58f;
            AddObject(hayBale, PixGame.PixelScale * 11, FloorBack);
            PumpkinDecoration wideTallPumpkin = new PumpkinDecoration("PumpkinMediumTall", "PumpkinCarvingMediumTall2");
            wideTallPumpkin.Depth = .59f;
            AddObject(wideTallPumpkin, PixGame.PixelScale * 13, FloorBack - PixGame.PixelScale * 5);
            PumpkinDecoration bigWidePumpkin = new PumpkinDecoration("PumpkinMediumWide", "PumpkinCarvingMediumWide2");
            AddObject(bigWidePumpkin, PixGame.PixelScale * 72, FloorBack);
            PumpkinDecoration escherPumpkin = new PumpkinDecoration("PumpkinMedium", "PumpkinCarvingMedium1");
            AddObject(escherPumpkin, PixGame.PixelScale * 20, FloorBack);

            PumpkinDecoration roundPumpkin = new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall3");
            AddObject(roundPumpkin, PixGame.PixelScale * 119, FloorBack);
        }

        public override void Start()
        {
            base.Start();
            // The chase plays when the ready flag is set and the DogCatChase flag is not. That
            // flag is saved only at the end of the scene.
            if (PixSaveState.HasKey("ReadyForDogCatChase") && !PixSaveState.HasKey("DogCatChase"))
            {
                PlayDogCatChase();
            }

            // Crows are added to the neighbour's yard once, after it has been visited, and the
            // HaveCrows flag is saved so this does not repeat.
            if(!PixSaveState.HasKey("HaveCrows"))
            {
                if(((Neighbor2FrontYard)InGame.Instance.GetRoom("FrontYardNeighbor2")).NumVisits > 0)
                {
                    ((Neighbor2FrontYard)InGame.Instance.GetRoom("FrontYardNeighbor2")).AddCrows();
                    PixSaveState.SetBool("HaveCrows", true);
                    PixSaveState.Save();
                }
            }
        }

        /// <summary>
        /// Scripted chase with the player frozen throughout. The cat enters at the right-hand
        /// room's second door, walks 80 art pixels left, says "Meeow!", and heads for the left-hand
        /// room's first door, where it is removed. Meanwhile Pickles enters at the same spot, walks
        /// 40, barks, walks 10 more, and runs off the same way.
        /// </summary>
        private void PlayDogCatChase()
        {
            InGame.Instance.Player.Freeze();

            StrayCat cat = new StrayCat();
            cat.MidX = GetRoomToRight().Doors[1].MidX;
            cat.Y = FloorMid - cat.Height;
            cat.Room = this;
            scene.AddObject(cat);

            MrPickles pickles = new MrPickles();
            cat.GoToX(cat.X - PixGame.PixelScale * 80, () =>
            {
                cat.GoToX(GetRoomToLeft().Doors[0].MidX, () =>
                {
                    scene.RemoveObject(cat);
                });
                cat.SayText("Meeow!");
                pickles.MidX = GetRoomToRight().Doors[1].MidX;
                pickles.Y = FloorMid - pickles.Height;
                pickles.Room = this;
                scene.AddObject(pickles);
                pickles.PushBehavior(pickles.GetBehavior("Idle"));
                pickles.GoToX(pickles.X - PixGame.PixelScale * 40, () =>
                {
                    pickles.PlaySound("DogBark");
                    pickles.GoToX(pickles.X - PixGame.PixelScale * 10, () =>
                    {
                        InGame.Instance.Player.SayText("It's Mr. Pickles chasing\nafter that cat!");
                        pickles.GoToX(GetRoomToLeft().Doors[0].MidX, () =>
                        {
                            // Only once Pickles is removed is the player unfrozen and the flag
                            // saved. The follow-up state is then set up in the derelict and
                            // Peabody front yards.
                            scene.RemoveObject(pickles);
                            InGame.Instance.Player.Unfreeze();
                            InGame.Instance.Player.SayText("And away they go!");
                            PixSaveState.SetBool("DogCatChase", true);
                            PixSaveState.Save();
                            ((DerelictFrontYard)InGame.Instance.GetRoom("DerelictFrontYard")).AddDogAndCat();
                            ((PeabodyFrontYard)InGame.Instance.GetRoom("PeabodyFrontYard")).AddPeabodySearching();
                            ((PeabodyFrontYard)InGame.Instance.GetRoom("PeabodyFrontYard")).AddCape();
                        });
                    });
                });
            });
        }
    }
}
