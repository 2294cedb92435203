/*
 * A stove container with closed, open and cooking frames that opens only for the player. Its
 * ActionString, AddItem and RemoveItem overrides return the base results unchanged.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Oven : OpenableContainer
	{
		public override string ActionString => base.ActionString;

		public Oven()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Stove"));
			Animation.AddSequence("Closed", new int[] { 0 });
			Animation.AddSequence("Open", new int[] { 1 });
			Animation.AddSequence("Cooking", new int[] { 2 });
			ItemXOffset = PixGame.PixelScale * 3;
			ItemYOffset = PixGame.PixelScale * 11;
			Name = "Oven";
		}

		public override bool AddItem(InventoryItem item, bool force)
		{
			return base.AddItem(item, force);
		}

		public override bool RemoveItem(InventoryItem item, bool force)
		{
			return base.RemoveItem(item, force);
		}

		public override bool OpenContainer(RoomObject entity)
		{
			// Non-player entities get false before any base open logic runs.
			if (!(entity is AdventurePlayer))
				return false;

			return base.OpenContainer(entity);
		}
	}
}
