using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// Emits, moves and draws particles of named types. Particles are kept for reuse once they die.
    /// </summary>
    public class PixParticleSystem : Pix2DLocatableObject
    {
        private Dictionary<string, SimplePhysicsParticle> particleTypes = new Dictionary<string, SimplePhysicsParticle>();
        private Stack<PixParticle> freeParticles = new Stack<PixParticle>();
        private PixImage particleImage;
        private Rectangle srcRectangle;

        /// <summary>
        /// The living particles.
        /// </summary>
        protected List<PixParticle> activeParticles = new List<PixParticle>();

        /// <summary>
        /// Initialize a system whose particles show the top left particleWidth x particleHeight of
        /// an image, with initialParticleCount particles made ahead.
        /// </summary>
        public PixParticleSystem(PixImage particleImage, int particleWidth, int particleHeight, int initialParticleCount)
        {
            this.particleImage = particleImage;
            srcRectangle = new Rectangle(0, 0, particleWidth, particleHeight);
            for (int i = 0; i < initialParticleCount; i++)
            {
                freeParticles.Push(new PixParticle());
            }
        }

        /// <summary>
        /// Registers a particle type under a name, replacing any type of that name.
        /// </summary>
        public void AddParticleType(string name, SimplePhysicsParticle particleType)
        {
            particleTypes[name] = particleType;
        }

        /// <summary>
        /// Emits one particle of a registered type at x,y. Its velocity is dx,dy plus the type's
        /// starting velocity and randomness.
        /// </summary>
        public void Emit(string particleType, float x, float y, float dx, float dy, float depth, PixColor color)
        {
            SimplePhysicsParticle type = particleTypes[particleType];
            PixParticle particle = freeParticles.Count > 0 ? freeParticles.Pop() : new PixParticle();
            particle.Type = type;
            particle.X = x;
            particle.Y = y;
            particle.DX = dx + type.DX + (PixGame.Random.Next() * 2 - 1) * type.VelocityRand;
            particle.DY = dy + type.DY + (PixGame.Random.Next() * 2 - 1) * type.VelocityRand;
            particle.Depth = depth;
            particle.Color = color;
            particle.Alpha = 1;
            particle.BaseY = type.BaseY;
            particle.Duration = particle.TimeLeft = type.Duration + (PixGame.Random.Next() * 2 - 1) * type.DurationRand;
            activeParticles.Add(particle);
        }

        /// <summary>
        /// Moves every particle and removes those that have died.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            for (int i = activeParticles.Count - 1; i >= 0; i--)
            {
                PixParticle particle = activeParticles[i];
                if (!particle.Type.UpdateParticle(particle, secondsElapsed))
                {
                    activeParticles.RemoveAt(i);
                    freeParticles.Push(particle);
                }
            }
        }

        /// <summary>
        /// Draws every particle with the particle image into the current scene.
        /// </summary>
        public override void Draw()
        {
            Pix2DGraphicsContext ctx = (PixGame.Instance.Scene as PixScene2D).GraphicsContext;
            foreach (PixParticle particle in activeParticles)
            {
                PixColor c = particle.Color;
                c.A = (byte)(c.A * particle.Alpha);
                ctx.DrawImage(particleImage, (int)particle.X, (int)particle.Y, particle.Depth, ref srcRectangle, c, 1, SpriteEffects.None);
            }
        }
    }
}
