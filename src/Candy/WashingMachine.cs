/*
 * A washing machine that works like the dryer. It blocks interaction while its run timer is
 * positive, and Update counts that timer down. At zero it closes, stops the loop sound, rings the
 * timer and sets OpenAnimationSequence back to Open.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class WashingMachine : OpenableContainer
	{
		/// <summary>
		/// Seconds left in the run. Above zero it blocks Interact and keeps the loop sound's volume
		/// matched to Volume each tick.
		/// </summary>
		private float operateSeconds;
		private PixSoundInstance operateSound;

		public WashingMachine()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("WashingMachine"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Washing", new int[] { 0, 1 }, 1.2f, true);
			Animation.AddSequence("Open", new int[] { 2 });
			Animation.AddSequence("OpenWithDetergent", new int[] { 3 });
			ItemXOffset = PixGame.PixelScale * 4;
			ItemYOffset = PixGame.PixelScale * 11;
			MaxItemWidth = PixGame.PixelScale * 7;
			MaxItemHeight = PixGame.PixelScale * 5;
			Name = "Washing Machine";
			ShortName = "Washer";
		}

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
			if (operateSeconds > 0)
			{
				operateSound.SetVolume(Volume);
				operateSeconds -= secondsElapsed;
				// The finish branch runs once: 0.3 s left minus a 0.5 s tick gives -0.2, and the
				// outer check then skips later updates.
				if (operateSeconds <= 0)
				{
					Animation.PlaySequence("Closed");
					operateSound.Stop();
					operateSound = null;
					PixGame.Instance.PlaySound("TimerRing", Volume);
					// Among the defined sequences this selects the plain open frame, 2, rather
					// than OpenWithDetergent, frame 3.
					OpenAnimationSequence = "Open";
				}
			}
		}
	}
}
