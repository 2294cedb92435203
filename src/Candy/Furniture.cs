/*
 * Household furniture. Most types are item containers that start open, place items at an offset
 * measured in PixGame.PixelScale units, and word the placement prompt for their own surface. The
 * rest are look-at props, beds with animation sequences, and jars. Subclasses such as the jars and
 * ShelvesOutside reuse a base constructor and change only the image or one limit.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Table : ItemContainer
	{
		public Table()
		{
			Image = PixGame.Instance.GetImage("Table");
			Open = true;
			// Offsets are multiples of PixelScale, so at a scale of 4 this X offset is 48 and the
			// Y offset is 4.
			ItemXOffset = PixGame.PixelScale * 12;
			ItemYOffset = PixGame.PixelScale;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			// Builds the prompt from the item's short name; an item with the short name "Key"
			// gives "Put Key on table".
			return "Put " + item.ShortName + " on table";
		}
	}

	public class DiningTable : ItemContainer
	{
		public DiningTable()
		{
			Image = PixGame.Instance.GetImage("DiningTable");
			Open = true;
			ItemXOffset = PixGame.PixelScale * 25;
			ItemYOffset = PixGame.PixelScale;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on table";
		}
	}

	public class EndTable : ItemContainer
	{
		public EndTable()
		{
			Image = PixGame.Instance.GetImage("EndTable");
			Open = true;
			// No ItemXOffset is set here, so the inherited value is kept; the width cap is 16
			// scaled pixels.
			ItemYOffset = PixGame.PixelScale;
			Name = "End Table";
			MaxItemWidth = PixGame.PixelScale * 16;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on table";
		}
	}

	public class Chair : ItemContainer
	{
		public Chair()
		{
			Image = PixGame.Instance.GetImage("Chair");
			Open = true;
			ItemXOffset = PixGame.PixelScale;
			ItemYOffset = PixGame.PixelScale * 7;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on chair";
		}
	}

	public class GrandfatherClock : InteractableEntity
	{
		public GrandfatherClock()
		{
			Image = PixGame.Instance.GetImage("GrandfatherClock");
			Name = "Grandfather Clock";
			LookAtString = "Dad still hasn't fixed the clock.\nFine with me.";
		}
	}

	public class Jar : SimpleObject
	{
		/// <summary>
		/// The image name is "Jar" plus the ingredient, so JarRice loads "JarRice". Depth is raised
		/// by 0.01 on top of whatever SimpleObject assigned.
		/// </summary>
		public Jar(string ingredient)
			: base("Jar" + ingredient)
		{
			Depth += 0.01f;
		}
	}

	public class JarRice : Jar
	{
		public JarRice()
			: base("Rice")
		{
		}
	}

	public class JarFlour : Jar
	{
		public JarFlour()
			: base("Flour")
		{
		}
	}

	public class JarSugar : Jar
	{
		public JarSugar()
			: base("Sugar")
		{
		}
	}

	public class Cupboard : ItemContainer
	{
		public Cupboard()
		{
			Image = PixGame.Instance.GetImage("Cupboard");
			Open = true;
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 12;
			// Only a height cap is set here; Cupboard adds no width limit of its own.
			MaxItemHeight = PixGame.PixelScale * 9;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " in cupboard";
		}
	}

	public class Shelves : ItemContainer
	{
		public Shelves()
		{
			Image = PixGame.Instance.GetImage("Shelves");
			Open = true;
			ItemYOffset = PixGame.PixelScale * 12;
			MaxItemWidth = PixGame.PixelScale * 14;
			MaxItemHeight = PixGame.PixelScale * 9;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on Shelf";
		}
	}

	public class ShelvesOutside : Shelves
	{
		/// <summary>
		/// The Shelves constructor runs first, so the offsets and width cap are kept while the
		/// image is replaced and the height cap drops from 9 to 8 scaled pixels.
		/// </summary>
		public ShelvesOutside()
		{
			Image = PixGame.Instance.GetImage("ShelvesOutside");
			MaxItemHeight = PixGame.PixelScale * 8;
		}
	}

	public class Dresser : ItemContainer
	{
		public Dresser()
		{
			Image = PixGame.Instance.GetImage("Dresser");
			Open = true;
			ItemYOffset = PixGame.PixelScale * 11;
			MaxItemWidth = PixGame.PixelScale * 16;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on Dresser";
		}
	}

	public class Bed : InteractableEntity
	{
		public Bed()
		{
			PixImage image = PixGame.Instance.GetImage("Bed");
			Animation = new PixAnimation(image);
			Animation.AddSequence("Default", new int[] { 0 });
			// Besides the default frame, a two-frame GirlSleep sequence is defined for whatever
			// code plays it.
			Animation.AddSequence("GirlSleep", new int[] { 1, 2 }, 0.6f);
			ActionString = "Go to Bed";
		}

		public override bool Interact(RoomObject entity)
		{
			// Other entities get false with no speech; the player hears a refusal, and the call
			// still returns true.
			if (!(entity is AdventurePlayer))
				return false;

			InGame.Instance.Player.SayText("Sleep?! Sleep is for the weak.\nWe need to get candy!");
			return true;
		}
	}

	public class BrotherBed : InteractableEntity
	{
		public BrotherBed()
		{
			PixImage animImage = PixGame.Instance.GetImage("BrotherBed");
			Animation = new PixAnimation(animImage);
			Animation.AddSequence("Default", new int[] { 0 });
			// Frame 0 is the default, and BrotherInBed alternates frames 1 and 2.
			Animation.AddSequence("BrotherInBed", new int[] { 1, 2 }, 0.2f);
		}
	}

	public class BedParents : RoomObject
	{
		public BedParents()
		{
			PixImage animImage = PixGame.Instance.GetImage("BedParents");
			Animation = new PixAnimation(animImage);
			Animation.AddSequence("Default", new int[] { 0 });
			// MomInBed is a single frame, frame 1.
			Animation.AddSequence("MomInBed", new int[] { 1 });
		}
	}

	public class KittyBed : InteractableEntity
	{
		public KittyBed()
		{
			Image = PixGame.Instance.GetImage("KittyBed");
			LookAtString = "That's Snowball's bed.\nI remember when she\nwas just a kitten...";
			Name = "Kitty Bed";
		}
	}
}
