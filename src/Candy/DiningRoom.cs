/*
 * Builds the dining room around the table: a clock, the table with a candy bowl and four chairs
 * placed relative to it, a cupboard holding the serrated knife, and a painting. A popcorn ball
 * appears only when the player has at least three candies in the bowl and GotRidOfCrows is not yet
 * set. This check runs once, when the room is constructed.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class DiningRoom : InsideRoom
  {
    public GrandfatherClock Clock { get; private set; }

    public DiningRoom()
      : base("HouseFront", 2, 0, "DiningRoom")
    {
      Clock = new GrandfatherClock();
      Clock.X = StartX + (PixGame.PixelScale * 10);
      Clock.Y = FloorMid - Clock.Height;
      AddObject(Clock);

      DiningTable table = new DiningTable();
      // The table takes no items, so the bowl is added as its own object on the tabletop, one
      // scaled pixel below table.Y.
      table.AcceptsItems = false;
      table.X = StartX + (PixGame.PixelScale * 35);
      table.Y = FloorMid - table.Height;
      AddObject(table);

      var bowl = new CandyBowl();
      // The bowl's depth is 0.001 below the table's and each chair's depth is 0.01 above it, so
      // they layer relative to the table whatever its depth is.
      bowl.Depth = table.Depth - .001f;
      AddObject(bowl, PixGame.PixelScale * 37, table.Y + PixGame.PixelScale);

      SimpleObject chair1 = new SimpleObject("ChairLeft");
      chair1.Depth = table.Depth + 0.01f;
      chair1.X = table.X - (PixGame.PixelScale * 2);
      chair1.Y = FloorMid - chair1.Height;
      AddObject(chair1);

      SimpleObject chair2 = new SimpleObject("ChairRight");
      chair2.Depth = table.Depth + 0.01f;
      // The right chair sits 4 scaled pixels inside the table's right edge, the left chair extends
      // 2 outside the left edge, and the two center chairs sit 10 and 20 in.
      chair2.X = table.X + table.Width - (PixGame.PixelScale * 4);
      chair2.Y = FloorMid - chair2.Height;
      AddObject(chair2);

      SimpleObject chair3 = new SimpleObject("ChairCenter");
      chair3.Depth = table.Depth + 0.01f;
      chair3.X = table.X + PixGame.PixelScale * 10;
      chair3.Y = FloorMid - chair3.Height;
      AddObject(chair3);

      SimpleObject chair4 = new SimpleObject("ChairCenter");
      chair4.Depth = table.Depth + 0.01f;
      chair4.X = table.X + PixGame.PixelScale * 20;
      chair4.Y = FloorMid - chair4.Height;
      AddObject(chair4);

      var cupboard = new Cupboard();
      cupboard.X = StartX + PixGame.PixelScale * 85;
      cupboard.Y = FloorMid - cupboard.Height;
      AddObject(cupboard);

      var fallTrees = new InteractableEntity("PaintingFallTrees");
      fallTrees.Name = "Painting";
      AddObject(fallTrees, PixGame.PixelScale * 44, FloorMid - PixGame.PixelScale * 18);

      if (InGame.Instance.Player.NumCandyInBowl >= 3 && !PixSaveState.HasKey("GotRidOfCrows"))
      {
        AddObject(new PopcornBall(), PixGame.PixelScale * 50, FloorMid);
      }

      AddItemToContainer(new SerratedKnife(), cupboard);
    }
  }
}
