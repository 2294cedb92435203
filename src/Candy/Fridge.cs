/*
 * An openable fridge with closed and open frames. Its item slot offset and maximum item size are
 * set in scaled pixels.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Fridge : OpenableContainer
	{
		public Fridge()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Fridge"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Open", new int[] { 1 });
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 10;
			Name = "Fridge";
			MaxItemWidth = PixGame.PixelScale * 9;
			MaxItemHeight = PixGame.PixelScale * 7;
		}
	}
}
