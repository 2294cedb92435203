/*
 * An openable dryer with closed and open frames. While its run timer is positive, interaction is
 * blocked. Update counts that timer down, and at zero it closes the dryer, stops the loop sound
 * and plays a high timer ring.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class ClothesDryer : OpenableContainer
	{
		/// <summary>
		/// Seconds left in the current run. Any value above zero blocks Interact and drives the
		/// countdown in Update.
		/// </summary>
		private float operateSeconds;
		private PixSoundInstance operateSound;

		public ClothesDryer()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("ClothesDryer"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Open", new int[] { 1 });
			ItemXOffset = PixGame.PixelScale * 3;
			ItemYOffset = PixGame.PixelScale * 12;
			Name = "Clothes Dryer";
			ShortName = "Dryer";
			MaxItemWidth = PixGame.PixelScale * 7;
			MaxItemHeight = PixGame.PixelScale * 6;
		}

		/// <summary>
		/// Stops a loop sound that is still playing when the dryer leaves the game.
		/// </summary>
		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			if (operateSound != null)
			{
				operateSound.Stop();
				operateSound = null;
			}
		}

		public override bool Interact(RoomObject entity)
		{
			if (operateSeconds > 0)
			{
				if (entity is AdventurePlayer)
					AdventureGameState.Instance.Player.SayText("Not while it is running!", 2);
				return false;
			}

			return base.Interact(entity);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			// With 0.5 s left and a 0.6 s tick, the timer drops to -0.1. The finish branch runs
			// exactly once, and the outer check then skips later ticks.
			if (operateSeconds > 0)
			{
				operateSound.SetVolume(Volume);
				operateSeconds -= secondsElapsed;
				if (operateSeconds <= 0)
				{
					Animation.PlaySequence("Closed");
					operateSound.Stop();
					operateSound = null;
					PixGame.Instance.PlaySound("TimerRingHigh", Volume);
				}
			}
		}
	}
}
