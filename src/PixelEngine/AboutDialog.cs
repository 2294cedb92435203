namespace PixelEngine
{
    /// <summary>
    /// What the game's about box tells.
    /// </summary>
    public static class AboutDialog
    {
        /// <summary>
        /// Gets or sets the game's name, version and copyright, shown in the about box.
        /// </summary>
        public static string GameNameAndVersion { get; set; }
    }
}
