/*
 * A sink whose On flag drives its frame, its action text and a looping faucet sound. The sound's
 * volume follows Volume on every update.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Sink : InteractableEntity
	{
		private PixSoundInstance faucetSound;

		public bool On { get; private set; }

		public override string ActionString
		{
			get
			{
				if (!On)
					return "Turn Water on";

				return "Turn Water off";
			}
		}

		public Sink()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Sink"));
			Animation.AddSequence("Off", new int[] { 0 });
			Animation.AddSequence("On", new int[] { 1 });
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence(On ? "On" : "Off");
			// When the sink is re-added while on, the loop restarts at volume 0, and the next
			// Update raises it to Volume.
			if (On)
			{
				faucetSound = PixGame.Instance.StartSound("Faucet", true);
				faucetSound.SetVolume(0);
			}
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			// Stops the loop when the sink leaves the game; AddedToGame starts it again if On is
			// still set.
			if (faucetSound != null)
			{
				faucetSound.Stop();
				faucetSound = null;
			}
		}

		public override bool Interact(RoomObject entity)
		{
			// The base result is ignored, so every call toggles the sink and returns true for any
			// entity. On flips last, so the branch above reads the old state.
			base.Interact(entity);
			if (On)
			{
				Animation.PlaySequence("Off");
				if (faucetSound != null)
				{
					faucetSound.Stop();
					faucetSound = null;
				}
			}
			else
			{
				Animation.PlaySequence("On");
				faucetSound = PixGame.Instance.StartSound("Faucet", true);
				faucetSound.SetVolume(Volume);
			}
			PixGame.Instance.PlaySound("Click");
			On = !On;
			return true;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (faucetSound != null)
				faucetSound.SetVolume(Volume);
		}
	}
}
