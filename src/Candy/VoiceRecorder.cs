/*
 * A voice recorder whose recording UI is shown while the player holds it. A successful pickup by
 * the player opens the UI, and dropping it or putting it into a container closes the UI.
 */
using PixelEngine;

namespace Candy
{
    public class VoiceRecorder : WardrobeItem
    {
        public VoiceRecorder() : base("VoiceRecorder")
        {
            Name = "Voice Recorder";
        }

        /// <summary>
        /// Returns this only when the base pickup succeeds. Pickups by non-players do not show the
        /// UI.
        /// </summary>
        public override AdventureLib.InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            if (base.Pickup(entity, playSound) != null)
            {
                if (entity is AdventureLib.AdventurePlayer)
                    InGame.Instance.ShowRecordUI();
                return this;
            }
            return null;
        }

        public override bool Drop(AdventureLib.RoomObject entity, bool useMomentum)
        {
            InGame.Instance.HideRecordUI();
            return base.Drop(entity, useMomentum);
        }

        /// <summary>
        /// The UI is hidden only when the base accepts the container.
        /// </summary>
        public override bool CanPutInContainer(AdventureLib.ItemContainer container)
        {
            if (base.CanPutInContainer(container))
            {
                InGame.Instance.HideRecordUI();
                return true;
            }
            return false;
        }
    }
}
