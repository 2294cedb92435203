/*
 * Configures the first neighbour for TreatGiver.GiveCandy: his look, animations and the two
 * remarks, on the girl's costume and then the brother's.
 */
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The first neighbour, who comes to his green door to hand out candy.
    /// </summary>
    public class NeighborMan : TreatGiver
    {
        public NeighborMan()
        {
            Name = "Neighbor";
            LookAtString = "He's always happy\nto see us.";
            Animation = new PixAnimation("NeighborMan");
            Animation.AddSequence("Wait", new int[] { 0 }, 0, false);
            Animation.AddSequence("GiveCandyLeft", new int[] { 0, 1 }, 1, true);
            Animation.AddSequenceMirrorX("GiveCandyRight", "GiveCandyLeft");
            // #costume# is swapped for the result of GetCostumeName; the second template is filled
            // with the brother's costume.
            CostumeTextTemplate1 = "Well, look at you!\nA #costume#!";
            CostumeTextTemplate2 = "And a scary #costume#, too!";
            Depth = .296f;
        }

        /// <summary>
        /// Gives the costume's real Name instead of the base class's PeabodyName.
        /// </summary>
        protected override string GetCostumeName(Costume costume)
        {
            return costume.Name;
        }
    }
}
