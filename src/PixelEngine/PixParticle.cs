namespace PixelEngine
{
    /// <summary>
    /// One live particle of a particle system. Positions and velocities are in world pixels.
    /// </summary>
    public class PixParticle
    {
        /// <summary>
        /// Position.
        /// </summary>
        public float X, Y;

        /// <summary>
        /// Velocity in pixels per second.
        /// </summary>
        public float DX, DY;

        /// <summary>
        /// The colour the particle is drawn with.
        /// </summary>
        public PixColor Color;

        /// <summary>
        /// Opacity from 0 to 1, scaling the colour's own alpha when drawn.
        /// </summary>
        public float Alpha;

        /// <summary>
        /// The z-order the particle is drawn at.
        /// </summary>
        public float Depth;

        /// <summary>
        /// The floor the particle lands on, taken from its type when it is emitted.
        /// </summary>
        public float BaseY;

        /// <summary>
        /// The particle's whole life and the seconds left of it.
        /// </summary>
        public float Duration, TimeLeft;

        /// <summary>
        /// The type that moves the particle.
        /// </summary>
        public SimplePhysicsParticle Type;
    }
}
