namespace PixelEngine
{
    /// <summary>
    /// Sizes for touch controls, which must stay big enough to hit on large screens.
    /// </summary>
    public static class ScalableUI
    {
        /// <summary>
        /// Gets whether the screen is small (under 480 pixels high).
        /// </summary>
        public static bool IsSmall => PixGame.Instance.ScreenHeight < 480;

        /// <summary>
        /// Gets how much touch control images are enlarged: 1 on a small screen, else 2.
        /// </summary>
        public static int Scale => IsSmall ? 1 : 2;
    }
}
