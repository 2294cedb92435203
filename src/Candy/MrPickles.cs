using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Mr. Peabody's dog. He wanders his yard until he runs off after the stray cat; found again,
    /// he follows the player home.
    /// </summary>
    public class MrPickles : BehavingActor
    {
        /// <summary>
        /// The newest dog; each stage of the chase makes a new one.
        /// </summary>
        public static MrPickles Instance { get; private set; }

        public bool IsFollowingPlayer { get; set; }

        public MrPickles()
        {
            Instance = this;
            Name = "Mr. Pickles";
            LookAtString = "It's Mr. Peabody's dog,\nMr. Pickles.";
            Animation = new PixAnimation("MrPickles");
            Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.AddSequence("GetCat", new int[] { 2, 3 }, 4, true);
            Depth = .295f;
            RunSpeed = 600 * PixGame.PixelScale;
            // Doors let him follow the player through the gates.
            CanOpenDoors = true;
            SayTextBucket = new RandomBucket<string>()
                .Add("Woof!")
                .Add("Arf! Arf!")
                .Add("Ruff!");

            AddBehavior("Idle", new ActorBehavior());
            AddBehavior("FollowAndTalk", new FollowAndTalkBehavior());
            AddBehavior("Wander", new WanderBehavior());
            ((WanderBehavior)GetBehavior("Wander")).DoTimer = false;
        }

        /// <summary>
        /// Wanders for good without leaving the room.
        /// </summary>
        public void StartWander()
        {
            CanOpenDoors = false;
            Animation.PlaySequence("Stand");
            ClearBehaviors();
            ((WanderBehavior)GetBehavior("Wander")).StartWander();
        }
    }
}
