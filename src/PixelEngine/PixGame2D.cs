namespace PixelEngine
{
    /// <summary>
    /// A game played in a 2D scene.
    /// </summary>
    public class PixGame2D : PixGame
    {
        /// <summary>
        /// Gets the running 2D game.
        /// </summary>
        public static new PixGame2D Instance => (PixGame2D)PixGame.Instance;

        /// <summary>
        /// Gets or sets how fast the scene's camera pans in X, in pixels per second.
        /// </summary>
        public float CameraDX
        {
            get { return ((PixScene2D)Scene).CameraDX; }
            set { ((PixScene2D)Scene).CameraDX = value; }
        }

        /// <summary>
        /// Creates the game and its window at the given screen size.
        /// </summary>
        public PixGame2D(int screenWidth, int screenHeight) : base(screenWidth, screenHeight)
        {
        }
    }
}
