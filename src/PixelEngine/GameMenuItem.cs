using System;

namespace PixelEngine
{
    /// <summary>
    /// An entry of a GameMenu.
    /// </summary>
    public class GameMenuItem
    {
        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether choosing the entry closes the menu.
        /// </summary>
        public bool ExitOnSelect { get; set; }

        /// <summary>
        /// Gets or sets what runs when the entry is chosen, before the menu closes; may be null.
        /// </summary>
        public Action SelectAction { get; set; }

        /// <summary>
        /// Gets or sets what runs after the menu has closed, with ExitOnSelect; may be null.
        /// </summary>
        public Action AfterExitAction { get; set; }
    }
}
