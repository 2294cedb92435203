using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The brother in the closing scene, eating candy by the bowl and then asleep.
    /// </summary>
    public class BrotherEatingCandy : RoomObject
    {
        public static BrotherEatingCandy Instance { get; private set; }

        public BrotherEatingCandy()
        {
            Instance = this;
            Animation = new PixAnimation("BrotherEatingCandy");
            Animation.AddSequence("EatCandyLeft", new int[] { 0, 1 }, 2, true);
            Animation.AddSequence("SleepLeft", new int[] { 2 }, 0, false);
            Depth = .29f;
        }
    }
}
