/*
 * Draws a solid yellowish rectangle of the given size at X, Y. Drawing is skipped when the light's
 * room is outside the current zone or the rectangle is entirely off camera. When IsLit is set, the
 * color is multiplied by the room's LightColor for that draw only.
 */
using PixelEngine;
using AdventureLib;
using Microsoft.Xna.Framework;

namespace Candy
{
    public class RectangularLight : RoomObject
    {
        Rectangle destRect;

        public RectangularLight(float x, float y, int width, int height)
        {
            Image = PixGame.Instance.SingleWhitePixelImage;
            X = x;
            Y = y;
            destRect = new Rectangle(0, 0, width, height);
            Depth = .979f;
            Color = new PixColor(140, 140, 40);
            IsLit = false;
        }

        public override void Draw()
        {
            if (Room == null || Room.Zone != AdventureGameState.Instance.CurrentRoom.Zone)
                return;
            // Skips drawing when the box lies entirely outside the screen area starting at the
            // camera position.
            if (X > Scene.CameraX + AdventureGame.Instance.ScreenWidth || BoundingBox.Right < Scene.CameraX || Y > Scene.CameraY + AdventureGame.Instance.ScreenHeight
                || BoundingBox.Bottom < Scene.CameraY)
                return;
            destRect.X = (int)X;
            destRect.Y = (int)Y;
            PixColor savedColor = Color;
            if(IsLit && Room != null)
                Color *= Room.LightColor;
            graphicsContext.DrawRectangle(ref destRect, Depth, Color);
            // Restoring the color keeps the room tint from compounding across frames.
            Color = savedColor;
        }
    }
}
