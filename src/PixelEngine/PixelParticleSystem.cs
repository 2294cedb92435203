using System.Collections;
using Microsoft.Xna.Framework; // Rectangle
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
	/// <summary>
	/// Each particle is drawn as a drawPixelSize square tinted with the particle's colour.
	/// </summary>
	public class PixelParticleSystem : PixParticleSystem
	{
		protected int drawPixelSize;
		private Rectangle destRect;

		/// <summary>
		/// 0 emits every opaque sampled pixel. N emits only every Nth one; for example, 3 emits the
		/// opaque pixels counted 0, 3, 6 and so on.
		/// </summary>
		public int MaskEmitSkip { get; set; }

		public PixelParticleSystem(int drawPixelSize, int initialParticleCount)
			: this(drawPixelSize, initialParticleCount, PixGame.Instance.SingleWhitePixelImage)
		{ }

		public PixelParticleSystem(int drawPixelSize, int initialParticleCount, PixImage particleImage)
			: base(particleImage, drawPixelSize, drawPixelSize, initialParticleCount)
		{
			this.drawPixelSize = drawPixelSize;

			MaskEmitSkip = 0;
		}

		public void MakeSingleDepth(bool drawInBackground)
		{
		}

		public void EmitFromMask(string particleType, float emitX, float emitY, float depth, PixMask mask, int imagePixelSize, int width, int height)
		{
			EmitFromMask(particleType, emitX, emitY, 0, 0, depth, mask, imagePixelSize, width, height);
		}

		public void EmitFromMask(string particleType, float emitX, float emitY, float dx, float dy, float depth, PixMask mask, int imagePixelSize, int width, int height)
		{
			int idx = 0;
			// The mask is sampled every imagePixelSize pixels along both axes, and the sample's
			// mask coordinates are also its offset from emitX and emitY.
			for (int y = 0; y < height; y += imagePixelSize) //Emit every row.
			{
				for (int x = 0; x < width; x += imagePixelSize) //Emit every column in each row.
				{
					PixColor pixel = mask.GetPixel(x, y);
					if (pixel.A > 0)
					{
						if (MaskEmitSkip == 0 || (idx % MaskEmitSkip == 0))
						{
							Emit(particleType, emitX + x, emitY + y, dx, dy, depth, pixel);
						}
						// idx counts opaque pixels only, so the skip pattern ignores transparent
						// gaps.
						++idx;
					}
				}
			}
		}

		/// <summary>
		/// Emit a particle from a specific point in the index array mask.
		/// </summary>
		/// <param name="maskX">The x coordinate of the mask to derive the color of the particle at this time. The position of the emitted particle is NEVER derived from this mask.</param>
		/// <param name="maskY">The y coordinate of the mask to derive the color of the particle at this time. The position of the emitted particle is NEVER derived from this mask.</param>
		/// <param name="emitX">The x position to emit the particle at.</param>
		/// <param name="emitY">The y position to emit the particle at.</param>
		/// <param name="dx">The x velocity of emitted particle.</param>
		/// <param name="dy">The y velocity of emitted particle.</param>
		/// <param name="depth">The depth of the particle.</param>
		/// <param name="mask">The mask that the particle is emitted from.</param>
		/// <returns>Whether or not a particle was actually emitted from the mask.</returns>
		public bool EmitSinglePixelFromMask(string particleType, int maskX, int maskY, float emitX, float emitY, float dx, float dy, float depth, PixMask mask)
		{
			PixColor pixel = mask.GetPixel(maskX, maskY);
			if (pixel.A > 0)
			{
				Emit(particleType, emitX, emitY, dx, dy, depth, pixel);
				return true;
			}
			return false;
		}

		public void EmitFromBitArray(string particleType, PixColor color, float emitX, float emitY, float depth, BitArray mask, int imagePixelSize, int width, int height)
		{
			EmitFromBitArray(particleType, color, emitX, emitY, 0, 0, depth, mask, imagePixelSize, width, height);
		}

		/// <summary>
		/// The bit array holds one bit per sampled cell in row-major order, including empty cells.
		/// For example, width 10 with imagePixelSize 4 samples x = 0, 4, 8, which is 3 bits per
		/// row.
		/// </summary>
		public void EmitFromBitArray(string particleType, PixColor color, float emitX, float emitY, float dx, float dy, float depth, BitArray mask, int imagePixelSize, int width, int height)
		{
			int idx = 0;
			for (int y = 0; y < height; y += imagePixelSize) //Emit every row.
			{
				for (int x = 0; x < width; x += imagePixelSize) //Emit every column in each row.
				{
					if (mask[idx])
					{
						Emit(particleType, emitX + x, emitY + y, dx, dy, depth, color);
					}
					++idx;
				}
			}
		}

		public override void Draw()
		{
			Pix2DGraphicsContext ctx = (PixGame.Instance.Scene as PixScene2D).GraphicsContext;
			PixColor c;
			foreach (PixParticle particle in activeParticles)
			{
				destRect = new Rectangle((int)particle.X, (int)particle.Y, drawPixelSize, drawPixelSize);
				c = particle.Color;
				// The particle's fade scales the colour's own alpha. For example, A 200 at Alpha
				// 0.5 draws at 100.
				c.A = (byte)(c.A * particle.Alpha);
				ctx.DrawRectangle(ref destRect, particle.Depth, c);
			}
		}
	}
}
