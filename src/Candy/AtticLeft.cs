/*
 * Builds the left attic room: a right exit, a walk start seven scaled pixels past StartX, crates
 * as scenery, and three containers that each start with one item: the unitard in the storage box,
 * the small box on the outdoor shelves and the Santa hat in the holiday box.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
  public class AtticLeft : AtticRoom
  {
    public AtticLeft()
			: base("HouseFront", 0, -77 * PixGame.PixelScale, "RoofLeft")
    {
      AddRightExit();

      StartMoveX = StartX + PixGame.PixelScale * 7;

      StorageBox box = new StorageBox();
      AddObject(box, PixGame.PixelScale * 15, FloorMid);
      AddItemToContainer(new BlackUnitard(), box);

      ShelvesOutside shelves = new ShelvesOutside();
      AddObject(shelves, PixGame.PixelScale * 24, FloorMid);
      AddItemToContainer(new SmallBox(), shelves);

      AddObject(new SimpleObject("Crates"), PixGame.PixelScale * 85, FloorBack);
      StorageBoxHoliday holidayBox = new StorageBoxHoliday();
      AddObject(holidayBox, PixGame.PixelScale * 63, FloorMid);
      AddItemToContainer(new SantaHat(), holidayBox);
    }
  }
}
