using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A rectangle of the screen given to a UI element: its top left and its size, in screen pixels.
    /// A copy can be moved and handed to another element's SetLayout.
    /// </summary>
    public struct UILayout
    {
        /// <summary>
        /// The top left corner.
        /// </summary>
        public Vector2 Offset;

        /// <summary>
        /// The width.
        /// </summary>
        public float Width;

        /// <summary>
        /// The height.
        /// </summary>
        public float Height;

        public UILayout(Vector2 offset, float width, float height)
        {
            Offset = offset;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Whether a screen position lies inside the rectangle.
        /// </summary>
        public bool Contains(Vector2 position)
        {
            return position.X >= Offset.X && position.X < Offset.X + Width && position.Y >= Offset.Y && position.Y < Offset.Y + Height;
        }

        /// <summary>
        /// The rectangle rounded to whole pixels, for drawing.
        /// </summary>
        public Rectangle ToRectangle()
        {
            return new Rectangle((int)Offset.X, (int)Offset.Y, (int)Width, (int)Height);
        }
    }
}
