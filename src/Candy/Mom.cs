using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Mom on her feet, walking the living room to hand candy out at the door; LivingRoom drives
    /// her through her FindObject behaviour.
    /// </summary>
    public class Mom : BehavingActor
    {
        /// <summary>
        /// Set when a trick-or-treater runs off before getting candy, so Mom asks why instead of
        /// handing it out.
        /// </summary>
        public static bool TreatusInterruptus { get; set; }

        public Mom()
        {
            Name = "Mom";
            LookAtString = "Mom loves handing out\ncandy to the kids.";
            Animation = new PixAnimation("Mom");
            Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.AddSequence("GiveCandy", new int[] { 2, 3 }, 2, true);
            Depth = .29f;
            AddBehavior("FindObject", new FindObjectBehavior());
        }
    }
}
