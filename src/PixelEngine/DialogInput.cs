using System;

namespace PixelEngine
{
    /// <summary>
    /// One choice of a dialog: the input that picks it, the label of its button, and what it does.
    /// </summary>
    public class DialogInput
    {
        /// <summary>
        /// Gets or sets the label of the button.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the name of the input mapping that picks the choice.
        /// </summary>
        public string ButtonName { get; set; }

        /// <summary>
        /// Gets or sets what the choice does; may be null.
        /// </summary>
        public Action Action { get; set; }

        /// <summary>
        /// Gets or sets whether picking the choice closes the dialog, before Action runs.
        /// </summary>
        public bool CloseOnInput { get; set; }
    }
}
