/*
 * A graveyard pop-up prop. It starts its looping UpDown sequence as soon as it is added and plays
 * a growl at one point in that loop.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class FrankenPopup : InteractableEntity
	{
		public FrankenPopup() : base("FrankenPopup")
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("FrankenPopup"));
			Animation.AddSequence("Down", new int[] { 0 });
			Animation.AddSequence("Up", new int[] { 1 });
			Animation.AddSequence("UpDown", new int[] {	2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 0, 1, 1, 1, 1, 1, 1, 1, 1,
				0, 0, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 }, 4f, true, Growl);
			Animation.AddSequence("Broken", new int[] { 2 });
			Name = "Monster";
			LookAtString = "Frankenstein's Monster climbing\nout of a grave? Whatever...";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("UpDown");
		}

		/// <summary>
		/// Position 12 is the last of the thirteen leading frame-2 entries. The sound therefore
		/// fires just before the sequence moves to the Down and Up frames.
		/// </summary>
		private void Growl()
		{
			if (Animation.CurrentFrame == 12)
				PlaySound("Monster");
		}
	}
}
