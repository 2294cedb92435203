/*
 * A family painting that rests on its normal frame and now and then plays a short wink sequence
 * before returning to normal.
 */
using AdventureLib;
using PixelEngine;
using System;

namespace Candy
{
    public class PaintingFamily : RoomObject
    {
        public PaintingFamily()
        {
            Animation = new PixAnimation("PaintingFamily");
            Animation.AddSequence("Normal", new int[] { 0 }, 0f, false);
            // A six-frame sequence at speed 8 that alternates between the normal and wink frames.
            Animation.AddSequence("Wink", new int[] { 1, 0, 0, 1, 1, 0 }, 8f, false);
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            Animation.PlaySequence("Normal");
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // A wink starts only when the random draw falls below 0.0001 and the normal sequence
            // is showing, so a wink never restarts itself mid-play.
            if (PixGame.Random.Next() < 0.0001f && Animation.CurrentSequence.Name == "Normal")
                Animation.PlaySequence("Wink", 0f, true);
        }
    }
}
