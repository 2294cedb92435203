namespace PixelEngine
{
    /// <summary>
    /// A state of the game, such as a logo, the game itself or a menu. PixGame keeps states by
    /// name, starts a state when it becomes current and stops it when it is left.
    /// </summary>
    public class PixGameState
    {
        /// <summary>
        /// Called when the state becomes current.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Called when the state is left.
        /// </summary>
        public virtual void Stop()
        {
        }

        /// <summary>
        /// Updates the state once a frame while it is the top state and the game is not paused.
        /// </summary>
        public virtual void Update(float secondsElapsed)
        {
        }

        /// <summary>
        /// Draws the state.
        /// </summary>
        public virtual void Draw()
        {
        }
    }
}
