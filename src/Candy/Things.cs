/*
 * More openable containers: a linen closet with its own hit box while closed, and storage boxes
 * that differ in image, item offset or opening behaviour.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class LinenCloset : OpenableContainer
	{
		public override Rectangle BoundingBox
		{
			get
			{
				// While closed, the box is 12 scaled pixels wide from X,Y at the object's height,
				// instead of the base box used once the closet is open.
				if (Open)
					return base.BoundingBox;
				else
					return new Rectangle((int)X, (int)Y, PixGame.PixelScale * 12, (int)height);
			}
		}

		public LinenCloset() : base("LinenCloset")
		{
			Name = "Linen Closet";
			ShortName = "Closet";
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 18;
			MaxItemWidth = PixGame.PixelScale * 8;
			MaxItemHeight = PixGame.PixelScale * 6;
		}
	}

	public class StorageBox : OpenableContainer
	{
		public StorageBox() : base("StorageBox2")
		{
			Name = "Storage Box";
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 7;
			MaxItemWidth = PixGame.PixelScale * 9;
			MaxItemHeight = PixGame.PixelScale * 10;
			// Items go 0.01 deeper than this box's 0.39 depth.
			Depth = 0.39f;
			ItemDepthOffset = 0.01f;
		}
	}

	public class StorageBoxEmpty : StorageBox
	{
		/// <summary>
		/// Per instance and never saved, so the "empty" line plays on the first player open after
		/// each construction.
		/// </summary>
		private bool firsttime = true;

		public StorageBoxEmpty() : base()
		{

		}

		public override bool OpenContainer(RoomObject entity)
		{
			if(entity is Player && firsttime)
			{
				InGame.Instance.Player.SayText("It's empty.");
				firsttime = false;
			}
			return base.OpenContainer(entity);
		}
	}

	public class StorageBoxHoliday : StorageBox
	{
		public StorageBoxHoliday() : base()
		{
			Image = PixGame.Instance.GetImage("StorageBox");
			ItemXOffset = PixGame.PixelScale * 5;
		}
	}

	public class StorageBoxDad : StorageBox
	{
		public static StorageBoxDad Instance { get; private set; }

		public StorageBoxDad() : base()
		{
			// Each construction overwrites Instance, so it refers to the most recently built box.
			Instance = this;
			Image = PixGame.Instance.GetImage("StorageBox");
			ItemXOffset = PixGame.PixelScale * 5;
			// The lock is decided once, at construction, by whether GaveDadMagazine is present.
			if (!PixSaveState.HasKey("GaveDadMagazine"))
			{
				Locked = true;
				LockedText = "Dad's sitting on it!";
			}
		}
	}
}
