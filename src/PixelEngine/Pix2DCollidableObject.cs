using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// An object that can collide
	/// </summary>
	public class Pix2DCollidableObject : Pix2DLocatableObject
	{
		/// <summary>
		/// Gets or sets the object's width
		/// </summary>
		[XmlIgnore]
		public float Width { get => width; set => width = value; }

		/// <summary>
		/// Gets or sets the object's height.
		/// </summary>
		[XmlIgnore]
		public float Height { get => height; set => height = value; }

		/// <summary>
		/// Gets or sets the object's mask
		/// </summary>
		[XmlIgnore]
		public PixMask Mask { get => mask; set => mask = value; }

		/// <summary>
		/// Gets the bounding box rectangle represented by the object.
		/// </summary>
		[XmlIgnore]
		public virtual Rectangle BoundingBox
		{
			get
			{
				// The int casts truncate toward zero, so X 3.7 becomes 3 and X -0.5 becomes 0.
				return new Rectangle((int)X, (int)Y, (int)width, (int)height);
			}
		}

		/// <summary>
		/// Get or set the object's mid X value. Changing this value changes the X value
		/// as X is defined as the top left of the AABB portion of the object
		/// </summary>
		[XmlIgnore]
		public float MidX
		{
			get
			{
				return X + Width / 2;
			}

			set
			{
				// The result depends on the current Width. Set the size before centring, or the
				// object ends up off-centre.
				X = value - Width / 2;
			}
		}

		/// <summary>
		/// Get or set the object's mid Y value. Changing this value changes the Y value
		/// as Y is defined as the top left of the AABB portion of the object
		/// </summary>
		[XmlIgnore]
		public float MidY
		{
			get
			{
				return Y + Height / 2;
			}
			set
			{
				// The result depends on the current Height, so set the size before centring.
				Y = value - Height / 2;
			}
		}

		/// <summary>
		/// Get or set the object's mid point
		/// </summary>
		[XmlIgnore]
		public Vector2 MidPoint
		{
			get
			{
				return new Vector2(MidX, MidY);
			}
			set
			{
				MidX = value.X;
				MidY = value.Y;
			}
		}

		protected float width;
		protected float height;
		protected PixMask mask;

		/// <summary>
		/// Get the object's scene
		/// </summary>
		[XmlIgnore]
		public PixScene2D Scene => base.Scene as PixScene2D;

		/// <summary>
		/// Gets the distance between this object and another
		/// </summary>
		public override float GetDistance(Pix2DCollidableObject otherObject)
		{
			// Distance is measured from centre to centre, so the objects' sizes do not reduce it.
			return (float)Math.Sqrt((MidX - otherObject.MidX) * (MidX - otherObject.MidX) +
									(MidY - otherObject.MidY) * (MidY - otherObject.MidY));
		}

		/// <summary>
		/// Gets the distance between this object and an arbitrary x,y position
		/// </summary>
		public override float GetDistance(float otherX, float otherY)
		{
			return (float)Math.Sqrt((MidX - otherX) * (MidX - otherX) +
									(MidY - otherY) * (MidY - otherY));
		}
	}
}
