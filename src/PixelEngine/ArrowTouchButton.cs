namespace PixelEngine
{
    /// <summary>
    /// A button for touch and mouse around a child such as an arrow image: a tap on it presses
    /// its input, so the input's WasPressed and then WasClicked come true as from the key or pad.
    /// </summary>
    public class ArrowTouchButton : UIElementWrapper
    {
        private string inputName;

        public ArrowTouchButton(string inputName)
        {
            this.inputName = inputName;
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            if (gesture.GestureType == EGestureType.Tap)
            {
                PixGame.InputManager.Press(inputName);
                return true;
            }
            return base.HandleGesture(gesture);
        }
    }
}
