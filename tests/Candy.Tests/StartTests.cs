using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs a frame of the game as its host does, a tenth of a second: the finished sounds go
        /// back to the pool, then the game updates and draws.
        /// </summary>
        private static void Frame(PixGame game)
        {
            FrameworkDispatcher.Update();
            game.Update(0.1f);
            game.Draw();
        }

        private static void Run(PixGame game, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(game);
            }
        }

        private static bool Shows(InGame game, string text)
        {
            foreach (Pix2DLocatableObject obj in game.Scene.Objects)
            {
                if (obj is PixText shown && shown.Text == text)
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void TheGameRunsFromTheLogoThroughTheIntroIntoPlayAndSavesOnQuit()
        {
            PixGame game = GameFixture.Game;
            PixInputManager input = PixGame.InputManager;
            PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Save.xml");
            // The start again, so the game's own states and inputs run whatever tests ran before.
            game.LoadContent();
            InGame inGame = InGame.Instance;
            try
            {
                // The logo shows for three seconds before the intro starts.
                Run(game, 25);
                Assert.Null(inGame.Player);
                Run(game, 10);
                Assert.True(inGame.InIntro);

                // The reel: the credits, the crow, the street pan, then the title prompt.
                for (int i = 0; i < 2000 && !Shows(inGame, "Click to Start"); i++)
                {
                    Frame(game);
                }
                Assert.True(Shows(inGame, "Click to Start"));
                Assert.True(inGame.Scene.CameraX + game.ScreenWidth > inGame.GetRoom("FrontStreetRight").EndX);

                // A key, let go in the next frame (which reads the real keyboard), starts play in the
                // bedroom with the opening lines.
                input.Update(new KeyboardState(Keys.Enter), new MouseState(), GamePadState.Default);
                Frame(game);
                Assert.False(inGame.InIntro);
                Assert.IsType<Bedroom>(inGame.Player.Room);
                string firstLine = "Halloween. One of my favorite\ntimes of the year.";
                Assert.Equal(firstLine, inGame.Player.TextBubble.Text);

                // PixGame.Update reads the real keyboard, so Escape going down is given to the state's
                // own frame. The pause menu opens over the game, which stands still under it.
                input.Update(new KeyboardState(Keys.Escape), new MouseState(), GamePadState.Default);
                inGame.Update(0.1f);
                var root = game.UserInterface.Root.Children;
                Assert.IsType<GameMenu>(((Dock)root[root.Count - 1]).Children[0]);
                Run(game, 100);
                Assert.Equal(firstLine, inGame.Player.TextBubble.Text);

                // Quit, up from Resume, writes the progress to the save file.
                File.Delete(PixSaveState.FilePath);
                foreach (Keys key in new[] { Keys.Up, Keys.Enter })
                {
                    input.Update(new KeyboardState(key), new MouseState(), GamePadState.Default);
                    game.UserInterface.HandleInput(input);
                    input.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
                    game.UserInterface.HandleInput(input);
                }
                PixSaveState.Load();
                string costume = null;
                PixSaveState.TryGetString("GirlCostume", ref costume);
                Assert.Equal("Girl", costume);
            }
            finally
            {
                game.PopAllGameStates();
                input.Update(new KeyboardState(), new MouseState(), GamePadState.Default);
            }
        }
    }
}
