namespace PixelEngine
{
    /// <summary>
    /// A button for touch and mouse around a child such as an arrow image: a tap on it presses
    /// its input, so the input's WasPressed and then WasClicked come true as from the key or pad.
    /// </summary>
    public class ArrowTouchButton : UIElementWrapper
    {
        /// <summary>
        /// Gets the name of the input mapping the button presses.
        /// </summary>
        public string InputName { get; private set; }

        public ArrowTouchButton(string inputName)
        {
            InputName = inputName;
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            if (gesture.GestureType == EGestureType.Tap)
            {
                PixGame.InputManager.Press(InputName);
                return true;
            }
            return base.HandleGesture(gesture);
        }
    }
}
