using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A filled, coloured rectangle drawn from DestRectangle.
    /// </summary>
    public class PixRectangle : Pix2DCollidableObject
    {
        /// <summary>
        /// Independent of X, Y, Width and Height, so setting it does not move BoundingBox.
        /// </summary>
        private Rectangle destRectangle;

        // Cache a rectangle to use instead of making one each frame in
        // the draw
        private Rectangle absRect;

        /// <summary>
        /// Gets the scene
        /// </summary>
        [XmlIgnore]
        public new PixScene2D Scene => base.Scene;

        /// <summary>
        /// Gets or sets the object's Depth value
        /// </summary>
        [XmlIgnore]
        public float Depth { get; set; }

        /// <summary>
        /// Gets or sets the object's Color
        /// </summary>
        [XmlIgnore]
        public PixColor Color { get; set; }

        /// <summary>
        /// Gets or sets whether this object is visible or not.
        /// </summary>
        [XmlIgnore]
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets whether to draw this rectangle relative to the camera, or not.
        /// </summary>
        [XmlIgnore]
        public bool DrawAbsolute { get; set; }

        /// <summary>
        /// Gets the destination rectangle
        /// </summary>
        [XmlIgnore]
        public Rectangle DestRectangle
        {
            get
            {
                return destRectangle;
            }
            set
            {
                destRectangle = value;
            }
        }
        public PixRectangle()
        {
            Visible = true;
            // Color is left at its default of all channels zero, which is transparent, until set.
            Depth = 0.5f;
        }



        public PixRectangle(Rectangle destRect, PixColor color) : this()
        {
            DestRectangle = destRect;
            Color = color;
        }

        /// <summary>
        /// Draws the rectangle
        /// Relative to the camera, unless DrawAbsolute is set.
        /// </summary>
        public override void Draw()
        {
            if (!Visible)
            {
                return;
            }
            if (DrawAbsolute)
            {
                // Adding the camera position keeps the rectangle fixed on screen. A field is used
                // because DrawRectangle takes the rectangle by ref.
                absRect = new Rectangle(destRectangle.X + ( int ) Scene.CameraX, destRectangle.Y + ( int ) Scene.CameraY, destRectangle.Width, destRectangle.Height);
                Scene.DrawRectangle(ref absRect, Depth, Color);
            }
            else
            {
                // Drawn at DestRectangle as is, so it scrolls with the camera.
                Scene.DrawRectangle(ref destRectangle, Depth, Color);
            }
        }
    }
}
