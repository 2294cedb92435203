/*
 * Builds the parents' bedroom with a window, a cupboard holding the scissors, a dresser, the bed
 * and a red sash. The window is exposed through a public property so code outside the room can
 * reach it.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
  public class BedroomParents : InsideRoom
  {
    public InsideWindow Window { get; private set; }

    public BedroomParents()
      : base("HouseFront", 2 * Room.RoomWidth, -29 * PixGame.PixelScale, "BedroomParents")
    {
      Window = new InsideWindow();
      Window.X = StartX + (PixGame.PixelScale * 25);
      Window.Y = StartY + (PixGame.PixelScale * 23);
      AddObject(Window);

      Cupboard cupboard = new Cupboard();
      cupboard.X = StartX + PixGame.PixelScale * 50;
      cupboard.Y = FloorBack - cupboard.Height;
      AddObject(cupboard);
      AddItemToContainer(new Scissors(), cupboard);

      Dresser dresser = new Dresser();
      dresser.X = StartX + PixGame.PixelScale * 70;
      dresser.Y = FloorBack - dresser.Height;
      AddObject(dresser);

      BedParents bed = new BedParents();
      // The bed is right-aligned: its right edge ends 10 scaled pixels before EndX and its bottom
      // rests on FloorMid.
      bed.X = EndX - bed.Width - (PixGame.PixelScale * 10);
      bed.Y = FloorMid - bed.Height;
      AddObject(bed);

      var sash = new RedSash();
      AddObject(sash, PixGame.PixelScale * 115, FloorMid);
      // The sash's floor level is overridden after it is placed, setting it 20 units above
      // FloorMid.
      sash.FloorLevel = FloorMid - 20;
    }
  }
}
