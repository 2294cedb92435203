namespace PixelEngine
{
    /// <summary>
    /// A world of objects that a game state updates and draws.
    /// </summary>
    public class PixScene
    {
        /// <summary>
        /// Updates the scene once a frame.
        /// </summary>
        public virtual void Update(float secondsElapsed)
        {
        }

        /// <summary>
        /// Draws the scene.
        /// </summary>
        public virtual void Draw()
        {
        }
    }
}
