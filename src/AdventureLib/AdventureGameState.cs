using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The game state of an adventure: the rooms and zones of its world, the scene they live in,
    /// the player, the camera, fades, popups and the action context shown over the scene.
    /// </summary>
    public class AdventureGameState : PixGameState
    {
        /// <summary>
        /// The light through the evening, by hour; TimeOfDay falls between two of them.
        /// </summary>
        private static readonly TimeOfDayColor[] timesOfDay =
        {
            new TimeOfDayColor(17, new PixColor(96, 150, 220), new PixColor(240, 210, 160), 1f),
            new TimeOfDayColor(19, new PixColor(60, 60, 130), new PixColor(230, 120, 70), 0.75f),
            new TimeOfDayColor(21, new PixColor(15, 15, 45), new PixColor(45, 35, 80), 0.45f)
        };

        private Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        private Dictionary<string, Zone> zones = new Dictionary<string, Zone>();
        private List<UIElement> popups = new List<UIElement>();
        private float timeOfDay;
        private float fadeAmount;
        private float fadeSpeed;
        private ArrowTouchButton interactHint, itemHint;
        private TextBlock interactHintText, itemHintText;
        private StringBuilder shownInteract = new StringBuilder(), shownItem = new StringBuilder();

        /// <summary>
        /// The state's UI: added over the scene while the state runs, hidden while a popup is up.
        /// </summary>
        protected Dock baseDock;

        /// <summary>
        /// The state's HUD within baseDock: the action context and the buttons.
        /// </summary>
        protected Dock mainDock;

        /// <summary>
        /// The button that opens the pause menu.
        /// </summary>
        protected DialogButton menuButton;

        /// <summary>
        /// The on-screen Interact and Item buttons of a touch-only device; null elsewhere.
        /// </summary>
        protected Dock inputButtonDock;

        /// <summary>
        /// Gets the adventure state last created.
        /// </summary>
        public static AdventureGameState Instance { get; private set; }

        /// <summary>
        /// Gets the scene the rooms' objects live in.
        /// </summary>
        public PixPixelScene Scene { get; private set; }

        /// <summary>
        /// Gets the particle system of the scene.
        /// </summary>
        public PixelParticleSystem PixelParticleSystem { get; private set; }

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
        public AdventurePlayer Player { get; set; }

        /// <summary>
        /// Gets the room the camera shows, which follows the room of CameraFocusEntity.
        /// </summary>
        public Room CurrentRoom { get; private set; }

        /// <summary>
        /// Gets or sets the entity the camera follows; null leaves the camera where it is.
        /// </summary>
        public PixEntity CameraFocusEntity { get; set; }

        /// <summary>
        /// Gets or sets whether the camera centres on CameraFocusEntity rather than showing its
        /// room.
        /// </summary>
        public bool CenterCameraOnEntity { get; set; }

        /// <summary>
        /// Gets or sets whether the camera follows the room in Y as well as in X.
        /// </summary>
        public bool FreeCameraY { get; set; }

        /// <summary>
        /// Gets or sets whether the camera keeps the ground level of the zone at the bottom of the
        /// screen.
        /// </summary>
        public bool FixCameraToGround { get; set; }

        /// <summary>
        /// Gets or sets whether the next camera update jumps to its target instead of easing.
        /// </summary>
        public bool MoveCameraInstantly { get; set; }

        /// <summary>
        /// Gets or sets whether the scene is drawn; menus that cover the screen turn it off.
        /// </summary>
        public bool DrawScene { get; set; }

        /// <summary>
        /// Gets or sets the hour of the day, which sets TimeOfDayColor.
        /// </summary>
        public float TimeOfDay
        {
            get { return timeOfDay; }
            set
            {
                timeOfDay = value;
                int i = 0;
                while (i < timesOfDay.Length - 2 && value > timesOfDay[i + 1].Hour)
                {
                    i++;
                }
                float lerp = (value - timesOfDay[i].Hour) / (timesOfDay[i + 1].Hour - timesOfDay[i].Hour);
                TimeOfDayColor = timesOfDay[i].LerpTo(timesOfDay[i + 1], PixUtil.Saturate(lerp));
            }
        }

        /// <summary>
        /// Gets the light at TimeOfDay.
        /// </summary>
        public TimeOfDayColor TimeOfDayColor { get; private set; }

        public AdventureGameState()
        {
            Instance = this;
            Scene = new PixPixelScene();
            PixelParticleSystem = new PixelParticleSystem(PixGame.PixelScale, 256);
            FreeCameraY = true;
            DrawScene = true;
            TimeOfDay = timesOfDay[0].Hour;

            baseDock = new Dock();
            mainDock = new Dock();
            baseDock.Children.Add(mainDock);
            float scale = PixUI.DefaultScale;
            interactHintText = new TextBlock();
            itemHintText = new TextBlock();
            interactHint = CreateActionHint("Interact", "E: ", interactHintText);
            itemHint = CreateActionHint("Item", "Q: ", itemHintText);
            HorizontalStack actionContext = new HorizontalStack()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = scale * 2
            };
            actionContext.Children.Add(interactHint);
            actionContext.Children.Add(itemHint);
            mainDock.Children.Add(actionContext);
            menuButton = new DialogButton("Pause", "Menu")
            {
                HorizontalAlignment = EHorizontalAlignment.Left,
                HorizontalPadding = scale * 2,
                VerticalPadding = scale * 2
            };
            mainDock.Children.Add(menuButton);
            if (PixGame.IsTouchOnly)
            {
                inputButtonDock = new HorizontalStack()
                {
                    HorizontalAlignment = EHorizontalAlignment.Right,
                    VerticalAlignment = EVerticalAlignment.Bottom,
                    VerticalPadding = scale * 2
                };
                inputButtonDock.Children.Add(new DialogButton("Item", "Item") { HorizontalPadding = scale * 2 });
                inputButtonDock.Children.Add(new DialogButton("Interact", "Interact") { HorizontalPadding = scale * 2 });
                mainDock.Children.Add(inputButtonDock);
            }
            SetActionContext(null, null, true);
        }

        /// <summary>
        /// A hint of what an input does now: a button that presses the input, labelled with the
        /// gamepad button's image, or with the key on a keyboard.
        /// </summary>
        private ArrowTouchButton CreateActionHint(string inputName, string keyLabel, TextBlock text)
        {
            HorizontalStack content = new HorizontalStack() { HorizontalPadding = PixUI.DefaultScale * 2, VerticalPadding = PixUI.DefaultScale };
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                content.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage(inputName)) { VerticalAlignment = EVerticalAlignment.Center });
            }
            else
            {
                content.Children.Add(new TextBlock(keyLabel) { VerticalAlignment = EVerticalAlignment.Center });
            }
            text.VerticalAlignment = EVerticalAlignment.Center;
            content.Children.Add(text);
            return new ArrowTouchButton(inputName)
            {
                Child = content,
                BackgroundColor = new PixColor(0, 0, 0, 0.5f),
                HorizontalPadding = PixUI.DefaultScale * 2
            };
        }

        /// <summary>
        /// Puts the scene and the UI in place and empties the world, so a subclass builds it anew.
        /// </summary>
        public override void Start()
        {
            PixGame.Instance.Scene = Scene;
            Scene.RemoveAllObjectsExcept(null);
            Scene.AddObject(PixelParticleSystem);
            Scene.CameraDX = 0;
            rooms.Clear();
            zones.Clear();
            CameraFocusEntity = null;
            DrawScene = true;
            fadeAmount = fadeSpeed = 0;
            PixUI ui = PixGame.Instance.UserInterface;
            ui.Root.Children.Add(baseDock);
            baseDock.Visible = popups.Count == 0;
            ui.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// Stops the running rooms and takes the state's UI away.
        /// </summary>
        public override void Stop()
        {
            if (CurrentRoom != null)
            {
                StartZone(CurrentRoom.Zone, false);
                CurrentRoom = null;
            }
            PixGame.Instance.UserInterface.Root.Children.Remove(baseDock);
        }

        /// <summary>
        /// Updates the scene, keeps CurrentRoom on the focus entity's room, moves the camera and
        /// the fade, and opens the pause menu on the Pause input.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            Scene.Update(secondsElapsed);
            RoomObject focus = CameraFocusEntity as RoomObject;
            if (focus != null && focus.Room != null && focus.Room != CurrentRoom)
            {
                SetRoom(focus.Room);
            }
            UpdateCamera();
            fadeAmount = PixUtil.Saturate(fadeAmount + fadeSpeed * secondsElapsed);
            if (PixGame.InputManager.WasPressed("Pause"))
            {
                AdventureGame.Instance.ShowPauseMenu();
            }
        }

        /// <summary>
        /// Draws the scene, then the fade over all of it.
        /// </summary>
        public override void Draw()
        {
            if (DrawScene)
            {
                Scene.Draw();
            }
            if (fadeAmount > 0)
            {
                Rectangle screen = new Rectangle((int)Scene.CameraX, (int)Scene.CameraY, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight);
                Scene.GraphicsContext.Begin();
                Scene.DrawRectangle(ref screen, 0, new PixColor(0, 0, 0, fadeAmount));
                Scene.GraphicsContext.End();
            }
        }

        /// <summary>
        /// Fades the scene in from black over the given time.
        /// </summary>
        public void FadeIn(float seconds)
        {
            fadeAmount = 1;
            fadeSpeed = -1 / seconds;
        }

        /// <summary>
        /// Fades the scene out to black over the given time.
        /// </summary>
        public void FadeOut(float seconds)
        {
            fadeSpeed = 1 / seconds;
        }

        /// <summary>
        /// Hears every line a speaker says.
        /// </summary>
        public virtual void TextWasSaid(Speaker speaker, string text)
        {
        }

        /// <summary>
        /// Adds a room under a name and places it in its zone.
        /// </summary>
        public void AddRoom(string name, Room room)
        {
            rooms[name] = room;
            GetZone(room.Zone).Rooms.Add(room);
        }

        /// <summary>
        /// Gets a room by name.
        /// </summary>
        public Room GetRoom(string name)
        {
            return rooms[name];
        }

        /// <summary>
        /// Adds a zone, replacing any of the same name.
        /// </summary>
        public void AddZone(Zone zone)
        {
            zones[zone.Name] = zone;
        }

        /// <summary>
        /// Gets a zone by name, adding it the first time a room names it.
        /// </summary>
        private Zone GetZone(string name)
        {
            if (!zones.ContainsKey(name))
            {
                AddZone(new Zone() { Name = name });
            }
            return zones[name];
        }

        /// <summary>
        /// Sets the Y of a zone's ground line.
        /// </summary>
        public void SetZoneGroundLevel(string zoneName, float groundLevel)
        {
            GetZone(zoneName).GroundLevel = groundLevel;
        }

        /// <summary>
        /// Gets the room of a zone that holds the point x,y, or null; where rooms overlap, the one
        /// whose bottom is nearest below the point.
        /// </summary>
        public Room GetContainingRoom(string zoneName, float x, float y)
        {
            Room found = null;
            foreach (Room room in GetZone(zoneName).Rooms)
            {
                if (x >= room.StartX && x < room.EndX && y >= room.StartY && y < room.EndY
                    && (found == null || room.EndY < found.EndY))
                {
                    found = room;
                }
            }
            return found;
        }

        /// <summary>
        /// Gets the room of the object's zone that holds the middle of its feet, or null.
        /// </summary>
        public Room GetContainingRoom(RoomObject roomObject)
        {
            return GetContainingRoom(roomObject.Room.Zone, roomObject.MidX, roomObject.Y + roomObject.Height - 1);
        }

        /// <summary>
        /// Joins two rooms by a pair of doors, each placed xOffset from its room's left edge with
        /// its bottom yOffset below the back floor line, and each sounding its own sound. Who
        /// comes out of a door stands as far below its bottom as the mid floor line lies below the
        /// back one.
        /// </summary>
        public void AddDoor(Room room1, Door door1, float xOffset1, float yOffset1, Room room2, Door door2, float xOffset2, float yOffset2, string doorSound1, string doorSound2)
        {
            door1.OtherDoor = door2;
            door2.OtherDoor = door1;
            door1.DoorSound = doorSound1;
            door2.DoorSound = doorSound2;
            door1.DoorEntityYOffset = room1.FloorMid - room1.FloorBack;
            door2.DoorEntityYOffset = room2.FloorMid - room2.FloorBack;
            room1.AddObject(door1, xOffset1, room1.FloorBack + yOffset1);
            room2.AddObject(door2, xOffset2, room2.FloorBack + yOffset2);
        }

        /// <summary>
        /// Joins a room to the room on the other side of its wall, whose X runs the other way: the
        /// second door stands where the first one is seen from behind.
        /// </summary>
        public void AddDoorToFlipside(Room room1, Door door1, float xOffset, float yOffset, Room room2, Door door2, string doorSound)
        {
            AddDoor(room1, door1, xOffset, yOffset, room2, door2, Room.RoomWidth - xOffset - door2.Width, yOffset, doorSound, doorSound);
        }

        /// <summary>
        /// Puts one door between two side-by-side rooms: it stands xOffset into the right room from
        /// its left edge, with its bottom yOffset below the back floor line, belongs to the right
        /// room, is among the doors of both and leads to itself. Who comes out of it stands on the
        /// mid floor line, as at AddDoor's doors.
        /// </summary>
        public void AddSideDoor(Door door, Room leftRoom, Room rightRoom, float xOffset = 0, float yOffset = 0)
        {
            door.OtherDoor = door;
            door.DoorEntityYOffset = rightRoom.FloorMid - rightRoom.FloorBack;
            rightRoom.AddObject(door, xOffset, rightRoom.FloorBack + yOffset);
            leftRoom.Doors.Add(door);
        }

        /// <summary>
        /// Makes a room the current one. Entering another zone stops the rooms of the zone left and
        /// starts those of the new one, as the camera may show any room of the zone.
        /// </summary>
        public void SetRoom(Room room)
        {
            Room previous = CurrentRoom;
            CurrentRoom = room;
            if (previous == null || previous.Zone != room.Zone)
            {
                if (previous != null)
                {
                    StartZone(previous.Zone, false);
                }
                StartZone(room.Zone, true);
            }
        }

        /// <summary>
        /// Starts, or stops, every room of a zone.
        /// </summary>
        private void StartZone(string zoneName, bool start)
        {
            foreach (Room room in GetZone(zoneName).Rooms)
            {
                if (start)
                {
                    room.Start();
                }
                else
                {
                    room.Stop();
                }
            }
        }

        /// <summary>
        /// The camera position that shows a room with the point x,y in view: the room centred when
        /// the screen is larger, else the point centred but kept within the room.
        /// </summary>
        private Vector2 GetCameraTarget(Room room, float x, float y)
        {
            float screenWidth = PixGame.Instance.ScreenWidth, screenHeight = PixGame.Instance.ScreenHeight;
            Vector2 target = new Vector2(Scene.CameraX, Scene.CameraY);
            target.X = room.EndX - room.StartX <= screenWidth ? (room.StartX + room.EndX - screenWidth) / 2
                : MathHelper.Clamp(x - screenWidth / 2, room.StartX, room.EndX - screenWidth);
            if (FixCameraToGround)
            {
                target.Y = GetZone(room.Zone).GroundLevel - screenHeight;
            }
            else if (FreeCameraY)
            {
                target.Y = room.EndY - room.StartY <= screenHeight ? (room.StartY + room.EndY - screenHeight) / 2
                    : MathHelper.Clamp(y - screenHeight / 2, room.StartY, room.EndY - screenHeight);
                target.Y += room.CameraYOffset;
            }
            return target;
        }

        /// <summary>
        /// Moves the camera toward CameraFocusEntity: eased, or at once after MoveCameraInstantly.
        /// </summary>
        public void UpdateCamera()
        {
            if (CameraFocusEntity == null || CurrentRoom == null)
            {
                return;
            }
            Vector2 target = GetCameraTarget(CurrentRoom, CameraFocusEntity.MidX, CameraFocusEntity.MidY);
            if (CenterCameraOnEntity)
            {
                target.X = CameraFocusEntity.MidX - PixGame.Instance.ScreenWidth / 2;
            }
            // Eases a fifth of the way a frame at 60 frames a second.
            float lerp = MoveCameraInstantly ? 1 : Math.Min(1, PixGame.Instance.SecondsElapsed * 12);
            MoveCameraInstantly = false;
            Scene.CameraX = PixUtil.Lerp(Scene.CameraX, target.X, lerp);
            Scene.CameraY = PixUtil.Lerp(Scene.CameraY, target.Y, lerp);
        }

        /// <summary>
        /// Puts the camera at once on the middle of the current room.
        /// </summary>
        public void CenterCameraOnRoom()
        {
            Vector2 target = GetCameraTarget(CurrentRoom, (CurrentRoom.StartX + CurrentRoom.EndX) / 2, (CurrentRoom.StartY + CurrentRoom.EndY) / 2);
            Scene.CameraX = target.X;
            Scene.CameraY = target.Y;
        }

        /// <summary>
        /// The sky colour at a world Y: the horizon colour at the zone's ground level, turning to
        /// the colour high above over a room height.
        /// </summary>
        public PixColor GetSkyColor(float y)
        {
            float height = (GetZone(CurrentRoom.Zone).GroundLevel - y) / Room.RoomHeight;
            return TimeOfDayColor.HorizonColor.LerpTo(TimeOfDayColor.SkyColor, PixUtil.Saturate(height));
        }

        /// <summary>
        /// Shows a line of text in a popup with the given inputs.
        /// </summary>
        public void ShowPopup(string text, params DialogInput[] inputs)
        {
            ShowPopup(new TextBlock(text)
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                HorizontalPadding = PixUI.DefaultScale * 4,
                VerticalPadding = PixUI.DefaultScale * 4
            }, inputs);
        }

        /// <summary>
        /// Shows an element as a popup over everything else. With inputs it is framed and the
        /// inputs' buttons go under it; without, it is shown as it is and closes itself. Only the
        /// newest popup is shown and takes input.
        /// </summary>
        public void ShowPopup(UIElement content, params DialogInput[] inputs)
        {
            UIElement popup = content;
            if (inputs.Length > 0)
            {
                DialogInputStack inputStack = new DialogInputStack(new HorizontalStack(), true, inputs)
                {
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalPadding = PixUI.DefaultScale * 2,
                    CloseAction = ClosePopup
                };
                VerticalStack frame = new VerticalStack()
                {
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalAlignment = EVerticalAlignment.Center,
                    BackgroundColor = new PixColor(0, 0, 0, 0.85f)
                };
                frame.Children.Add(content);
                frame.Children.Add(inputStack);
                popup = frame;
            }
            if (popups.Count > 0)
            {
                popups[popups.Count - 1].Visible = false;
            }
            popups.Add(popup);
            popup.Visible = true;
            PixUI ui = PixGame.Instance.UserInterface;
            ui.Root.Children.Add(popup);
            baseDock.Visible = false;
            ui.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// Shows a line of text with a Continue button that closes it.
        /// </summary>
        public void ShowContinuePopup(string text)
        {
            ShowPopup(text, new DialogInput() { Text = "Continue", ButtonName = "ContinueOrBack", CloseOnInput = true });
        }

        /// <summary>
        /// Pauses the game to tell a trial player, who was stopped by entity, that the full game
        /// goes on from here.
        /// </summary>
        public void ShowUpsell(PixEntity entity, string text)
        {
            PixGame.Instance.PauseGame();
            ShowPopup(text + "\n\nThis is as far as the trial goes.\nBuy the full game to keep playing!", new DialogInput()
            {
                Text = "Continue",
                ButtonName = "ContinueOrBack",
                CloseOnInput = true,
                Action = PixGame.Instance.ResumeGame
            });
        }

        /// <summary>
        /// Closes the newest popup, showing the one before it, or the state's UI after the last.
        /// </summary>
        public void ClosePopup()
        {
            PixUI ui = PixGame.Instance.UserInterface;
            ui.Root.Children.Remove(popups[popups.Count - 1]);
            popups.RemoveAt(popups.Count - 1);
            if (popups.Count > 0)
            {
                popups[popups.Count - 1].Visible = true;
            }
            baseDock.Visible = popups.Count == 0;
            ui.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// Closes every popup.
        /// </summary>
        public void CloseAllPopups()
        {
            while (popups.Count > 0)
            {
                ClosePopup();
            }
        }

        /// <summary>
        /// Shows what the Interact and Item inputs would do now; a null or empty text hides that
        /// hint. Nothing is laid out again unless the texts changed or force is set.
        /// </summary>
        public void SetActionContext(StringBuilder interact, StringBuilder item, bool force = false)
        {
            interact = interact ?? new StringBuilder();
            item = item ?? new StringBuilder();
            if (!force && interact.Equals(shownInteract) && item.Equals(shownItem))
            {
                return;
            }
            shownInteract.Clear().Append(interact);
            shownItem.Clear().Append(item);
            interactHintText.Text = interact.ToString();
            itemHintText.Text = item.ToString();
            interactHint.Visible = interact.Length > 0;
            itemHint.Visible = item.Length > 0;
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }
    }
}
