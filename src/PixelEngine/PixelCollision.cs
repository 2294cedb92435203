/*
 * Tests whether collidable objects overlap, first by bounding box and then pixel by pixel through
 * their masks, and finds the centre of the overlapping pixels. Every routine works in world pixel
 * coordinates and clips its scan to the overlap of the rectangles, or of a circle's bounding
 * square and a rectangle. It reads a mask at the pixel's offset from that rectangle's top-left
 * corner. CheckCollision picks the pixel routine from the masks present, and the Accumulate
 * routines keep running sums in which a null mask counts as solid.
 */
using System;
using Microsoft.Xna.Framework; // Rectangle
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
	public static class PixelCollision
	{
		public static bool CheckCollision(Pix2DCollidableObject entity1, Pix2DCollidableObject entity2)
		{
			return CheckCollision(entity1, entity1.Mask, entity2, entity2.Mask);
		}

		public static bool CheckCollision(Pix2DCollidableObject entity1, PixMask mask1, Pix2DCollidableObject entity2, PixMask mask2)
		{
			// A disabled entity never collides, whatever its boxes or masks.
			if (!entity1.CollisionEnabled || !entity2.CollisionEnabled)
			{
				return false;
			}

			// The box test runs first and pixel tests only on overlap; with neither mask present,
			// box overlap alone counts as a hit.
			if (entity1.BoundingBox.Intersects(entity2.BoundingBox))
			{
				if (mask1 != null)
				{
					if (mask2 != null)
					{
						return IntersectPixels(entity1.BoundingBox, mask1, entity2.BoundingBox, mask2);
					}
					return IntersectPixels(entity1.BoundingBox, mask1, entity2.BoundingBox);
				}
				if (mask2 != null)
				{
					// Arguments are swapped so the masked entity goes first; the unmasked one is
					// solid over its whole box.
					return IntersectPixels(entity2.BoundingBox, mask2, entity1.BoundingBox);
				}
				return true;
			}
			return false;
		}

		public static bool IntersectPixels(Rectangle rectangleA, PixMask maskA, Rectangle rectangleB, PixMask maskB)
		{
			// Scans only the overlap of the two boxes, which excludes bottom and right. E.g. boxes
			// at (0,0) and (6,4) map world pixel (6,4) to (6,4) in A and (0,0) in B, and disjoint
			// boxes give an empty range and false.
			int top = Math.Max(rectangleA.Top, rectangleB.Top);
			int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
			int left = Math.Max(rectangleA.Left, rectangleB.Left);
			int right = Math.Min(rectangleA.Right, rectangleB.Right);
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					bool pixelA = maskA.GetMask(x - rectangleA.Left, y - rectangleA.Top);
					bool pixelB = maskB.GetMask(x - rectangleB.Left, y - rectangleB.Top);
					if (pixelA && pixelB)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static bool IntersectPixels(Rectangle rectangleA, PixMask maskA, Rectangle rectangleB)
		{
			// Same clipping, but only maskA is read; B counts as solid throughout.
			int top = Math.Max(rectangleA.Top, rectangleB.Top);
			int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
			int left = Math.Max(rectangleA.Left, rectangleB.Left);
			int right = Math.Min(rectangleA.Right, rectangleB.Right);
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (maskA.GetMask(x - rectangleA.Left, y - rectangleA.Top))
					{
						return true;
					}
				}
			}
			return false;
		}

		public static bool IntersectPixel(Rectangle rectangleA, PixMask maskA, int x, int y)
		{
			// Points outside the box miss without reading the mask.
			if (!rectangleA.Contains(x, y))
			{
				return false;
			}
			return maskA.GetMask(x - rectangleA.Left, y - rectangleA.Top);
		}

		public static bool CircleIntersectsPixels(float circleX, float circleY, float radius, Rectangle rectangle, PixMask mask)
		{
			// The scan covers the circle's bounding square clipped to the rectangle, with the start
			// truncated and the end rounded up. For example, circleX 10.7 with radius 3 scans x
			// from 7 to 13.
			int top = Math.Max((int)(circleY - radius), rectangle.Top);
			int bottom = Math.Min((int)Math.Ceiling(circleY + radius), rectangle.Bottom);
			int left = Math.Max((int)(circleX - radius), rectangle.Left);
			int right = Math.Min((int)Math.Ceiling(circleX + radius), rectangle.Right);
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (mask.GetMask(x - rectangle.Left, y - rectangle.Top))
					{
						// Only solid pixels reach this test, which measures from the pixel centre
						// and requires strictly less than the radius.
						float distance = (float)Math.Sqrt((x + 0.5f - circleX) * (x + 0.5f - circleX) + (y + 0.5f - circleY) * (y + 0.5f - circleY));
						if (distance < radius)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public static void GetIntersectionCenter(PixEntity entity1, PixEntity entity2, out float centerX, out float centerY)
		{
			// Either mask may be null here, since the accumulator treats null as solid.
			GetIntersectionCenter(entity1.BoundingBox, entity1.Mask, entity2.BoundingBox, entity2.Mask, out centerX, out centerY);
		}

		public static void GetIntersectionCenter(Rectangle rectangleA, PixMask maskA, Rectangle rectangleB, PixMask maskB, out float centerX, out float centerY)
		{
			centerX = 0;
			centerY = 0;
			int numPixels = 0;
			AccumulateIntersectionCenter(rectangleA, maskA, rectangleB, maskB, ref centerX, ref centerY, ref numPixels);
			// With no overlapping pixels, numPixels is 0 and both results become NaN.
			centerX /= numPixels;
			centerY /= numPixels;
		}

		/// <summary>
		/// Adds the centres of overlapping solid pixels to running sums, so several pairs can share
		/// one division; returns whether this pair added any. E.g. pixels (2,3) and (4,3) add 7 to
		/// each sum and 2 to the count, giving (3.5, 3.5).
		/// </summary>
		public static bool AccumulateIntersectionCenter(Rectangle rectangleA, PixMask maskA, Rectangle rectangleB, PixMask maskB, ref float centerX, ref float centerY, ref int numPixels)
		{
			int top = Math.Max(rectangleA.Top, rectangleB.Top);
			int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
			int left = Math.Max(rectangleA.Left, rectangleB.Left);
			int right = Math.Min(rectangleA.Right, rectangleB.Right);
			bool intersects = false;
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					bool pixelA = maskA == null || maskA.GetMask(x - rectangleA.Left, y - rectangleA.Top);
					bool pixelB = maskB == null || maskB.GetMask(x - rectangleB.Left, y - rectangleB.Top);
					if (pixelA && pixelB)
					{
						centerX += x + 0.5f;
						centerY += y + 0.5f;
						numPixels++;
						intersects = true;
					}
				}
			}
			return intersects;
		}

		/// <summary>
		/// Variant in which B is solid throughout and maskA is always read.
		/// </summary>
		public static bool AccumulateIntersectionCenter(Rectangle rectangleA, PixMask maskA, Rectangle rectangleB, ref float centerX, ref float centerY, ref int numPixels)
		{
			int top = Math.Max(rectangleA.Top, rectangleB.Top);
			int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
			int left = Math.Max(rectangleA.Left, rectangleB.Left);
			int right = Math.Min(rectangleA.Right, rectangleB.Right);
			bool intersects = false;
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (maskA.GetMask(x - rectangleA.Left, y - rectangleA.Top))
					{
						centerX += x + 0.5f;
						centerY += y + 0.5f;
						numPixels++;
						intersects = true;
					}
				}
			}
			return intersects;
		}

		public static void GetCircleIntersectionCenter(float circleX, float circleY, float radius, Rectangle rectangle, PixMask mask, out float centerX, out float centerY)
		{
			centerX = 0;
			centerY = 0;
			int numPixels = 0;

			int top = Math.Max((int)(circleY - radius), rectangle.Top);
			int bottom = Math.Min((int)Math.Ceiling(circleY + radius), rectangle.Bottom);
			int left = Math.Max((int)(circleX - radius), rectangle.Left);
			int right = Math.Min((int)Math.Ceiling(circleX + radius), rectangle.Right);
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (mask.GetMask(x - rectangle.Left, y - rectangle.Top))
					{
						float distance = (float)Math.Sqrt((x + 0.5f - circleX) * (x + 0.5f - circleX) + (y + 0.5f - circleY) * (y + 0.5f - circleY));
						if (distance < radius)
						{
							centerX += x + 0.5f;
							centerY += y + 0.5f;
							++numPixels;
						}
					}
				}
			}
			// Unlike GetIntersectionCenter, an empty result throws here instead of dividing by
			// zero.
			if (numPixels == 0)
				throw new Exception();

			centerX /= numPixels;
			centerY /= numPixels;
		}
	}
}
