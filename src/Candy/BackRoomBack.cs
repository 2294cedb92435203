using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  /// <summary>
  /// Outside half of the back room. Fence pieces at depth 0.91 close off the yard, leaving only the
  /// right exit.
  /// </summary>
  public class BackRoomBack : OutsideRoom
  {
    public BackRoomBack()
			: base("HouseBack", -3, 0, "BackRoomBack")
    {
      AddRightExit();

      var fenceFront = new SimpleObject("FrontFenceStartBlocked");
      fenceFront.Depth = 0.91f;
      // Starts one pixel unit left of the room so no gap shows at the edge.
      AddObject(fenceFront, -PixGame.PixelScale, FloorFront);

			var blockedSatirically = new TiledObject("FrontFence", 11, false, false);
      blockedSatirically.Depth = 0.91f;
      AddObject(blockedSatirically, PixGame.PixelScale * 5, FloorBack);

      var bush = new SimpleObject("FallBush");
      bush.X = EndX - PixGame.PixelScale * 45;
      bush.Y = FloorBack - bush.Height;
      AddObject(bush);
    }
  }
}
