using System;

namespace PixelEngine
{
    /// <summary>
    /// Small math helpers.
    /// </summary>
    public static class PixUtil
    {
        /// <summary>
        /// Returns the value lerp of the way from start to end.
        /// </summary>
        public static float Lerp(float start, float end, float lerp)
        {
            return start + (end - start) * lerp;
        }

        /// <summary>
        /// Clamps a value to the range 0 to 1.
        /// </summary>
        public static float Saturate(float value)
        {
            return Math.Min(Math.Max(value, 0), 1);
        }

        /// <summary>
        /// The remainder of value / divisor, never negative: Mod(-1, 5) is 4.
        /// </summary>
        public static int Mod(int value, int divisor)
        {
            return ((value % divisor) + divisor) % divisor;
        }

        /// <summary>
        /// The smallest power of two that is at least value: 12 gives 16, 16 gives 16.
        /// </summary>
        public static int GetNextPowerOfTwo(int value)
        {
            int power = 1;
            while (power < value)
            {
                power <<= 1;
            }
            return power;
        }
    }
}
