namespace PixelEngine
{
    /// <summary>
    /// A particle type: the starting values of its particles and how they fall, land and fade.
    /// </summary>
    public class SimplePhysicsParticle
    {
        /// <summary>
        /// Seconds a particle lives, give or take DurationRand.
        /// </summary>
        public float Duration { get; set; }

        /// <summary>
        /// The most the life of one particle differs from Duration.
        /// </summary>
        public float DurationRand { get; set; }

        /// <summary>
        /// Starting velocity, added to the velocity given to Emit.
        /// </summary>
        public float DX { get; set; }

        /// <summary>
        /// Starting vertical velocity, added to the velocity given to Emit.
        /// </summary>
        public float DY { get; set; }

        /// <summary>
        /// The most each velocity component differs from its starting value.
        /// </summary>
        public float VelocityRand { get; set; }

        /// <summary>
        /// Downward acceleration in pixels per second squared.
        /// </summary>
        public float Gravity { get; set; }

        /// <summary>
        /// The floor: a falling particle that reaches it bounces.
        /// </summary>
        public float BaseY { get; set; }

        /// <summary>
        /// The share of the sideways speed kept on each bounce.
        /// </summary>
        public float XRestitution { get; set; }

        /// <summary>
        /// The share of the vertical speed kept (reversed) on each bounce.
        /// </summary>
        public float YRestitution { get; set; }

        /// <summary>
        /// Whether the particle fades out over its life.
        /// </summary>
        public bool Fade { get; set; }

        /// <summary>
        /// Moves a particle on. Returns false once it has used up its life, so it is removed.
        /// </summary>
        public virtual bool UpdateParticle(PixParticle particle, float secondsElapsed)
        {
            particle.TimeLeft -= secondsElapsed;
            if (particle.TimeLeft <= 0)
            {
                return false;
            }
            particle.DY += Gravity * secondsElapsed;
            particle.X += particle.DX * secondsElapsed;
            particle.Y += particle.DY * secondsElapsed;
            if (particle.Y >= particle.BaseY && particle.DY > 0)
            {
                particle.Y = particle.BaseY;
                particle.DY = -particle.DY * YRestitution;
                particle.DX *= XRestitution;
            }
            if (Fade)
            {
                particle.Alpha = particle.TimeLeft / particle.Duration;
            }
            return true;
        }
    }
}
