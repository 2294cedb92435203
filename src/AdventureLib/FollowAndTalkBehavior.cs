using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Follows the player, keeping FollowOffset away, into other rooms too, and now and then says
    /// a line from the actor's SayTextBucket. Unless forced it gives up after a while.
    /// </summary>
    public class FollowAndTalkBehavior : ActorBehavior
    {
        private AdventurePlayer player;
        private float followSeconds;
        private float talkSeconds;

        /// <summary>
        /// Gets or sets how far from the player's middle the actor stops.
        /// </summary>
        public int FollowOffset { get; set; } = PixGame.PixelScale * 15;

        /// <summary>
        /// Gets whether the follow lasts until another behaviour replaces it.
        /// </summary>
        public bool ForceFollow { get; private set; }

        /// <summary>
        /// Follows the player for a while.
        /// </summary>
        public void StartFollow(AdventurePlayer player)
        {
            StartFollow(player, false);
        }

        /// <summary>
        /// Follows the player; a forced follow does not end by itself.
        /// </summary>
        public void StartFollow(AdventurePlayer player, bool forceFollow)
        {
            this.player = player;
            ForceFollow = forceFollow;
            followSeconds = 15 + PixGame.Random.Next() * 15;
            talkSeconds = 3 + PixGame.Random.Next() * 5;
            Actor.PushBehavior(this);
        }

        public override void Update(float secondsElapsed)
        {
            followSeconds -= secondsElapsed;
            if (!ForceFollow && followSeconds <= 0)
            {
                Finish();
                return;
            }
            if (player.Room != Actor.Room)
            {
                if (!Actor.IsGoingToX && !WalkToward(player.Room, Actor.CanOpenDoors) && !ForceFollow)
                {
                    Finish();
                }
                return;
            }
            float gap = player.MidX - Actor.MidX;
            if (Math.Abs(gap) > FollowOffset * 1.5f)
            {
                Actor.GoToX(player.MidX - Math.Sign(gap) * FollowOffset);
            }
            talkSeconds -= secondsElapsed;
            if (talkSeconds <= 0)
            {
                talkSeconds = 5 + PixGame.Random.Next() * 10;
                if (Actor.SayTextBucket != null && Actor.CanSpeak())
                {
                    Actor.SayText(Actor.SayTextBucket.Choose());
                }
            }
        }
    }
}
