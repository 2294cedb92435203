using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A small object that flies and falls under gravity until it lands on its room's middle floor
    /// line, such as a popped kernel. It is set up again each time it is added to a room, so it
    /// can be pooled.
    /// </summary>
    public class MovingRoomObject : RoomObject
    {
        /// <summary>
        /// Resets the object for a new use: still, visible and falling under gravity.
        /// </summary>
        public virtual void Initialize()
        {
            DX = DY = 0;
            Gravity = 90 * PixGame.PixelScale;
            Visible = true;
        }

        public override void AddedToRoom()
        {
            base.AddedToRoom();
            Initialize();
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (DY > 0 && Y + Height >= Room.FloorMid)
            {
                Y = Room.FloorMid - Height;
                DX = DY = 0;
            }
        }

        /// <summary>
        /// Whether a drawable is shown and lies within the camera's view.
        /// </summary>
        public bool IsVisible(PixDrawable obj)
        {
            Rectangle view = new Rectangle((int)Scene.CameraX, (int)Scene.CameraY, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight);
            return obj.Visible && obj.BoundingBox.Intersects(view);
        }

        /// <summary>
        /// Draws a drawable when it is in view, tinted by the room's light when lit.
        /// </summary>
        protected virtual void DrawObject(PixDrawable obj, bool isLit)
        {
            if (!IsVisible(obj))
            {
                return;
            }
            Rectangle source = obj.SrcRectangle;
            graphicsContext.DrawImage(obj.Image, (int)obj.X, (int)obj.Y, obj.Depth, ref source, isLit ? obj.Color * Room.LightColor : obj.Color, obj.Scale, obj.SpriteEffects);
        }

        public override void Draw()
        {
            DrawObject(this, IsLit);
        }
    }
}
