using System;
using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// A DialogButton for each choice of a dialog, in a stack. When a choice's input is clicked
    /// (or its button), the dialog is closed through CloseAction if the choice says so, then the
    /// choice's Action runs.
    /// </summary>
    public class DialogInputStack : UIElementWrapper
    {
        private DialogInput[] inputs;
        private bool clearPressed;
        private HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Gets or sets what closes the dialog, for choices with CloseOnInput.
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// Fills stack with the choices' buttons. With clearPressed the input is cleared after a
        /// choice is picked, so the same press reaches nothing else.
        /// </summary>
        public DialogInputStack(Dock stack, bool clearPressed, params DialogInput[] inputs)
        {
            this.inputs = inputs;
            this.clearPressed = clearPressed;
            foreach (DialogInput input in inputs)
            {
                stack.Children.Add(new DialogButton(input.ButtonName, input.Text)
                {
                    HorizontalPadding = PixUI.DefaultScale * 2,
                    VerticalPadding = PixUI.DefaultScale
                });
            }
            Child = stack;
        }

        /// <summary>
        /// Picks the first choice whose input was clicked. Only a click pressed while the stack
        /// took input counts, so the release of the key that opened the dialog does not pick.
        /// </summary>
        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);
            foreach (DialogInput input in inputs)
            {
                if (inputManager.WasPressed(input.ButtonName))
                {
                    pressed.Add(input.ButtonName);
                }
                if (inputManager.WasClicked(input.ButtonName) && pressed.Remove(input.ButtonName))
                {
                    if (input.CloseOnInput)
                    {
                        CloseAction();
                    }
                    input.Action?.Invoke();
                    if (clearPressed)
                    {
                        inputManager.ClearPressed();
                    }
                    return;
                }
            }
        }
    }
}
