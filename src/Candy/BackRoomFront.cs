/*
 * Builds the front back room with no objects; it only sets EndMoveX to 55 scaled pixels past
 * StartX.
 */
using AdventureLib;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class BackRoomFront : InsideRoom
  {
    public BackRoomFront() : base("HouseFront", 3, 0, "BackRoomFront")
    {
      EndMoveX = StartX + PixelEngine.PixGame.PixelScale * 55;
    }
  }
}
