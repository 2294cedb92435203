/*
 * Checks UI layout, dialog and menu input, and credit timing. Layout checks hand a root an area
 * through SetLayout and compare each element's resulting rectangle. The input checks reuse the
 * shared game's input manager and UI: each frame feeds synthetic keys and mouse to the manager,
 * then passes it to the UI's HandleInput, and any element added to the UI root is removed in a
 * finally block. The credits checks drive a bare scene with Update and read the credits' text,
 * alpha or finished flag.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class UITests
    {
        private static readonly GamePadState NoPad = GamePadState.Default;

        /// <summary>
        /// The shared game's input manager, with two test choices bound beside the game's own inputs.
        /// </summary>
        private static PixInputManager Input()
        {
            // Touches the shared game so the static game and its input manager are set up before
            // use.
            _ = GameFixture.Game;
            PixInputManager input = PixGame.InputManager;
            input.AddMapping("TestYes", new[] { Keys.Y }, new Buttons[0]);
            input.AddMapping("TestNo", new[] { Keys.N }, new Buttons[0]);
            // Starts from a frame with nothing down, so keys held from earlier use cannot become
            // edges in the next frame.
            input.Update(new KeyboardState(), new MouseState(), NoPad);
            return input;
        }

        /// <summary>
        /// Runs a frame of input with keys down and the mouse at a position, and passes it to the UI.
        /// </summary>
        private static void Frame(PixInputManager input, Keys[] keys, Point mouse = default, bool mouseDown = false)
        {
            // Only the left button follows mouseDown; the other four stay released.
            input.Update(new KeyboardState(keys), new MouseState(mouse.X, mouse.Y, 0, mouseDown ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released), NoPad);
            PixGame.Instance.UserInterface.HandleInput(input);
        }

        /// <summary>
        /// Clicks the mouse at a position, then runs one more frame.
        /// </summary>
        private static void Tap(PixInputManager input, Point position)
        {
            Frame(input, new Keys[0], position, true);
            Frame(input, new Keys[0], position);
            // The last frame puts the mouse back at (0, 0) with nothing down.
            Frame(input, new Keys[0]);
        }

        /// <summary>
        /// Presses a key in one frame and releases it in the next, so it is clicked.
        /// </summary>
        private static void Click(PixInputManager input, Keys key)
        {
            Frame(input, new[] { key });
            Frame(input, new Keys[0]);
        }

        private static Rectangle Rect(UIElement element)
        {
            return element.Layout.ToRectangle();
        }

        [Fact]
        public void LayoutPlacesByAlignmentAndPaddingInDocksAndStacks()
        {
            UIElement corner = new UIElement { Width = 20, Height = 10, HorizontalPadding = 3, VerticalPadding = 2,
                HorizontalAlignment = EHorizontalAlignment.Right, VerticalAlignment = EVerticalAlignment.Bottom };
            UIElement centre = new UIElement { Width = 20, Height = 10, HorizontalAlignment = EHorizontalAlignment.Center, VerticalAlignment = EVerticalAlignment.Center };
            UIElement fill = new UIElement { HorizontalPadding = 5, VerticalPadding = 4,
                HorizontalAlignment = EHorizontalAlignment.Stretch, VerticalAlignment = EVerticalAlignment.Stretch };
            UIElement first = new UIElement { Width = 10, Height = 4, HorizontalPadding = 1, VerticalPadding = 1 };
            UIElement hidden = new UIElement { Width = 50, Height = 50, Visible = false };
            UIElement low = new UIElement { Width = 6, Height = 2, VerticalAlignment = EVerticalAlignment.Bottom };
            HorizontalStack row = new HorizontalStack { HorizontalPadding = 2 };
            row.Children.AddRange(new[] { first, hidden, low });
            UIElement narrow = new UIElement { Width = 4, Height = 3, HorizontalAlignment = EHorizontalAlignment.Center };
            UIElement wide = new UIElement { Width = 12, Height = 5, VerticalPadding = 1 };
            VerticalStack column = new VerticalStack { HorizontalAlignment = EHorizontalAlignment.Center, VerticalAlignment = EVerticalAlignment.Bottom };
            column.Children.AddRange(new[] { narrow, wide });
            Dock root = new Dock();
            root.Children.AddRange(new[] { corner, centre, fill, row, column });

            root.SetLayout(new UILayout(new Vector2(10, 20), 100, 50), null);

            Assert.Equal(new Rectangle(10, 20, 100, 50), Rect(root));
            // Right and bottom with padding: x 10 + 100 - 3 - 20 = 87, y 20 + 50 - 2 - 10 = 58.
            Assert.Equal(new Rectangle(87, 58, 20, 10), Rect(corner));
            // Centred: x 10 + (100 - 20) / 2 = 50, y 20 + (50 - 10) / 2 = 40.
            Assert.Equal(new Rectangle(50, 40, 20, 10), Rect(centre));
            // Stretched and padded: 100 - 2 * 5 = 90 wide from x 15, and 50 - 2 * 4 = 42 high from
            // y 24.
            Assert.Equal(new Rectangle(15, 24, 90, 42), Rect(fill));
            // The row: 12 + 6 wide, 6 high, two in from the left; the hidden child takes no room.
            Assert.Equal(new Rectangle(12, 20, 18, 6), Rect(row));
            // Top-left by default, inside its own 1-pixel padding.
            Assert.Equal(new Rectangle(13, 21, 10, 4), Rect(first));
            // It follows first's padded 12 pixels, at x 24, and sits at the row's bottom: 20 + 6 -
            // 2 = 24.
            Assert.Equal(new Rectangle(24, 24, 6, 2), Rect(low));
            // The column: 12 wide and 3 + 7 high, centred at the bottom.
            Assert.Equal(new Rectangle(54, 60, 12, 10), Rect(column));
            // Centred in the 12-wide column: 54 + (12 - 4) / 2 = 58.
            Assert.Equal(new Rectangle(58, 60, 4, 3), Rect(narrow));
            // Below narrow's 3 rows plus its own padding of 1: 60 + 3 + 1 = 64.
            Assert.Equal(new Rectangle(54, 64, 12, 5), Rect(wide));
        }

        [Fact]
        public void NinePatchHoldsItsChildInsideTheCorners()
        {
            _ = GameFixture.Game;
            UIElement content = new UIElement { Width = 10, Height = 4, HorizontalAlignment = EHorizontalAlignment.Right };
            NinePatch frame = new NinePatch(PixImage.FromColorData(new PixColor[7 * 6], 7, 6)) { Child = content };

            frame.SetLayout(new UILayout(Vector2.Zero, 100, 100), null);

            // The frame wraps its child with 3 pixels on every side, 3 + 10 + 3 by 3 + 4 + 3,
            // inside the 100x100 area it was given.
            Assert.Equal(new Rectangle(0, 0, 16, 10), Rect(frame));
            // Right alignment moves nothing, since the frame is sized to the child.
            Assert.Equal(new Rectangle(3, 3, 10, 4), Rect(content));
        }

        [Fact]
        public void DialogChoicesAreTakenByButtonClickOrByTheirInput()
        {
            PixInputManager input = Input();
            List<string> log = new List<string>();
            HorizontalStack buttons = new HorizontalStack();
            // Yes closes the dialog when chosen and No only acts; the choices' buttons end up in
            // the given horizontal stack, which is read back below for their positions.
            DialogInputStack choices = new DialogInputStack(buttons, true,
                new DialogInput { ButtonName = "TestYes", Text = "Yes", CloseOnInput = true, Action = () => log.Add("yes") },
                new DialogInput { ButtonName = "TestNo", Text = "No", Action = () => log.Add("no") })
            {
                CloseAction = () => log.Add("close")
            };
            PixUI ui = PixGame.Instance.UserInterface;
            // A key held down while the dialog opens is not a choice when let go.
            input.Update(new KeyboardState(Keys.Y), new MouseState(), NoPad);
            // Added after that frame, so the held Y belongs to a frame before the dialog existed.
            ui.Root.Children.Add(choices);
            // Lays out now so the button rectangles read below are set.
            ui.UpdateLayout();
            try
            {
                Frame(input, new Keys[0]);
                Assert.Empty(log);

                // A click beside the buttons does nothing; a click on one clicks its input.
                Rectangle noButton = Rect(buttons.Children[1]);
                // Makes sure the No button has a size and lies right of Yes, so the tap just past
                // it misses both.
                Assert.True(noButton.Width > 0 && noButton.Left >= Rect(buttons.Children[0]).Right);
                Tap(input, new Point(noButton.Right + 1, noButton.Center.Y));
                Assert.Empty(log);
                Tap(input, noButton.Center);
                // No does not close, so only its action runs.
                Assert.Equal(new[] { "no" }, log);

                // The key of a choice that closes closes first, then acts; the press is then used up.
                log.Clear();
                Click(input, Keys.Y);
                Assert.Equal(new[] { "close", "yes" }, log);
                Assert.False(input.WasClicked("TestYes"));

                // A hidden stack takes no input.
                log.Clear();
                choices.Visible = false;
                Click(input, Keys.N);
                Assert.Empty(log);
            }
            finally
            {
                ui.Root.Children.Remove(choices);
            }
        }

        [Fact]
        public void GameMenuSelectsChoosesExitsAndCloses()
        {
            PixInputManager input = Input();
            List<string> log = new List<string>();
            // Help only acts, Make acts and exits, Leave exits with no action; the last argument
            // runs whenever the menu closes.
            GameMenu menu = new GameMenu(new[]
            {
                new GameMenuItem { Name = "Help", SelectAction = () => log.Add("help") },
                new GameMenuItem { Name = "Make", ExitOnSelect = true, SelectAction = () => log.Add("make"), AfterExitAction = () => log.Add("after make") },
                new GameMenuItem { Name = "Leave", ExitOnSelect = true },
            }, () => log.Add("close"));
            PixUI ui = PixGame.Instance.UserInterface;
            // Continue held down while the menu opens does not choose when let go.
            input.Update(new KeyboardState(Keys.Enter), new MouseState(), NoPad);
            ui.Root.Children.Add(menu);
            try
            {
                Frame(input, new Keys[0]);
                Assert.Empty(log);

                // Enter chooses the selected first entry, Help, which does not exit, so nothing
                // closes.
                Click(input, Keys.Enter);
                Assert.Equal(new[] { "help" }, log);

                Click(input, Keys.Down);
                Click(input, Keys.Enter);
                // An exiting entry runs its select action, then the close action, then its
                // after-exit action.
                Assert.Equal(new[] { "help", "make", "close", "after make" }, log);

                // Up from the first entry wraps round to the last one.
                log.Clear();
                // The selection is still on Make after that exit: up once reaches Help, again
                // wraps to Leave, whose choice logs only the close.
                Click(input, Keys.Up);
                Click(input, Keys.Up);
                Click(input, Keys.Enter);
                Assert.Equal(new[] { "close" }, log);

                log.Clear();
                // Back closes the menu without choosing.
                Click(input, Keys.Back);
                Assert.Equal(new[] { "close" }, log);
            }
            finally
            {
                ui.Root.Children.Remove(menu);
            }
        }

        [Fact]
        public void FadeCreditsFadeInShowFadeOutAndPauseOnNull()
        {
            _ = GameFixture.Game;
            PixScene2D scene = new PixScene2D();
            // One, a null gap, then Two, each held two seconds.
            FadeCredits credits = new FadeCredits { Credits = new[] { "One", null, "Two" }, ShowSeconds = 2, TextColor = PixColor.White };
            scene.AddObject(credits);
            // Update times add up to 0.5, 1.5, 3.5, 4.5, 5.9, 6.25, 9.25 and 10.25 s. The alphas
            // fit a one-second fade in, two seconds shown and a one-second fade out per entry: One
            // is half in at 0.5 s and half out at 3.5 s, the null entry keeps the text null from 4
            // s to 6 s, and Two is a quarter in at 6.25 s and three quarters visible at 9.25 s.
            var steps = new (float seconds, string text, int alpha)[]
            {
                (0.5f, "One", 127), (1.0f, "One", 255), (2.0f, "One", 127), (1.0f, null, 255),
                (1.4f, null, 255), (0.35f, "Two", 63), (3.0f, "Two", 191), (1.0f, null, 255),
            };
            foreach (var step in steps)
            {
                scene.Update(step.seconds);
                Assert.Equal(step.text, credits.Text);
                // A null entry has no text, so its alpha is not checked.
                if (step.text != null)
                {
                    // Allows 2 either way for rounding of the alpha.
                    Assert.InRange(credits.Color.A, step.alpha - 2, step.alpha + 2);
                }
            }
        }

        [Fact]
        public void ScrollingCreditsFinishOnceTheLastHasLeftTheTop()
        {
            PixGame game = GameFixture.Game;
            PixScene2D scene = new PixScene2D();
            // A title line and an empty entry.
            ScrollingCredits credits = new ScrollingCredits { Credits = new[] { "The End", null } };
            scene.AddObject(credits);
            // Two entries, each a line of text and 2 * PixelScale, below the screen, at 6 * PixelScale a second.
            float height = game.DefaultFont.MeasureString("The End", 1).Y + game.DefaultFont.MeasureString("", 1).Y + 4 * PixGame.PixelScale;
            // The block starts below the screen, so it must travel the screen height plus its own
            // height before its last line has left the top.
            float seconds = (game.ScreenHeight + height) / (6f * PixGame.PixelScale);

            // Just before that time it is still scrolling; 0.2 s later it has finished.
            scene.Update(seconds - 0.1f);
            Assert.False(credits.Finished);
            scene.Update(0.2f);
            Assert.True(credits.Finished);
        }
    }
}
