namespace PixelEngine
{
    /// <summary>
    /// A labelled button for an input mapping: it shows the label, after the input's pad button
    /// when a controller is the primary input, on a dark background. Clicking it presses the input.
    /// </summary>
    public class DialogButton : ArrowTouchButton
    {
        public DialogButton(string inputName, string label) : base(inputName)
        {
            BackgroundColor = new PixColor(0, 0, 0, 0.5f);
            HorizontalStack content = new HorizontalStack() { HorizontalPadding = PixUI.DefaultScale * 2, VerticalPadding = PixUI.DefaultScale };
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                content.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage(inputName)) { VerticalAlignment = EVerticalAlignment.Center });
            }
            content.Children.Add(new TextBlock(label) { VerticalAlignment = EVerticalAlignment.Center, HorizontalPadding = PixUI.DefaultScale });
            Child = content;
        }
    }
}
