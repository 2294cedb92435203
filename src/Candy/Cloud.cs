/*
 * A drifting background cloud. It picks one of two images when constructed, jumps back to MinX
 * once it passes MaxX, and skips drawing when it lies wholly outside the camera view.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using System;

namespace Candy
{
	public class Cloud : PixEntity
	{
		RandomBucket<string> cloudBucket = new RandomBucket<string>(PixGame.Random)
			.Add("Cloud1", 1).Add("Cloud2", 2);
		public float MinX { get; set; }
		public float MaxX { get; set; }

		public Cloud()
		{
			// The frame size is the whole image, so each cloud uses one frame covering its chosen
			// picture.
			PixImage image = PixGame.Instance.GetImage(cloudBucket.Choose());
			Animation = new PixAnimation(image, image.Width, image.Height);
			Animation.AddSequence("Default", new int[] { 0 });
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (X > MaxX)
			{
				X = MinX;
			}
		}

		public override void Draw()
		{
			// The cloud is culled only when its box is entirely past one edge of the screen; a
			// partly visible cloud still draws.
			if(X > Scene.CameraX + AdventureGame.Instance.ScreenWidth
				|| BoundingBox.Right < Scene.CameraX
				|| Y > Scene.CameraY + AdventureGame.Instance.ScreenHeight
				|| BoundingBox.Bottom < Scene.CameraY)
				return;
			base.Draw();
			// Color is set after base.Draw, so the current light level shows on the following
			// draw.
			Color = PixColor.White * AdventureGameState.Instance.TimeOfDayColor.LightLevel;
		}
	}
}
