using System;
using Microsoft.Xna.Framework.Input;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A 2D adventure game: binds the named inputs the adventure classes read and opens the pause
    /// menu state.
    /// </summary>
    public class AdventureGame : PixGame2D
    {
        /// <summary>
        /// The running adventure game.
        /// </summary>
        public static new AdventureGame Instance => PixGame.Instance as AdventureGame;

        /// <summary>
        /// Whether the game starts with the logo state; true unless a game turns it off.
        /// </summary>
        public bool ShowLogo { get; set; }

        /// <summary>
        /// Pushes the "PauseMenu" state over the current one.
        /// </summary>
        public Action ShowPauseMenu { get; private set; }

        public AdventureGame(int screenWidth, int screenHeight) : base(screenWidth, screenHeight)
        {
            ShowLogo = true;
            ShowPauseMenu = () => PushGameState("PauseMenu");
        }

        /// <summary>
        /// Binds every named input on keyboard and gamepad; the mouse's left button answers to
        /// Interrupt, and the on-screen buttons press their own names.
        /// </summary>
        public void ConfigureInput()
        {
            PixInputManager input = PixGame.InputManager;
            input.AddMapping("Left", new[] { Keys.Left, Keys.A }, new[] { Buttons.DPadLeft, Buttons.LeftThumbstickLeft });
            input.AddMapping("Right", new[] { Keys.Right, Keys.D }, new[] { Buttons.DPadRight, Buttons.LeftThumbstickRight });
            input.AddMapping("Interact", new[] { Keys.E, Keys.Space }, new[] { Buttons.A });
            input.AddMapping("Item", new[] { Keys.Q, Keys.LeftShift }, new[] { Buttons.X });
            input.AddMapping("Continue", new[] { Keys.Enter, Keys.Space, Keys.E }, new[] { Buttons.A });
            input.AddMapping("ContinueOrBack", new[] { Keys.Enter, Keys.Space, Keys.E, Keys.Back }, new[] { Buttons.A, Buttons.B });
            input.AddMapping("MenuUp", new[] { Keys.Up, Keys.W }, new[] { Buttons.DPadUp, Buttons.LeftThumbstickUp });
            input.AddMapping("MenuDown", new[] { Keys.Down, Keys.S }, new[] { Buttons.DPadDown, Buttons.LeftThumbstickDown });
            input.AddMapping("MenuLeft", new[] { Keys.Left, Keys.A }, new[] { Buttons.DPadLeft, Buttons.LeftThumbstickLeft });
            input.AddMapping("MenuRight", new[] { Keys.Right, Keys.D }, new[] { Buttons.DPadRight, Buttons.LeftThumbstickRight });
            // Escape belongs to Pause alone: Record answers to MenuBack, so Escape there would
            // toggle the recorder while opening the pause menu.
            input.AddMapping("MenuBack", new[] { Keys.Back, Keys.R }, new[] { Buttons.B });
            input.AddMapping("VisitWebsite", new[] { Keys.F }, new[] { Buttons.Y });
            input.AddMapping("Pause", new[] { Keys.Escape, Keys.P }, new[] { Buttons.Start });
            input.AddMapping("Interrupt", new[] { Keys.Escape, Keys.Enter, Keys.Space }, new[] { Buttons.A, Buttons.B, Buttons.Start }, true);
        }
    }
}
