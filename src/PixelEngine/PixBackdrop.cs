using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PixelEngine
{
	/// <summary>
	/// A drawable that is infinitely tiled and parallaxes on the X and Y axis.
	/// A backdrop defines the graphics source rectangle and then subsequently affects its look by tiling graphics and moving according to parallax amount.
	/// 
	/// Use SetScreenRectangle to set the size and scroll of the Backdrop
	/// </summary>
	public class PixBackdrop : PixDrawable
	{
		/// <summary>
		/// Gets or sets an additional offset parameter that can be applied to this parallaxed object
		/// </summary>
		public float YOffset { get; set; }
		public override PixImage Image
		{
			get
			{
				return base.Image;
			}
			set
			{
				// The base setter first sizes the source rectangle to the image. The line below
				// then widens it to the whole screen, which is the area the backdrop tiles.
				base.Image = value;
				// Modifying the image updates the src rect
				SrcRectangle = new Rectangle(0, 0, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight);
			}
		}
		/// <summary>
		/// If set to true, don't scroll relative to the camera
		/// </summary>
		public bool IsAbsolute
		{
			get { return isAbsolute; }
			set { isAbsolute = value; }
		}

		public float Parallax
		{
			get { return parallax; }
			
			set { parallax = value; }
		}

		private bool isAbsolute;
		private float parallax = 1;

		/// <summary>
		/// Setup a Backdrop using the specified image.
		/// </summary>
		/// <param name="backdropImage"></param>
		public PixBackdrop(PixImage backdropImage)
		{
			// Set to the z-most layer so it's drawn before the rest of our stuff
			this.Image = backdropImage;
			DrawAbsolute = true;
			// Drawables default to depth 0.5, so 0.99 puts the backdrop behind them.
			Depth = 0.99f;
			SrcRectangle = new Rectangle(0, 0, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight);
		}

		/// <summary>
		/// Define the on screen rectangle that is rendered by the backdrop. This defines the position
		/// and the area that is rendered.
		/// 
		/// </summary>
		public void SetScreenRectangle(Rectangle rectangle)
		{
			X = rectangle.X;
			Y = rectangle.Y;
			// The width and height set here are kept by Update, which only moves X and Y. The
			// SrcRectangle setter also resizes the collision box.
			SrcRectangle = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
		}

		public override void Update(float secondsElapsed)
		{
			if (!isAbsolute && Scene is PixPixelScene)
			{
				// YOffset is added before scaling, so it is scaled too. With parallax 0.5, CameraX
				// 200 gives source X 100, and YOffset 20 shifts by 10.
				SrcRectangle = new Rectangle((int)(Scene.CameraX * parallax),
											(int)((Scene.CameraY + YOffset) * parallax),
											SrcRectangle.Width, SrcRectangle.Height);
			}
		}

		public override void Draw()
		{
			if (Visible)
			{
				// Adding the camera keeps the backdrop fixed on screen. Scrolling comes only from
				// the source rectangle offset.
				graphicsContext.DrawImageTiled(Image, (int)X + (int)Scene.CameraX,(int)Y + (int)Scene.CameraY, Depth, ref srcRectangle, Color, Scale);
			}
		}

	}
}
