using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A room object the player can act on. Its sounds are quieter the farther it is from the
    /// player.
    /// </summary>
    public class InteractableEntity : RoomObject
    {
        /// <summary>
        /// Gets or sets how fast the volume falls with horizontal distance, per room width.
        /// </summary>
        public float HorizontalVolumeDecayFactor { get; set; } = 1;

        /// <summary>
        /// Gets or sets how fast the volume falls with vertical distance, per room height.
        /// </summary>
        public float VerticalVolumeDecayFactor { get; set; } = 1;

        /// <summary>
        /// Gets the volume of the object's sounds where the player stands: 1 at the player, half
        /// at one room width away with a decay factor of 1.
        /// </summary>
        public float Volume
        {
            get
            {
                AdventurePlayer player = AdventureGameState.Instance.Player;
                if (player == null)
                {
                    return 1;
                }
                float distance = Math.Abs(player.MidX - MidX) / Room.RoomWidth * HorizontalVolumeDecayFactor
                    + Math.Abs(player.MidY - MidY) / Room.RoomHeight * VerticalVolumeDecayFactor;
                return 1 / (1 + distance);
            }
        }

        public InteractableEntity()
        {
        }

        public InteractableEntity(string imageName)
        {
            InitializeFromSimpleImage(imageName);
        }

        /// <summary>
        /// Plays a sound at the object's volume.
        /// </summary>
        public override void PlaySound(string soundName)
        {
            PixGame.Instance.PlaySound(soundName, Volume);
        }
    }
}
