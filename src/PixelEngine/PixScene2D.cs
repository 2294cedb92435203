using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// A 2D scene: its objects, a camera that scrolls the view, and the graphics context they draw
    /// through.
    /// </summary>
    public class PixScene2D : PixScene
    {
        private List<Pix2DLocatableObject> objects = new List<Pix2DLocatableObject>();

        /// <summary>
        /// Gets or sets the world X shown at the left of the screen.
        /// </summary>
        public float CameraX { get; set; }

        /// <summary>
        /// Gets or sets the world Y shown at the top of the screen.
        /// </summary>
        public float CameraY { get; set; }

        /// <summary>
        /// Gets or sets how fast the camera pans in X, in pixels per second.
        /// </summary>
        public float CameraDX { get; set; }

        /// <summary>
        /// Gets the objects in the scene.
        /// </summary>
        public IReadOnlyList<Pix2DLocatableObject> Objects => objects;

        /// <summary>
        /// Gets the context the scene's objects draw through.
        /// </summary>
        public Pix2DGraphicsContext GraphicsContext { get; private set; }

        /// <summary>
        /// Initialize an empty scene.
        /// </summary>
        public PixScene2D()
        {
            GraphicsContext = new Pix2DGraphicsContext(this);
        }

        /// <summary>
        /// Adds an object to the scene, so it is updated and drawn.
        /// </summary>
        public void AddObject(Pix2DLocatableObject obj)
        {
            objects.Add(obj);
            obj.SetScene(this);
        }

        /// <summary>
        /// Adds an object to the scene; with onlyIfAbsent, an object already in the scene is not
        /// added twice.
        /// </summary>
        public void AddObject(Pix2DLocatableObject obj, bool onlyIfAbsent)
        {
            if (!onlyIfAbsent || !objects.Contains(obj))
                AddObject(obj);
        }

        /// <summary>
        /// Takes an object out of the scene.
        /// </summary>
        public void RemoveObject(Pix2DLocatableObject obj)
        {
            if (objects.Remove(obj))
                obj.RemovedFromScene();
        }

        /// <summary>
        /// Takes every object but one out of the scene.
        /// </summary>
        public void RemoveAllObjectsExcept(Pix2DLocatableObject keep)
        {
            foreach (Pix2DLocatableObject obj in objects.ToArray())
            {
                if (obj != keep)
                    RemoveObject(obj);
            }
        }

        /// <summary>
        /// Returns the first object of the scene whose class is named typeName and that collides
        /// with entity, or null.
        /// </summary>
        public Pix2DCollidableObject CheckCollision(Pix2DCollidableObject entity, string typeName)
        {
            foreach (Pix2DLocatableObject obj in objects)
            {
                if (obj != entity && obj.GetType().Name == typeName && PixelCollision.CheckCollision(entity, (Pix2DCollidableObject)obj))
                {
                    return (Pix2DCollidableObject)obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the objects, then pans the camera. Objects added or removed during the update
        /// take effect from the next frame.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            foreach (Pix2DLocatableObject obj in objects.ToArray())
            {
                obj.Update(secondsElapsed);
            }
            CameraX += CameraDX * secondsElapsed;
        }

        /// <summary>
        /// Draws the objects, sorted by depth.
        /// </summary>
        public override void Draw()
        {
            GraphicsContext.Begin();
            foreach (Pix2DLocatableObject obj in objects)
            {
                obj.Draw();
            }
            GraphicsContext.End();
        }

        /// <summary>
        /// Draws the source part of an image at x,y.
        /// </summary>
        public void DrawImage(PixImage image, float x, float y, float depth, ref Rectangle source)
        {
            DrawImage(image, x, y, depth, ref source, PixColor.White);
        }

        /// <summary>
        /// Draws the source part of an image at x,y, tinted.
        /// </summary>
        public void DrawImage(PixImage image, float x, float y, float depth, ref Rectangle source, PixColor color)
        {
            GraphicsContext.DrawImage(image, (int)x, (int)y, depth, ref source, color, 1, SpriteEffects.None);
        }

        /// <summary>
        /// Draws a whole image at x,y, tinted and enlarged by scale.
        /// </summary>
        public void DrawImage(PixImage image, float x, float y, float depth, PixColor color, float scale)
        {
            Rectangle source = new Rectangle(0, 0, image.Width, image.Height);
            GraphicsContext.DrawImage(image, (int)x, (int)y, depth, ref source, color, scale, SpriteEffects.None);
        }

        /// <summary>
        /// Fills a rectangle with a colour.
        /// </summary>
        public void DrawRectangle(ref Rectangle rectangle, float depth, PixColor color)
        {
            GraphicsContext.DrawRectangle(ref rectangle, depth, color);
        }
    }
}
