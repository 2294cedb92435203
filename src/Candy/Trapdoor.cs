/*
 * A trapdoor prop with closed and open frames that is reset to closed every time it is added to
 * the game.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace Candy
{
	public class Trapdoor : RoomObject
	{
		public Trapdoor()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Trapdoor"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Open", new int[] { 1 });
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Closed");
		}
	}
}
