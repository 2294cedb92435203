using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The light at an hour of the day: the sky's colour at the top and at the horizon, and how
    /// bright the outdoors is (1 full daylight).
    /// </summary>
    public class TimeOfDayColor
    {
        /// <summary>
        /// Gets the hour, from 0 to 24.
        /// </summary>
        public float Hour { get; private set; }

        /// <summary>
        /// Gets the colour of the sky high above.
        /// </summary>
        public PixColor SkyColor { get; private set; }

        /// <summary>
        /// Gets the colour of the sky at the horizon.
        /// </summary>
        public PixColor HorizonColor { get; private set; }

        /// <summary>
        /// Gets the brightness outdoors, from 0 to 1.
        /// </summary>
        public float LightLevel { get; private set; }

        public TimeOfDayColor(float hour, PixColor skyColor, PixColor horizonColor, float lightLevel)
        {
            Hour = hour;
            SkyColor = skyColor;
            HorizonColor = horizonColor;
            LightLevel = lightLevel;
        }

        /// <summary>
        /// The light part way from this hour to a later one; lerp 0 gives this one.
        /// </summary>
        public TimeOfDayColor LerpTo(TimeOfDayColor end, float lerp)
        {
            return new TimeOfDayColor(Hour + (end.Hour - Hour) * lerp, SkyColor.LerpTo(end.SkyColor, lerp),
                HorizonColor.LerpTo(end.HorizonColor, lerp), LightLevel + (end.LightLevel - LightLevel) * lerp);
        }
    }
}
