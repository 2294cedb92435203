using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The stray cat that Mr. Pickles chases; scenes walk it about with GoToX.
    /// </summary>
    public class StrayCat : BehavingActor
    {
        public StrayCat()
        {
            Name = "Stray Cat";
            LookAtString = "A scruffy stray cat.";
            Animation = new PixAnimation("StrayCat");
            Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Depth = .297f;
            RunSpeed = 700 * PixGame.PixelScale;
        }
    }
}
