/*
 * Builds the back porch with a porch fence at depth 0.01 along EndY, a front fence starting one
 * scaled pixel before the next room width, shelves holding black paint, and an outside window
 * right-aligned 15 scaled pixels from EndX.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
  public class Porch : OutsideRoom
  {

    public Porch()
      : base("HouseBack", 0, 0, "Porch")
    {
      TiledObject porchFence = new TiledObject("PorchFence", 19);
      porchFence.Depth = .01f;
      AddObject(porchFence, 0, EndY);

      TiledObject frontFence = new TiledObject("FrontFence", 19);
      AddObject(frontFence, Room.RoomWidth - PixGame.PixelScale, EndY);

      ShelvesOutside shelves = new ShelvesOutside();
      AddObject(shelves, PixGame.PixelScale * 42, FloorMid);
      AddItemToContainer(new BlackPaint(), shelves);

      var window = new OutsideWindow();
      window.X = EndX - window.Width - (PixGame.PixelScale * 15);
      window.Y = StartY + (PixGame.PixelScale * 22);
      AddObject(window);
    }
  }
}
