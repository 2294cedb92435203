/*
 * Checks that the save state keeps values across Save and Load, and the input manager's per-frame
 * edges: a press on the frame an input goes down, a click on the frame it comes up, and how
 * aliases, ClearPressed and Press change them. Each frame is fed through Update as synthetic
 * keyboard, mouse and pad states, so a test controls exactly what is down. MenuInput binds three
 * mappings and two aliases: Record answers to MenuBack, and SkipIntro to VisitWebsite.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class InputAndSaveTests
    {
        /// <summary>
        /// Empty mouse and pad states, so only the keys given decide what is down.
        /// </summary>
        private static readonly MouseState NoMouse = new MouseState();
        private static readonly GamePadState NoPad = GamePadState.Default;

        private static PixInputManager MenuInput()
        {
            var input = new PixInputManager();
            input.AddMapping("MenuBack", new[] { Keys.Escape }, new[] { Buttons.B });
            input.AddMapping("SkipIntro", new[] { Keys.Space }, new Buttons[0]);
            input.AddMapping("VisitWebsite", new[] { Keys.W }, new[] { Buttons.Y });
            input.AddMappingAlias("Record", "MenuBack");
            input.AddMappingAlias("SkipIntro", "VisitWebsite");
            return input;
        }

        private static void Frame(PixInputManager input, params Keys[] keys)
        {
            input.Update(new KeyboardState(keys), NoMouse, NoPad);
        }

        [Fact]
        public void SaveStateRoundTripsThroughItsFile()
        {
            string oldPath = PixSaveState.FilePath;
            // A new path inside a directory that does not exist yet; the finally block deletes the
            // directory Save wrote into and puts the old path back.
            PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "SaveState.xml");
            try
            {
                PixSaveState.Load();
                PixSaveState.SetBool("DogCatChase", true);
                PixSaveState.SetInt("NumCandy", -12);
                // Quotes, angle brackets and an ampersand check that the text comes back unchanged
                // after being written and read.
                PixSaveState.SetString("PumpkinCarving", "01<&\"'> 10");
                PixSaveState.SetBool("InWardrobeSaber", true);
                // Deleted before saving, so it never reaches the file.
                PixSaveState.DeleteKey("InWardrobeSaber");
                PixSaveState.Save();
                // Set after the save, then dropped by Load, which brings back only what the file
                // holds.
                PixSaveState.SetInt("NumCandyInBowl", 4);
                PixSaveState.Load();

                bool chase = false;
                int candy = 0;
                string carving = null;
                Assert.True(PixSaveState.TryGetBool("DogCatChase", ref chase) && chase);
                Assert.True(PixSaveState.TryGetInt("NumCandy", ref candy));
                Assert.Equal(-12, candy);
                Assert.True(PixSaveState.TryGetString("PumpkinCarving", ref carving));
                Assert.Equal("01<&\"'> 10", carving);
                Assert.False(PixSaveState.HasKey("InWardrobeSaber"));
                Assert.False(PixSaveState.HasKey("NumCandyInBowl"));

                // A missing key leaves the caller's default in place.
                string costume = "Girl";
                int visits = 7;
                Assert.False(PixSaveState.TryGetString("GirlCostume", ref costume));
                Assert.False(PixSaveState.TryGetInt("HouseNumVisits", ref visits));
                Assert.Equal("Girl", costume);
                Assert.Equal(7, visits);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(PixSaveState.FilePath), true);
                PixSaveState.FilePath = oldPath;
            }
        }

        [Fact]
        public void PressIsTheDownEdgeAndClickTheUpEdge()
        {
            var input = MenuInput();
            // Escape goes down: a press this frame, no click yet.
            Frame(input, Keys.Escape);
            Assert.True(input.WasPressed("MenuBack"));
            Assert.False(input.WasClicked("MenuBack"));
            // Still held: no new press, but it counts as down.
            Frame(input, Keys.Escape);
            Assert.False(input.WasPressed("MenuBack"));
            Assert.True(input.IsDown("MenuBack"));
            // Let go: the click comes on this frame only.
            Frame(input);
            Assert.True(input.WasClicked("MenuBack"));
            Assert.False(input.IsDown("MenuBack"));
            Frame(input);
            Assert.False(input.WasClicked("MenuBack"));
        }

        [Fact]
        public void AliasAnswersToItsTargetAndKeepsItsOwnInputs()
        {
            var input = MenuInput();
            // Pad button B is bound to MenuBack, and the alias Record reports its press.
            input.Update(new KeyboardState(), NoMouse, new GamePadState(default, default, new GamePadButtons(Buttons.B), default));
            Assert.True(input.WasPressed("Record"));
            Assert.False(input.WasPressed("SkipIntro"));
            // B comes up, so Record clicks; W, bound to VisitWebsite, presses SkipIntro through
            // its alias.
            Frame(input, Keys.W);
            Assert.True(input.WasClicked("Record"));
            Assert.True(input.WasPressed("SkipIntro"));
            // Space goes down while W is already held, so SkipIntro has no new press.
            Frame(input, Keys.W, Keys.Space);
            Assert.False(input.WasPressed("SkipIntro"));
            // W comes up and clicks VisitWebsite, but SkipIntro stays down through Space, so it is
            // not clicked.
            Frame(input, Keys.Space);
            Assert.False(input.WasClicked("SkipIntro"));
            Assert.True(input.WasClicked("VisitWebsite"));
            Frame(input);
            // Only when Space comes up too does SkipIntro click.
            Assert.True(input.WasClicked("SkipIntro"));
        }

        [Fact]
        public void ClearPressedDropsTheFramesEdgesHeldClicksAndGestures()
        {
            var input = MenuInput();
            Frame(input, Keys.Escape);
            // ClearPressed drops the press made this frame.
            input.ClearPressed();
            Assert.False(input.WasPressed("MenuBack"));
            Frame(input, Keys.Escape);
            Assert.False(input.WasPressed("MenuBack"));
            // The release of a hold that was cleared gives no click, neither on MenuBack nor
            // through Record.
            Frame(input);
            Assert.False(input.WasClicked("Record"));
            // A fresh press and release clicks as usual.
            Frame(input, Keys.Escape);
            Frame(input);
            Assert.True(input.WasClicked("Record"));

            // The left button goes down at (5, 6) and comes up at (30, 40); one tap is reported,
            // where it came up.
            input.Update(new KeyboardState(), new MouseState(5, 6, 0, ButtonState.Pressed, 0, 0, 0, 0), NoPad);
            input.Update(new KeyboardState(), new MouseState(30, 40, 0, ButtonState.Released, 0, 0, 0, 0), NoPad);
            Assert.True(input.GetInitialInput());
            PixGesture tap = Assert.Single(input.Gestures);
            Assert.Equal(EGestureType.Tap, tap.GestureType);
            Assert.Equal(new Vector2(30, 40), tap.Position);
            input.ClearPressed();
            Assert.False(input.GetInitialInput());
            Assert.Empty(input.Gestures);
        }

        [Fact]
        public void PressFromAButtonGivesAPressThenAClick()
        {
            var input = MenuInput();
            Frame(input);
            // Press on the alias marks Record pressed without any key; the next frame gives its
            // click, while the target MenuBack gets no click.
            input.Press("Record");
            Assert.True(input.WasPressed("Record"));
            Frame(input);
            Assert.True(input.WasClicked("Record"));
            Assert.False(input.WasClicked("MenuBack"));
        }
    }
}
