/*
 * Tests for moving and talking actors, behaviours, doors, scripted sequences, containers and the
 * separation of rooms that overlap on screen. Some tests build a bare game state with hand-made
 * rooms. Others run through InGameRoom, which starts a full game on a new save file, puts the
 * player in a named room and afterwards resets the shared input and sound. Place, Run, Press, Hold
 * and Render set up actors, advance time at a fixed step, feed keyboard states into the scene and
 * read back drawn pixels. Every test reads GameFixture.Game before it builds any state, and
 * Brother.Instance and PixGame.InputManager carry over from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AdventureLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class ActorTests
    {
        /// <summary>
        /// A game state that keeps every line said.
        /// </summary>
        private class ListeningState : AdventureGameState
        {
            /// <summary>
            /// Lines in the order TextWasSaid received them; the speaker is ignored.
            /// </summary>
            public List<string> Said = new List<string>();

            public override void TextWasSaid(Speaker speaker, string text)
            {
                Said.Add(text);
            }
        }

        /// <summary>
        /// A new game state on the shared game.
        /// </summary>
        private static ListeningState State()
        {
            // Read only for its side effect, so the shared game is in place before the state is
            // constructed.
            _ = GameFixture.Game;
            return new ListeningState();
        }

        /// <summary>
        /// Gives the actor a fixed 8 by 16 size and stands it with its bottom edge on the room's
        /// FloorMid. The high RunSpeed lets the walks below finish within the three simulated
        /// seconds the tests allow.
        /// </summary>
        private static T Place<T>(T actor, Room room, float x) where T : MovingActor
        {
            actor.Width = 8;
            actor.Height = 16;
            actor.Room = room;
            actor.X = x;
            actor.Y = room.FloorMid - actor.Height;
            actor.RunSpeed = 1600 * PixGame.PixelScale;
            return actor;
        }

        private static void Run(Pix2DLocatableObject obj, float seconds)
        {
            // Steps at 1/60 s until the total reaches seconds, so 3 seconds gives about 180
            // updates; the float sum can add or drop one step.
            for (float t = 0; t < seconds; t += 1 / 60f)
                obj.Update(1 / 60f);
        }

        /// <summary>
        /// Runs a test on a started game on a fresh save, past the intro, with the player free to
        /// move in a room; then leaves the shared UI, input and sound as the other tests expect.
        /// </summary>
        private static void InGameRoom(string roomName, Action<InGame, Room> test)
        {
            _ = GameFixture.Game;
            // A random directory name under the temp path, so each run saves to its own file and
            // never reads a save left by another test.
            PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Save.xml");
            InGame game = new InGame() { PlayedIntro = true };
            try
            {
                game.Start();
                // Unfrozen so that key presses in the test move the player.
                game.Player.Unfreeze();
                Room room = game.GetRoom(roomName);
                // Both the scene's room and the player's room are set, so the scene shows the room
                // the player stands in.
                game.SetRoom(room);
                game.Player.Room = room;
                test(game, room);
            }
            finally
            {
                // Popups are closed and the game stopped even when the test fails.
                game.CloseAllPopups();
                game.Stop();
                // Two updates with nothing pressed, so that any earlier input state carried from
                // one update to the next is also empty and the next test starts with no key down.
                PixGame.InputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
                PixGame.InputManager.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
                // Lets the XNA framework process its pending work, including sound, before the
                // next test.
                FrameworkDispatcher.Update();
            }
        }

        /// <summary>
        /// The game's brother, standing in a room x from its left edge.
        /// </summary>
        private static Brother BrotherIn(Room room, float x)
        {
            // The brother is a shared instance, so each test that uses him moves him into its own
            // room; x is measured from the room's StartX.
            Brother brother = Brother.Instance;
            brother.Room = room;
            brother.X = room.StartX + x;
            brother.Y = room.FloorMid - brother.Height;
            return brother;
        }

        /// <summary>
        /// Stands the player on the room's floor at the left edge of the scene's object of a type.
        /// </summary>
        private static T StandAt<T>(InGame game, Room room) where T : RoomObject
        {
            // Each match replaces the last, so with several objects of the type the last one in
            // Objects is used; with none, found stays null and reading found.X throws.
            T found = null;
            foreach (Pix2DLocatableObject obj in game.Scene.Objects)
                found = obj as T ?? found;
            game.Player.X = found.X;
            game.Player.Y = room.FloorMid - game.Player.Height;
            return found;
        }

        /// <summary>
        /// Holds the keys down for one frame of the scene, then lets them go.
        /// </summary>
        private static void Press(InGame game, params Keys[] keys)
        {
            // One frame at 1/30 s is enough for a single interact or item press.
            Hold(game, 1, keys);
        }

        /// <summary>
        /// Holds the keys down for a number of frames of the scene, then lets them go.
        /// </summary>
        private static void Hold(InGame game, int frames, params Keys[] keys)
        {
            PixInputManager input = PixGame.InputManager;
            // Keys go in before the scene updates so every frame sees them held; the empty state
            // after the loop releases them. With no keys, Hold simply lets the given number of
            // frames pass.
            input.Update(new KeyboardState(keys), new MouseState(), GamePadState.Default);
            for (int i = 0; i < frames; i++)
                game.Scene.Update(1 / 30f);
            input.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
        }

        /// <summary>
        /// The game's scene drawn on a target the size of an object, with the camera on the object.
        /// </summary>
        private static Color[] Render(InGame game, RoomObject shown)
        {
            GraphicsDevice device = GameFixture.Game.GraphicsDevice;
            // The camera is put on the object's top left, so the target covers exactly the
            // object's rectangle.
            game.Scene.CameraX = shown.X;
            game.Scene.CameraY = shown.Y;
            using (RenderTarget2D target = new RenderTarget2D(device, (int)shown.Width, (int)shown.Height))
            {
                device.SetRenderTarget(target);
                // Cleared to transparent, so a pixel nothing is drawn to stays all zero and two
                // renders can be compared directly.
                device.Clear(Color.Transparent);
                game.Scene.Draw();
                // The target is unset before its pixels are read back and drawing returns to the
                // back buffer.
                device.SetRenderTarget(null);
                Color[] pixels = new Color[target.Width * target.Height];
                target.GetData(pixels);
                return pixels;
            }
        }

        [Fact]
        public void WalkingStopsAtTheWalkLimitsAndPassesThroughAnExit()
        {
            AdventureGameState state = State();
            Room left = new Room("Street", 0, 0, "FrontStreetLeft");
            // The right room starts one RoomWidth along, so it adjoins the left room and
            // GetRoomToRight finds it.
            Room right = new Room("Street", Room.RoomWidth, 0, "FrontStreetRight");
            state.AddRoom("Left", left);
            state.AddRoom("Right", right);
            Assert.Same(right, left.GetRoomToRight());
            Assert.True(left.HasObjectRight(left.FloorMid));
            Assert.False(right.HasObjectRight(right.FloorMid));
            right.AddLeftExit();
            // A limit 10 pixels short of the room's end, to tell a stop at the limit from a stop
            // at the edge.
            left.EndMoveX = left.EndX - 10;
            MovingActor actor = Place(new MovingActor(), left, 20);
            int arrived = 0;

            // With no exit the walk ends at the limit, and its callback still runs.
            actor.GoToX(right.StartX + 40, () => arrived++);
            Run(actor, 3);
            // The actor's right edge, X plus Width, is what stops at the limit.
            Assert.Equal(left.EndMoveX, actor.X + actor.Width);
            Assert.Same(left, actor.Room);
            Assert.Equal(1, arrived);
            Assert.Equal(0, actor.DX);

            // A forced limit holds even where the room has an exit.
            left.AddRightExit();
            actor.ForceEndMoveX = left.StartX + 60;
            actor.GoToX(right.StartX + 40, () => arrived++);
            Run(actor, 3);
            Assert.Equal(left.StartX + 60, actor.X + actor.Width);

            // Once the forced limit is gone the walk goes through the new right exit, although
            // EndMoveX is still set, so an exit overrides EndMoveX but not ForceEndMoveX. arrived
            // reaches 3: every walk, cut short or not, called back once.
            actor.ClearForceStart();
            actor.GoToX(right.StartX + 40, () => arrived++);
            Run(actor, 3);
            Assert.Same(right, actor.Room);
            Assert.Equal(right.StartX + 40, actor.MidX);
            Assert.Equal(3, arrived);
        }

        [Fact]
        public void SayTextLastsItsDurationThenCallsBack()
        {
            ListeningState state = State();
            Speaker speaker = new Speaker();
            int called = 0;

            speaker.SayText("Hello", 2, () => called++);
            // The state hears the line as soon as SayText is called, before any update.
            Assert.Equal(new[] { "Hello" }, state.Said);
            speaker.Update(1.5f);
            Assert.True(speaker.Speaking);
            Assert.Equal(0, called);
            // 1.5 + 0.6 = 2.1 seconds, past the duration of 2, so speaking ends and the callback
            // runs once.
            speaker.Update(0.6f);
            Assert.False(speaker.Speaking);
            Assert.Equal(1, called);

            // A line cut off by the next one drops its callback, unless it is always to be called.
            speaker.SayText("Lost", 2, () => called++);
            speaker.SayText("Next", 1);
            speaker.Update(3);
            Assert.Equal(1, called);
            speaker.SayText("Kept", 2, true, () => called++);
            speaker.SayText("Next", 1);
            // No update ran: the flagged callback is called at the moment the next line cuts its
            // line off.
            Assert.Equal(2, called);

            // Without a duration a longer line lasts longer.
            speaker.SayText("Hi");
            speaker.Update(2);
            Assert.False(speaker.Speaking);
            speaker.SayText("Speaking of candy, we\nneed to get ourselves some!");
            speaker.Update(2);
            Assert.True(speaker.Speaking);
        }

        [Fact]
        public void AStartedBehaviourRunsOverTheOneItCoversUntilItEnds()
        {
            State();
            Room room = new Room("House", 0, 0, "Bedroom");
            // The player stands well right of the actor, which starts at 10.
            AdventurePlayer player = Place(new AdventurePlayer(), room, 100 * PixGame.PixelScale);
            BehavingActor actor = Place(new BehavingActor(), room, 10);
            actor.AddBehavior("Wander", new WanderBehavior());
            actor.AddBehavior("Follow", new FollowAndTalkBehavior());

            WanderBehavior wander = (WanderBehavior)actor.GetBehavior("Wander");
            wander.DoTimer = false;
            wander.StartWander();
            Assert.Same(wander, actor.CurrentBehavior);
            FollowAndTalkBehavior follow = (FollowAndTalkBehavior)actor.GetBehavior("Follow");
            follow.StartFollow(player);
            Assert.Same(follow, actor.CurrentBehavior);
            Run(actor, 3);
            // Compared to one decimal place. The actor ends FollowOffset left of the player here
            // and right of him after the player moves to 20 below, so the offset is kept on the
            // side the actor is on.
            Assert.Equal(follow.FollowOffset, player.MidX - actor.MidX, 1);

            // An unforced follow gives up after a while and the wander resumes.
            Run(actor, 30);
            Assert.Same(wander, actor.CurrentBehavior);

            // Cleared, the actor stands idle; a paused behaviour does not move it.
            actor.ClearBehaviors();
            Assert.Null(actor.CurrentBehavior);
            actor.X = 100 * PixGame.PixelScale;
            // The second argument starts a forced follow, which the paused check below holds
            // still.
            follow.StartFollow(player, true);
            actor.PauseBehavior = true;
            player.X = 20;
            Run(actor, 3);
            Assert.Equal(100 * PixGame.PixelScale, actor.X);
            actor.PauseBehavior = false;
            Run(actor, 3);
            Assert.Equal(follow.FollowOffset, actor.MidX - player.MidX, 1);
        }

        [Fact]
        public void ABehaviourStartedOverAWalkToADoorStopsTheWalkSoTheDoorIsNotUsedFromAnotherZone()
        {
            InGameRoom("Hallway", (game, hallway) =>
            {
                Brother brother = BrotherIn(hallway, PixGame.PixelScale * 100);
                brother.CanOpenDoors = true;
                Room brotherRoom = game.GetRoom("BedroomBrother");
                // The hallway door that leads to the brother's bedroom; he is sent to its other
                // side, so his walk goes through this door.
                Door door = hallway.Doors.Find(d => d.GetOtherRoom(hallway) == brotherRoom);
                ((FindObjectBehavior)brother.GetBehavior("FindObject")).StartFindObject(door.OtherDoor, null, false, true);

                // The player reaches the street and the street's start brings the brother along.
                Room street = game.GetRoom("FrontStreetRight");
                game.Player.Room = street;
                game.Player.X = street.EndX - PixGame.PixelScale * 30;
                game.SetRoom(street);
                Assert.Same(street, brother.Room);
                Run(brother, 5);
                Assert.Same(street, brother.Room);
                // Five seconds in the street leave him there and the hallway door shut: the walk
                // toward it does not carry on from another room.
                Assert.False(door.Open);
            });
        }

        [Fact]
        public void DoorsBringTheWalkerOutOnTheMidFloorSoTheOpenGarageLeadsToTheBackyard()
        {
            InGameRoom("LivingRoom", (game, livingRoom) =>
            {
                Player player = game.Player;
                Room porch = game.GetRoom("Porch");
                Garage garage = (Garage)game.GetRoom("Garage");
                Door front = livingRoom.Doors.Find(d => d.OtherDoor?.Room == porch);
                front.Open = true;
                // Interact returns true and moves the player through, with his bottom edge on the
                // new room's FloorMid.
                Assert.True(front.Interact(player));
                Assert.Same(porch, player.Room);
                Assert.Equal(porch.FloorMid, player.Y + player.Height);
                Door side = porch.Doors.Find(d => d is SideDoor);
                side.Open = true;
                Assert.True(side.Interact(player));
                Assert.Same(garage, player.Room);
                Assert.Equal(garage.FloorMid, player.Y + player.Height);
                // The scene follows the player into the garage so that held keys move him there.
                game.SetRoom(garage);

                // Shut, the garage door keeps the player in; opened by its switch, it lets him out.
                Hold(game, 120, Keys.Left);
                Assert.Same(garage, player.Room);
                foreach (Pix2DLocatableObject obj in game.Scene.Objects)
                    (obj as WallSwitch)?.Interact(player);
                // Four seconds with nothing held, between the switch and the next walk.
                Hold(game, 120);
                Hold(game, 120, Keys.Left);
                Assert.Same(game.GetRoom("Backyard"), player.Room);
                Hold(game, 120, Keys.Right);
                Assert.Same(garage, player.Room);
            });
        }

        [Fact]
        public void TheWanderingBrotherDoesNotPickAnItemTakenFromTheRoomWhileHeWalksToIt()
        {
            InGameRoom("Hallway", (game, hallway) =>
            {
                Brother brother = BrotherIn(hallway, PixGame.PixelScale * 60);
                WanderBehavior wander = (WanderBehavior)brother.GetBehavior("Wander");
                wander.DoTimer = false;
                wander.MessWithStuff = false;
                brother.CanOpenDoors = false;
                wander.StartWander();
                SerratedKnife knife = new SerratedKnife();
                // Puts the knife on the floor 20 scaled pixels from the hallway's start; called
                // again whenever the player gives it back.
                void PutKnifeDown() => knife.Drop(hallway.StartX + PixGame.PixelScale * 20, hallway.FloorMid - knife.Height, hallway);
                PutKnifeDown();

                // Whenever he sets off, the player takes the knife, and puts it back once he stands.
                for (int frame = 0; frame < 2400; frame++)
                {
                    brother.Update(1 / 20f);
                    Assert.False(brother.Item == knife && game.Player.Item == knife);
                    if (game.Scene.Objects.Contains(knife) && brother.DX != 0)
                        game.Player.Item = knife.Pickup(game.Player, false);
                    else if (game.Player.Item == knife && brother.DX == 0)
                    {
                        game.Player.Item = null;
                        PutKnifeDown();
                    }
                }
            });
        }

        [Fact]
        public void AScriptedSequenceWaitsForEachStepsTimeOrCheck()
        {
            PixScene2D scene = new PixScene2D();
            List<string> started = new List<string>();
            bool ready = false;
            ScriptedSequence sequence = new ScriptedSequence()
            {
                RemoveFromSceneOnFinish = true,
                Steps = new SequenceStep[]
                {
                    new SequenceStep { StartAction = () => started.Add("timed"), StepLengthSeconds = 2 },
                    new SequenceStep { StartAction = () => started.Add("checked"), StepLengthSeconds = 1, FinishCheck = s => ready },
                    new SequenceStep { StartAction = () => started.Add("last") }
                }
            };
            scene.AddObject(sequence);
            // Start runs the first step's action at once, without an update.
            sequence.Start();
            Assert.Equal(new[] { "timed" }, started);

            scene.Update(1.5f);
            Assert.Single(started);
            // 1.5 + 0.6 = 2.1 seconds passes the first step's length of 2, so the checked step
            // starts.
            scene.Update(0.6f);
            Assert.Equal("checked", started[1]);
            // The check, not the length, ends the step.
            scene.Update(5);
            Assert.Equal(2, started.Count);
            ready = true;
            scene.Update(0.1f);
            Assert.Equal("last", started[2]);
            // The last step has neither length nor check, so it ends on this update and, with
            // RemoveFromSceneOnFinish, the sequence leaves the scene.
            scene.Update(0.1f);
            Assert.DoesNotContain(sequence, scene.Objects);
        }

        [Fact]
        public void ItemReachesPastWhoStandsBeforeAnOpenContainerAndInteractGoesToTheLastAdded()
        {
            InGameRoom("Hallway", (game, hallway) =>
            {
                LinenCloset closet = StandAt<LinenCloset>(game, hallway);
                // The sheet is taken from the closet before it is opened, to check later that Item
                // reached this same object.
                InventoryItem sheet = closet.Item;
                Player player = game.Player;

                // Interact opens the closet. Of equal priorities the one added last, the cat on
                // the closet, takes Interact, while Item reaches the sheet past both.
                Press(game, Keys.E);
                Assert.True(closet.Open);
                Snowball cat = new Snowball();
                // AddObject takes x from the room's start, hence the subtraction: the cat lands at
                // the closet's left edge, where the player stands.
                hallway.AddObject(cat, closet.X - hallway.StartX, hallway.FloorMid);
                Press(game, Keys.E);
                Assert.True(closet.Open);
                Assert.Equal("Purrrr...", cat.TextBubble.Text);
                Press(game, Keys.Q);
                Assert.Same(sheet, player.Item);
                Assert.Null(closet.Item);
            });
        }

        [Fact]
        public void AnItemPutInTheOpenFridgeIsPickedUpAgainAndHiddenOnceItIsClosed()
        {
            InGameRoom("Garage", (game, garage) =>
            {
                Fridge fridge = StandAt<Fridge>(game, garage);
                Player player = game.Player;
                SerratedKnife knife = new SerratedKnife();
                player.Item = knife;

                // E opens the fridge; the first Q puts the held knife into it and the second takes
                // it back.
                Press(game, Keys.E);
                Press(game, Keys.Q);
                Assert.Same(knife, fridge.Item);
                Assert.Null(player.Item);
                Press(game, Keys.Q);
                Assert.Same(knife, player.Item);
                Assert.Null(fridge.Item);

                // Past the knife the fridge takes Interact and closes over it.
                Press(game, Keys.Q);
                // Moves the player so the right edge of his bounding box sits one PixelScale past
                // the fridge's left edge. If Right were fridge.X + 40, X would drop by 40 -
                // PixelScale.
                player.X += fridge.X + PixGame.PixelScale - player.BoundingBox.Right;
                Press(game, Keys.E);
                Assert.False(fridge.Open);
                Assert.False(knife.Visible);
                // With the fridge shut over the knife, Q leaves the player empty-handed.
                Press(game, Keys.Q);
                Assert.Null(player.Item);
            });
        }

        [Fact]
        public void AnActorOfAnotherZoneIsNeitherReachedNorDrawnWhereItsRoomOverlaps()
        {
            InGameRoom("LivingRoom", (game, livingRoom) =>
            {
                Player player = game.Player;
                player.X = livingRoom.StartX + PixGame.PixelScale * 60;
                player.Y = livingRoom.FloorMid - player.Height;
                Brother brother = Brother.Instance;
                Room porch = game.GetRoom("Porch");
                // Both rooms start at the same x, so the brother in the porch can stand at the
                // player's very coordinates.
                Assert.Equal(livingRoom.StartX, porch.StartX);
                brother.Room = porch;
                brother.X = player.X;
                brother.Y = porch.FloorMid - brother.Height;

                // The brother stands in the porch behind the living room, at the same coordinates.
                Press(game, Keys.E);
                // The interact press does not reach the brother: he would speak if it did.
                Assert.False(brother.Speaking);

                brother.Visible = false;
                // Rendered with the brother hidden and then shown; equal pixels mean he was not
                // drawn in the living room's scene.
                Color[] without = Render(game, brother);
                brother.Visible = true;
                Assert.Equal(without, Render(game, brother));
            });
        }
    }
}
