using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The family cat. Petting her gets a purr or a meow, which the voice recorder can catch.
    /// </summary>
    public class Snowball : Speaker
    {
        private bool meow;

        public static Snowball Instance { get; private set; }

        public Snowball()
        {
            Instance = this;
            Name = "Snowball";
            ActionString = "Pet Snowball";
            LookAtString = "It's our cat, Snowball.";
            Animation = new PixAnimation("Snowball");
            Animation.AddSequence("Sit", new int[] { 0, 1 }, .5f, true);
            Depth = .31f;
        }

        /// <summary>
        /// Purrs and meows in turn.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            SayText(meow ? "Meow!" : "Purrrr...");
            meow = !meow;
            return true;
        }
    }
}
