/*
 * Storage containers: a plain bin, a toolbox, and a bin whose latch is stuck. The stuck state is
 * simply the absence of the StorageBinUnstuck save key. Using a screwdriver creates that key and
 * saves, after which the stuck bin opens and takes items like a plain StorageBin.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class StorageBin : OpenableContainer
	{
		public StorageBin() : base("StorageBin")
		{
			Name = "Storage Bin";
			ItemYOffset = PixGame.PixelScale * 10;
			MaxItemWidth = PixGame.PixelScale * 14;
			MaxItemHeight = PixGame.PixelScale * 3;
		}
	}

	public class StorageBinStuck : StorageBin
	{
		public StorageBinStuck() : base()
		{
			Name = "Old Storage Bin";
			LookAtString = "Dad keeps random things in there.";
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			// The screwdriver and crowbar count as usable only while the key is missing; after
			// that, only what the base allows.
			return base.CanItemInteract(item) || (!PixSaveState.HasKey("StorageBinUnstuck")
				&& (item is ScrewDriver || item is CrowBar));
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (!PixSaveState.HasKey("StorageBinUnstuck"))
			{
				if (item is ScrewDriver)
					return "Force latch with Screw Driver";
				if (item is CrowBar)
					return "Pry open Bin with Crowbar";
			}
			return "Put " + item.ShortName + " in Bin";
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if(!PixSaveState.HasKey("StorageBinUnstuck"))
			{
				if(item is ScrewDriver)
				{
					// The key's presence marks the latch as fixed; the stored false value is not
					// read by any check here.
					PixSaveState.SetBool("StorageBinUnstuck", false);
					PixSaveState.Save();
					PlaySound("DefaultItem");
					InGame.Instance.Player.SayText("That did it.");
					return true;
				}
				else if(item is CrowBar)
				{
					// The crowbar is refused and the key is left unset, so the bin stays stuck.
					AdventureGameState.Instance.Player.SayText("I don't want to completely break it!");
					return false;
				}
			}
			return base.ItemInteract(item);
		}

		public override bool Interact(RoomObject entity)
		{
			if(entity is Player)
			{
				// While the bin is stuck, the player hears a sound and a hint and gets false;
				// entities other than Player always get false.
				if(!PixSaveState.HasKey("StorageBinUnstuck"))
				{
					PlaySound("DefaultItem");
					InGame.Instance.Player.SayText("The latch is stuck. I need to\nfind something to pry it open with.");
				}
				else
					return base.Interact(entity);
			}
			return false;
		}
	}

	public class Toolbox : OpenableContainer
	{
		public Toolbox()
			: base("Toolbox")
		{
			Name = "Dad's Toolbox";
			ItemYOffset = PixGame.PixelScale * 4;
			MaxItemWidth = PixGame.PixelScale * 9;
			MaxItemHeight = PixGame.PixelScale * 7;
		}
	}
}
