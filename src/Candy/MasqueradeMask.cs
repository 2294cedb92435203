/*
 * A mask item that starts out of NPC reach. The most recently constructed instance is recorded in
 * the static Instance property.
 */
using PixelEngine;

namespace Candy
{
    public class MasqueradeMask : WardrobeItem
    {
        public static MasqueradeMask Instance { get; set; }

        public MasqueradeMask() : base("Mask")
        {
            Instance = this;
            Name = "Masquerade Mask";
            ShortName = "Mask";
            LookAtString = "I'm not sure if it's supposed\nto be a bat or a cat.";
            NPCCanPickup = false;
        }
    }
}
