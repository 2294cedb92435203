using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A pointer gesture in screen pixels, such as a mouse click reported as a tap.
    /// </summary>
    public class PixGesture
    {
        /// <summary>
        /// What kind of gesture this is.
        /// </summary>
        public EGestureType GestureType { get; private set; }

        /// <summary>
        /// Where on screen the gesture happened.
        /// </summary>
        public Vector2 Position { get; private set; }

        public PixGesture(EGestureType gestureType, Vector2 position)
        {
            GestureType = gestureType;
            Position = position;
        }
    }
}
