/*
 * Builds the front yard and, on entry, handles two follow-ups: it pulls the brother in beside the
 * player if his room is in the FrontStreet zone, and it speaks a one-time candy reminder. The
 * pumpkin sits on the end table only once PumpkinOnTable is set; until then Kitchen keeps it on
 * its own table, so it is only ever in one place.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class FrontYard : OutsideRoom
	{
		public SideDoor SideDoor { get; private set; }

    public float NextYardGroundLevel { get; private set; }

    public FrontYard() : base("HouseFront", -1, 0, "FrontYard")
    {
      // This ground line is 4 scaled pixels above EndY; the tiled fence and the bottom of the dog
      // house both sit on it.
      NextYardGroundLevel = EndY - PixGame.PixelScale * 4;

      TiledObject frontFence = new TiledObject("FrontFence", 19);
      frontFence.Depth = .91f;
      AddObject(frontFence, 0, NextYardGroundLevel);

      SimpleObject bush = new SimpleObject("FallBush");
      bush.X = StartX + PixGame.PixelScale * 4;
      bush.Y = FloorBack - bush.Height;
      bush.Depth = .94f;
      AddObject(bush);
			bush = new SimpleObject("FallBush");
			bush.X = StartX + PixGame.PixelScale * 55;
			bush.Y = FloorBack - bush.Height;
			bush.Depth = .94f;
			AddObject(bush);

      EndTable endTable = new EndTable();
      AddObject(endTable, PixGame.PixelScale * 80, FloorMid);
      if (PixSaveState.HasKey("PumpkinOnTable"))
      {
        AddItemToContainer(new Pumpkin(), endTable);
      }

      var doghouse = new InteractableEntity();
      doghouse.InitializeFromSimpleImage("DogHouse");
      doghouse.Name = "Dog House";
      doghouse.LookAtString = "Mr. Pickles doesn't seem\nto be there right now.";
      doghouse.X = StartX + PixGame.PixelScale * 95;
      doghouse.Y = NextYardGroundLevel - doghouse.Height;
      doghouse.Depth = 0.95f;
      AddObject(doghouse);
    }

    public override void Start()
    {
      base.Start();
      // This runs only when the player is in this room and the brother has a room in the
      // FrontStreet zone. He is moved 10 scaled pixels right of the player onto FloorMid, and his
      // behaviors are then cleared.
      if (InGame.Instance.Player.Room == this && Brother.Instance.Room != null &&
        Brother.Instance.Room.Zone == "FrontStreet")
      {
        Brother.Instance.Room = this;
        Brother.Instance.X = InGame.Instance.Player.X + (PixGame.PixelScale * 10);
        Brother.Instance.Y = FloorMid - Brother.Instance.Height;
        Brother.Instance.ClearBehaviors();
      }
      if (InGame.Instance.Player.CommentOnCandy)
      {
        InGame.Instance.Player.SayText("We should put the candy we've\n" +
          "collected into our candy bowl.");
        // The flag is cleared right after speaking, so the reminder plays once until something
        // sets it again.
        InGame.Instance.Player.CommentOnCandy = false;
      }
    }
  }
}
