using Microsoft.Xna.Framework.Audio;

namespace PixelEngine
{
    /// <summary>
    /// A playing sound that can be changed or stopped while it plays.
    /// </summary>
    public class PixSoundInstance
    {
        private SoundEffectInstance instance;

        /// <summary>
        /// Wraps a sound effect instance.
        /// </summary>
        public PixSoundInstance(SoundEffectInstance instance)
        {
            this.instance = instance;
        }

        /// <summary>
        /// Sets the volume, from 0 (silent) to 1.
        /// </summary>
        public void SetVolume(float volume)
        {
            instance.Volume = volume;
        }

        /// <summary>
        /// Stops the sound at once.
        /// </summary>
        public void Stop()
        {
            instance.Stop();
        }
    }
}
