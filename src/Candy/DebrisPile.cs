/*
 * Warns the player without blocking them: on every frame where the player's pixels overlap the
 * pile, a half-second line about getting hurt is said again.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class DebrisPile : InteractableEntity
    {
        public DebrisPile() : base("DebrisPile")
        {
            Depth = .19f;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (PixelCollision.CheckCollision(this, InGame.Instance.Player))
            {
                InGame.Instance.Player.SayText("I could get hurt going\nthrough that debris.", .5f);
            }
        }
    }
}
