using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The girl in the closing scene, eating candy by the bowl and then asleep.
    /// </summary>
    public class GirlEatingCandy : RoomObject
    {
        public static GirlEatingCandy Instance { get; private set; }

        public GirlEatingCandy()
        {
            Instance = this;
            Animation = new PixAnimation("GirlEatingCandy");
            Animation.AddSequence("EatCandyRight", new int[] { 0, 1 }, 2, true);
            Animation.AddSequence("SleepRight", new int[] { 2 }, 0, false);
            Depth = .3f;
        }
    }
}
