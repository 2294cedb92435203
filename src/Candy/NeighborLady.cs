/*
 * Configures the second neighbour for TreatGiver.GiveCandy, which replaces #costume# in each
 * template with the name GetCostumeName returns and then plays her hand-out animation.
 */
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The second neighbour, who comes to her side door to hand out candy.
    /// </summary>
    public class NeighborLady : TreatGiver
    {
        public NeighborLady()
        {
            Name = "Neighbor";
            LookAtString = "She's the nicest lady\non the street.";
            Animation = new PixAnimation("NeighborLady");
            Animation.AddSequence("Wait", new int[] { 0 }, 0, false);
            Animation.AddSequence("GiveCandyLeft", new int[] { 0, 1 }, 1, true);
            // GiveCandy plays this mirrored sequence when the player stands to her right, and
            // GiveCandyLeft otherwise.
            Animation.AddSequenceMirrorX("GiveCandyRight", "GiveCandyLeft");
            CostumeTextTemplate1 = "Oh my, what a\nlovely #costume#!";
            CostumeTextTemplate2 = "And a #costume#!\nHow adorable!";
            Depth = .296f;
        }

        /// <summary>
        /// Calls costumes by their plain Name, not the PeabodyName the base class uses.
        /// </summary>
        protected override string GetCostumeName(Costume costume)
        {
            return costume.Name;
        }
    }
}
