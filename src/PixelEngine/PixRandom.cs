using System;

namespace PixelEngine
{
    /// <summary>
    /// The game's random number source (PixGame.Random).
    /// </summary>
    public class PixRandom
    {
        private Random random = new Random();

        /// <summary>
        /// A float from 0 (inclusive) to 1 (exclusive).
        /// </summary>
        public float Next()
        {
            return (float)random.NextDouble();
        }

        /// <summary>
        /// An int from 0 (inclusive) to max (exclusive); 0 when max is 0.
        /// </summary>
        public int Next(int max)
        {
            return random.Next(max);
        }
    }
}
