/*
 * Builds the front of the far yard, which starts three room widths plus 57 scaled pixels in, with
 * an 11-tile fence along FloorBack and a blocking end piece on FloorFront, both at depth 0.91.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class BackerYardFront : OutsideRoom
  {
    public BackerYardFront()
      : base("HouseFront", (Room.RoomWidth * 3) +
      PixGame.PixelScale * 57, 0, "FrontYard")
    {
      TiledObject frontFence = new TiledObject("FrontFence", 11, false, false);
      frontFence.Depth = 0.91f;

      SimpleObject frontFenceBlocked = new SimpleObject("FrontFenceEndBlocked");
      frontFenceBlocked.Depth = 0.91f;

      AddObject(frontFenceBlocked, PixGame.PixelScale * 66, FloorFront);
      AddObject(frontFence, 0, FloorBack);
    }
  }
}
