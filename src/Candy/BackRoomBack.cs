/*
 * Builds the outdoor back side of the back room with a right exit, a blocked fence start piece and
 * an 11-tile fence, both at depth 0.91, and a bush near the right end.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class BackRoomBack : OutsideRoom
  {
    public BackRoomBack()
			: base("HouseBack", -3, 0, "BackRoomBack")
    {
      AddRightExit();

      var fenceFront = new SimpleObject("FrontFenceStartBlocked");
      fenceFront.Depth = 0.91f;
      AddObject(fenceFront, -PixGame.PixelScale, FloorFront);

			var fence = new TiledObject("FrontFence", 11, false, false);
      fence.Depth = 0.91f;
      AddObject(fence, PixGame.PixelScale * 5, FloorBack);

      var bush = new SimpleObject("FallBush");
      // The bush is placed by hand so that its bottom rests on FloorBack: Y is FloorBack minus its
      // height, and X is 45 scaled pixels left of EndX.
      bush.X = EndX - PixGame.PixelScale * 45;
      bush.Y = FloorBack - bush.Height;
      AddObject(bush);
    }
  }
}
