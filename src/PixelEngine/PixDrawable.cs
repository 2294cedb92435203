using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PixelEngine
{
    /// <summary>
    /// A drawable object. Derives from Pix2DCollidableObject for collision detection in either overlap or precise mode
    /// </summary>
    public class PixDrawable : Pix2DCollidableObject
    {
        private PixColor color = PixColor.White;
        private bool visible = true;
        private float scale = 1;

        private PixImage image;

        protected Rectangle srcRectangle;

        /// <summary>
        /// Assigned only in SetScene. Draw before SetScene dereferences null.
        /// </summary>
        protected Pix2DGraphicsContext graphicsContext;
        /// <summary>
        /// Gets or sets the z-order
        /// </summary>
        [XmlIgnore]
        public virtual float Depth { get; set; }

        /// <summary>
        /// Gets or sets whether to draw this element relative to the camera. (false) or absolutely regardless of the camera (true)
        /// </summary>
        public bool DrawAbsolute { get; set; }

        /// <summary>
        /// Gets or sets whether this object is visible
        /// </summary>
        [XmlIgnore]
        public bool Visible { get => visible; set => visible = value; }

        /// <summary>
        /// Gets or sets the image that is drawn by this object.
        /// </summary>
        [XmlIgnore]
        public virtual PixImage Image
        {
            get
            {
                return image;
            }
            set
            {
                // The old size is captured before the swap to decide whether the source rectangle
                // survives. A same-size image keeps a sprite-sheet sub-rectangle.
                float lastWidth = 0;
                float lastHeight = 0;
                if (image != null)
                {
                    lastWidth = image.Width;
                    lastHeight = image.Height;
                }
                image = value;
                if (image == null)
                {
                    // With no image the object has zero size and an empty source rectangle.
                    width = height = 0;
                    srcRectangle = Rectangle.Empty;
                }
                else
                {
                    // Collision size is the full image times scale. For example, a 16x16 image at
                    // scale 2 gives 32x32.
                    width = image.Width * scale;
                    height = image.Height * scale;
                    // If the image changes which results in a size that is different than the one before, update the src rectangle to match
                    // This also takes into account the initialization scenario
                    if (lastWidth != image.Width || lastHeight != image.Height)
                    {
                        srcRectangle = new Rectangle(0, 0, image.Width, image.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the scale amount.
        /// </summary>
        [XmlIgnore]
        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                float lastScale = scale;
                scale = value;
                if (image != null)
                {
                    // Rescales the existing size rather than recomputing it, so a size set through
                    // SrcRectangle keeps its proportions. Going from width 32 at scale 2 to scale
                    // 4 gives 64. The previous scale must be non-zero.
                    float scaleRatio = scale / lastScale;
                    width *= scaleRatio;
                    height *= scaleRatio;
                }
            }
        }

        /// <summary>
        /// Gets or sets the source rectangle used when rendering the image
        /// Changing the width or height of this rectangle modifies the width and height attributes as well
        /// </summary>
        [XmlIgnore]
        public Rectangle SrcRectangle
        {
            get
            {
                return srcRectangle;
            }
            set
            {
                srcRectangle = value;
                // Collision size follows the source rectangle. A 16x16 rectangle at scale 2 gives
                // 32x32.
                width = srcRectangle.Width * scale;
                height = srcRectangle.Height * scale;
            }
        }
        /// <summary>
        /// Gets or sets the mirroring amount (horizontal/vertical flip)
        /// </summary>
        [XmlIgnore]
        public SpriteEffects SpriteEffects { get; set; }
        /// <summary>
        /// Gets or sets the color which is used to tint the object when being rendered.
        /// </summary>
        [XmlIgnore]
        public PixColor Color { get => color; set => color = value; }

        /// <summary>
        /// Initialize a PixDrawable with no image.
        /// </summary>
        public PixDrawable()
        {
            // Backdrops override this default with 0.99 so they draw behind.
            Depth = 0.5f;
        }

        /// <summary>
        /// Initialize this PixDrawable with the specified image.
        /// </summary>
        /// <param name="imageName">An image resource name to load the image from</param>
        public PixDrawable(string imageName)
            : this(PixGame.Instance.GetImage(imageName))
        {
        }

        /// <summary>
        /// Initialize this PixDrawable with the given image
        /// </summary>
        public PixDrawable(PixImage image) : this()
        {
            this.Image = image;
        }

        /// <summary>
        /// Set the object's scene and take the graphics context from it
        /// </summary>
        /// <param name="scene"></param>
        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            // The scene must be a PixScene2D, since Scene is cast with `as` and a null result
            // would be dereferenced here.
            graphicsContext = Scene.GraphicsContext;
        }

        /// <summary>
        /// Sets the source rectangle to match the image size and sets the width/height of the object as well
        /// </summary>
        public void ClearSrcRectangle()
        {
            if (Image != null)
            {
                width = Image.Width * scale;
                height = Image.Height * scale;
                SrcRectangle = new Rectangle(0, 0, Image.Width, Image.Height);
            }
        }

        /// <summary>
        /// Used by entities to set the image to a sub-image while keeping the original width and height the same
        /// </summary>
        public void SetImageWithoutResizing(PixImage image)
        {
            // Skips the Image setter, so width, height and srcRectangle keep their current values.
            this.image = image;
        }

        /// <summary>
        /// Generates a collision mask from the drawable image's displayed rectangle
        /// </summary>
        public void GenerateCollisionMaskFromImage()
        {
            GenerateCollisionMaskFromImage(Image);
        }

        /// <summary>
        /// Generates a collision mask from a specified image. This is used by entities to
        /// create a collision mask for a sub-rectangle of an image.
        /// </summary>
        public void GenerateCollisionMaskFromImage(PixImage maskImage)
        {
            mask = new PixMask(maskImage);
        }


        /// <summary>
        /// Draw the object if visible
        /// </summary>
        public override void Draw()
        {
            if (!visible)
            {
                return;
            }
            if (DrawAbsolute)
            {
                // Adding the camera position cancels camera scrolling, so the object holds its
                // place on screen.
                graphicsContext.DrawImage(Image, ( int ) X + ( int ) Scene.CameraX, ( int ) Y + ( int ) Scene.CameraY, Depth, ref srcRectangle, color, scale, SpriteEffects);

            }
            else
            {
                graphicsContext.DrawImage(Image, ( int ) X, ( int ) Y, Depth, ref srcRectangle, color, scale, SpriteEffects);
            }
        }
    }
}
