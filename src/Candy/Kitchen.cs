/*
 * Builds the kitchen: a table and chair, a wall shelf holding three jars, and a fridge, oven and
 * sink in a row along the back. Dad sits here only once GaveDadMagazine is set, and the pumpkin
 * stays on the table until PumpkinOnTable is set, mirroring AtticRight and FrontYard.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class Kitchen : InsideRoom
  {
    public Door StairsUp { get; private set; }
    public Sink Sink { get; private set; }

    private Table table;

    public SimpleObject Chair { get; private set; }

    public Kitchen()
      : base("HouseFront", 1, 0, "Kitchen")
    {
      table = new Table();
      table.X = StartX + PixGame.PixelScale * 24;
      table.Y = FloorMid - table.Height;
      AddObject(table);

      Chair = new SimpleObject("ChairKitchen");
      AddObject(Chair, PixGame.PixelScale * 50, FloorMid);

      if (PixSaveState.HasKey("GaveDadMagazine"))
      {
        var dad = new Dad();
        dad.Depth = 0.35f;
        AddObject(dad, PixGame.PixelScale * 46, FloorMid);
      }

      if (!PixSaveState.HasKey("PumpkinOnTable"))
      {
        AddItemToContainer(new Pumpkin(), table);
      }

      SimpleObject shelf = new SimpleObject("KitchenShelf");
      shelf.X = StartX + PixGame.PixelScale * 50;
      shelf.Y = StartY + PixGame.PixelScale * 20;
      AddObject(shelf);

      JarRice rice = new JarRice();
      rice.X = shelf.X + PixGame.PixelScale * 3;
      // Each jar's bottom sits one scaled pixel below the shelf's top, and each following jar
      // starts 5 scaled pixels right of the previous jar's right edge, so the jars must be placed
      // in this order.
      rice.Y = shelf.Y - rice.Height + PixGame.PixelScale;
      AddObject(rice);

      JarFlour flour = new JarFlour();
      flour.X = rice.BoundingBox.Right + (PixGame.PixelScale * 5);
      flour.Y = shelf.Y - flour.Height + PixGame.PixelScale;
      AddObject(flour);

      JarSugar sugar = new JarSugar();
      sugar.X = flour.BoundingBox.Right + (PixGame.PixelScale * 5);
      sugar.Y = shelf.Y - sugar.Height + PixGame.PixelScale;
      AddObject(sugar);

      Fridge fridge = new Fridge();
      // The appliances are laid out right to left: the fridge ends 8 scaled pixels before EndX,
      // and the oven and sink each end one scaled pixel left of the one before, so the order
      // matters.
      fridge.X = EndX - fridge.Width - PixGame.PixelScale * 8;
      fridge.Y = FloorBack - fridge.Height;
      AddObject(fridge);

      Oven oven = new Oven();
      oven.X = fridge.X - oven.Width - PixGame.PixelScale;
      oven.Y = FloorBack - oven.Height;
      AddObject(oven);

      Sink = new Sink();
      Sink.X = oven.X - Sink.Width - PixGame.PixelScale;
      Sink.Y = FloorBack - Sink.Height;
      AddObject(Sink);
    }
  }
}
