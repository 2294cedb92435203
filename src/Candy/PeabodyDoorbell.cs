/*
 * A doorbell with one extra gate before the usual candy checks. The player is turned away once the
 * DogCatChase key exists and until ReturnedPickles does.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class PeabodyDoorbell : CandyDoorbell
	{
		public PeabodyDoorbell(string saveName, string imageName) : base(saveName, imageName)
		{
		}

		public override bool Interact(RoomObject entity)
		{
			// Only the presence of each key is tested, so the values stored under them play no
			// part.
			if(entity is AdventurePlayer
				&& PixSaveState.HasKey("DogCatChase")
				&& !PixSaveState.HasKey("ReturnedPickles"))
			{
				InGame.Instance.Player.SayText("We're not getting any more\ncandy here until Mr. Pickles turns up.");
				return false;
			}
			return base.Interact(entity);
		}
	}
}
