using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// Named input mappings over keyboard, mouse and gamepad. Update takes the device states once a
    /// frame; a mapping was pressed when it went down since the previous frame and clicked when it
    /// came up after being down.
    /// </summary>
    public class PixInputManager
    {
        private class InputMapping
        {
            public Keys[] Keys;
            public Buttons[] Buttons;
            public bool Mouse;
        }

        private Dictionary<string, InputMapping> mappings = new Dictionary<string, InputMapping>();
        private Dictionary<string, string> aliases = new Dictionary<string, string>();
        private HashSet<string> down = new HashSet<string>();
        private HashSet<string> previousDown = new HashSet<string>();
        private HashSet<string> cleared = new HashSet<string>();
        private KeyboardState keyboard, previousKeyboard;
        private MouseState mouse, previousMouse;
        private GamePadState gamePad, previousGamePad;

        /// <summary>
        /// The gestures of this frame in screen pixels: a left mouse click is a tap where it was
        /// released.
        /// </summary>
        public List<PixGesture> Gestures { get; } = new List<PixGesture>();

        /// <summary>
        /// Binds a name to keys, gamepad buttons and optionally the left mouse button; any one of
        /// them held holds the mapping. Adding a name again replaces its binding.
        /// </summary>
        public void AddMapping(string name, Keys[] keys, Buttons[] buttons, bool mouse = false)
        {
            mappings[name] = new InputMapping { Keys = keys, Buttons = buttons, Mouse = mouse };
        }

        /// <summary>
        /// Makes alias answer to the inputs of the mapping name as well as to its own.
        /// </summary>
        public void AddMappingAlias(string alias, string name)
        {
            aliases[alias] = name;
        }

        /// <summary>
        /// Reads the devices of player one; called once a frame by the game.
        /// </summary>
        public void Update()
        {
            Update(Keyboard.GetState(), Mouse.GetState(), GamePad.GetState(PlayerIndex.One));
        }

        /// <summary>
        /// Takes this frame's device states and works out which mappings are down.
        /// </summary>
        public void Update(KeyboardState keyboardState, MouseState mouseState, GamePadState gamePadState)
        {
            previousKeyboard = keyboard;
            previousMouse = mouse;
            previousGamePad = gamePad;
            keyboard = keyboardState;
            mouse = mouseState;
            gamePad = gamePadState;
            cleared.IntersectWith(down);
            (previousDown, down) = (down, previousDown);
            down.Clear();
            foreach (var pair in mappings)
            {
                if (Array.Exists(pair.Value.Keys, keyboard.IsKeyDown) ||
                    Array.Exists(pair.Value.Buttons, gamePad.IsButtonDown) ||
                    (pair.Value.Mouse && mouse.LeftButton == ButtonState.Pressed))
                {
                    down.Add(pair.Key);
                }
            }
            Gestures.Clear();
            if (mouse.LeftButton == ButtonState.Released && previousMouse.LeftButton == ButtonState.Pressed)
                Gestures.Add(new PixGesture(EGestureType.Tap, new Vector2(mouse.X, mouse.Y)));
        }

        /// <summary>
        /// Holds a mapping down for the current frame, as an on-screen button does when touched.
        /// Called once it gives a press now and a click on the next frame.
        /// </summary>
        public void Press(string name)
        {
            down.Add(name);
        }

        /// <summary>
        /// True while the mapping, or the mapping it is an alias of, is held.
        /// </summary>
        public bool IsDown(string name)
        {
            return IsDown(down, name);
        }

        /// <summary>
        /// True on the frame the mapping went down.
        /// </summary>
        public bool WasPressed(string name)
        {
            return IsDown(down, name) && !IsDown(previousDown, name);
        }

        /// <summary>
        /// True on the frame the mapping came up after being down.
        /// </summary>
        public bool WasClicked(string name)
        {
            return !IsDown(down, name) && IsDown(previousDown, name) && !IsDown(cleared, name);
        }

        /// <summary>
        /// True when any key, mouse button or gamepad button was released this frame, for "press
        /// any button" prompts.
        /// </summary>
        public bool GetInitialInput()
        {
            foreach (Keys key in previousKeyboard.GetPressedKeys())
            {
                if (keyboard.IsKeyUp(key))
                    return true;
            }
            foreach (Buttons button in Enum.GetValues<Buttons>())
            {
                if (previousGamePad.IsButtonDown(button) && gamePad.IsButtonUp(button))
                    return true;
            }
            return (previousMouse.LeftButton == ButtonState.Pressed && mouse.LeftButton == ButtonState.Released) ||
                (previousMouse.RightButton == ButtonState.Pressed && mouse.RightButton == ButtonState.Released);
        }

        /// <summary>
        /// Drops this frame's presses, clicks and gestures, so input already acted on reaches
        /// nothing else. Mappings still held count neither as pressed again nor as clicked when
        /// released.
        /// </summary>
        public void ClearPressed()
        {
            previousDown.Clear();
            previousDown.UnionWith(down);
            cleared.UnionWith(down);
            previousKeyboard = keyboard;
            previousMouse = mouse;
            previousGamePad = gamePad;
            Gestures.Clear();
        }

        /// <summary>
        /// True when a gamepad is connected, so prompts show its buttons.
        /// </summary>
        public bool UseControllerAsPrimaryInput()
        {
            return gamePad.IsConnected;
        }

        /// <summary>
        /// The image of the first gamepad button of a mapping (through its alias), such as
        /// "ButtonA".
        /// </summary>
        public PixImage GetInputImage(string name)
        {
            InputMapping mapping;
            while (!mappings.TryGetValue(name, out mapping))
                name = aliases[name];
            return PixGame.Instance.GetImage("Button" + mapping.Buttons[0]);
        }

        private bool IsDown(HashSet<string> downSet, string name)
        {
            return downSet.Contains(name) || (aliases.TryGetValue(name, out string target) && IsDown(downSet, target));
        }
    }
}
