using System;
using System.Xml.Serialization;

namespace PixelEngine
{
    /// <summary>
    /// An object with a position in a 2D scene, updated and drawn by the scene.
    /// </summary>
    public class Pix2DLocatableObject
    {
        /// <summary>
        /// Gets or sets the X position.
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Gets or sets the Y position.
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Gets or sets whether collision checks can hit this object.
        /// </summary>
        [XmlIgnore]
        public bool CollisionEnabled { get; set; } = true;

        /// <summary>
        /// Gets the scene the object was last added to.
        /// </summary>
        [XmlIgnore]
        public PixScene Scene { get; private set; }

        /// <summary>
        /// Called by the scene when the object is added to it.
        /// </summary>
        public virtual void SetScene(PixScene scene)
        {
            Scene = scene;
        }

        /// <summary>
        /// Called by the scene when the object is taken out of it.
        /// </summary>
        public virtual void RemovedFromScene()
        {
        }

        /// <summary>
        /// Updates the object once a frame.
        /// </summary>
        public virtual void Update(float secondsElapsed)
        {
        }

        /// <summary>
        /// Draws the object.
        /// </summary>
        public virtual void Draw()
        {
        }

        /// <summary>
        /// Gets the distance between this object's position and another's.
        /// </summary>
        public virtual float GetDistance(Pix2DCollidableObject otherObject)
        {
            return GetDistance(otherObject.X, otherObject.Y);
        }

        /// <summary>
        /// Gets the distance between this object's position and an x,y position.
        /// </summary>
        public virtual float GetDistance(float otherX, float otherY)
        {
            return (float)Math.Sqrt((X - otherX) * (X - otherX) + (Y - otherY) * (Y - otherY));
        }
    }
}
