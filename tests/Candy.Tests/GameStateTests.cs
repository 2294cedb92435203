/*
 * Checks AdventureGameState on the shared game through TestState, which exposes its baseDock and
 * records whether Interrupt or Continue was clicked during its Update. Click sends a key through
 * the game's UserInterface as one frame held and one released. The tests cover stacked popups over
 * the state's own UI, resuming from the pause menu, looking up rooms by zone and point, joining
 * rooms with doors, and running a zone's rooms.
 */
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class GameStateTests
    {
        private class TestState : AdventureGameState
        {
            /// <summary>
            /// baseDock is the state's own UI, hidden while a popup or the pause menu is up.
            /// </summary>
            public Dock Base => baseDock;

            public bool SawInput;

            public override void Update(float secondsElapsed)
            {
                // Using |= keeps the flag set once either input has been seen.
                SawInput |= PixGame.InputManager.WasClicked("Interrupt") || PixGame.InputManager.WasClicked("Continue");
                base.Update(secondsElapsed);
            }
        }

        /// <summary>
        /// A started adventure state on the shared game.
        /// </summary>
        private static TestState StartState()
        {
            _ = GameFixture.Game;
            TestState state = new TestState();
            state.Start();
            return state;
        }

        /// <summary>
        /// Presses and releases a key over two frames of the UI.
        /// </summary>
        private static void Click(Keys key)
        {
            PixInputManager input = PixGame.InputManager;
            input.Update(new KeyboardState(key), new MouseState(), GamePadState.Default);
            PixGame.Instance.UserInterface.HandleInput(input);
            input.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            PixGame.Instance.UserInterface.HandleInput(input);
        }

        [Fact]
        public void PopupsStackAndCloseOnTheirInputThenTheStateUIComesBack()
        {
            TestState state = StartState();
            var root = PixGame.Instance.UserInterface.Root.Children;
            UIElement carving = new Dock();
            state.ShowPopup(carving);
            state.ShowContinuePopup("Created a hat!");
            UIElement message = root[root.Count - 1];
            // The continue popup hides both the earlier popup and the state's UI, and Enter closes
            // only the top one.
            Assert.False(carving.Visible);
            Assert.False(state.Base.Visible);

            Click(Keys.Enter);
            Assert.DoesNotContain(message, root);
            Assert.True(carving.Visible);
            Assert.False(state.Base.Visible);

            // Closing the last popup brings the state UI back, and Stop takes it out of the root.
            state.ClosePopup();
            Assert.DoesNotContain(carving, root);
            Assert.True(state.Base.Visible);
            state.Stop();
            Assert.DoesNotContain(state.Base, root);
        }

        [Fact]
        public void PauseMenuResumeGivesTheGameBackItsUIAndRunsItAgain()
        {
            PixGame game = GameFixture.Game;
            TestState state = StartState();
            // The state is stopped before it is registered, and SetGameState starts it again.
            state.Stop();
            game.AddGameState("Adventure", state);
            game.SetGameState("Adventure");
            var root = game.UserInterface.Root.Children;
            // The UI count is taken with the state running, to compare against once the menu has
            // gone.
            int uiCount = root.Count;
            state.Scene.CameraDX = 10;
            // A popup that paused the game opens the menu, as the end credits do.
            game.PauseGame();
            game.PushGameState("PauseMenu");
            Assert.False(state.Base.Visible);
            Assert.Equal(uiCount + 1, root.Count);
            game.Update(0.5f);
            // While paused, the camera stays at 0 despite a speed of 10.
            Assert.Equal(0, state.Scene.CameraX);

            // The state runs after the UI in the frame Enter chose Resume, and does not see it.
            Click(Keys.Enter);
            Assert.Equal(uiCount, root.Count);
            Assert.True(state.Base.Visible);
            // Update(0) runs the state in the same input frame without moving the camera.
            state.Update(0);
            Assert.False(state.SawInput);
            game.Update(0.5f);
            // 10 units a second for 0.5 seconds gives 5.
            Assert.Equal(5, state.Scene.CameraX);
            // Leaves the shared game with no states for later tests.
            game.PopAllGameStates();
        }

        [Fact]
        public void RoomsAreFoundByZoneAndPointAndJoinedByDoors()
        {
            TestState state = StartState();
            float width = Room.RoomWidth;
            Room left = new Room("House", 0, 0, "Hallway");
            Room right = new Room("House", width, 0, "Kitchen");
            Room street = new Room("Street", 0, 0, "FrontStreetLeft");
            state.AddRoom("Left", left);
            state.AddRoom("Right", right);
            state.AddRoom("Street", street);
            // One unit above FloorMid, a height inside these rooms.
            float floor = left.FloorMid - 1;

            // An x of width belongs to right and width - 1 to left, so a room covers its StartX up
            // to, but not including, the next room's. The zone picks between rooms at the same
            // point, and x -1 or y RoomHeight falls outside.
            Assert.Same(right, state.GetContainingRoom("House", width, floor));
            Assert.Same(left, state.GetContainingRoom("House", width - 1, floor));
            Assert.Same(street, state.GetContainingRoom("Street", 5, floor));
            Assert.Null(state.GetContainingRoom("House", -1, floor));
            Assert.Null(state.GetContainingRoom("House", 5, Room.RoomHeight));
            SimpleObject chair = new SimpleObject("Chair");
            left.AddObject(chair, width - 1, left.FloorMid);
            // The chair's X lies in left, yet right is returned, so lookup by object does not go
            // by X alone.
            Assert.Same(right, state.GetContainingRoom(chair));

            Door sideDoor = new Door();
            state.AddSideDoor(sideDoor, left, right, 2);
            // The side door goes into right at x width + 2, standing on FloorBack. It is listed in
            // both rooms and linked to itself.
            Assert.Same(right, sideDoor.Room);
            Assert.Same(sideDoor, sideDoor.OtherDoor);
            Assert.Contains(sideDoor, left.Doors);
            Assert.Contains(sideDoor, right.Doors);
            Assert.Equal(width + 2, sideDoor.X);
            Assert.Equal(right.FloorBack, sideDoor.Y + sideDoor.Height);

            Door front = new Door(), back = new Door();
            state.AddDoorToFlipside(right, front, 10, 0, street, back, "OpenDoor");
            Assert.Same(back, front.OtherDoor);
            Assert.Same(front, back.OtherDoor);
            // back's right edge sits 10 units in from the street's far edge, mirroring the 10
            // given for front, and the two doors point at each other.
            Assert.Equal(width - 10, back.X + back.Width);

            // Entering a zone runs all of its rooms; leaving it stops them.
            state.SetRoom(left);
            Assert.Contains(right, state.Scene.Objects);
            Assert.DoesNotContain(street, state.Scene.Objects);
            state.SetRoom(street);
            Assert.DoesNotContain(right, state.Scene.Objects);
            Assert.Contains(street, state.Scene.Objects);
            state.Stop();
        }
    }
}
