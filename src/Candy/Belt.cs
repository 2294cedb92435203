/*
 * A tool belt wardrobe item that starts out of NPC reach. It changes its look-at text once it has
 * been dropped.
 */
using PixelEngine;

namespace Candy
{
    public class Belt : WardrobeItem
    {
        public Belt() : base("LeatherBelt")
        {
            Name = "Leather Tool Belt";
            ShortName = "Belt";
            NPCCanPickup = false;
        }

        /// <summary>
        /// True until the first Drop. It picks which look-at line is shown.
        /// </summary>
        private bool isUnderBed = true;
        public override string LookAtString
        {
            get
            {
                if (isUnderBed)
                    return "My brother likes to pretend that Tool Belt\nis a holster... He's quite good at pretending.";
                else
                    return "It's a Tool Belt, but my brother\nlikes to pretend it's a holster.";
            }
        }

        /// <summary>
        /// Any drop switches to the second look-at line and lets NPCs pick the belt up from then
        /// on. The base drop runs after that.
        /// </summary>
        public override bool Drop(AdventureLib.RoomObject entity, bool useMomentum)
        {
            isUnderBed = false;
            NPCCanPickup = true;
            return base.Drop(entity, useMomentum);
        }
    }
}
