/*
 * Builds the basement back room with only a left exit, sets EndMoveX to 55 scaled pixels past
 * StartX, and puts the voice recorder inside an end table.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class BackRoomBasement : InsideRoom
  {
    public BackRoomBasement()
      : base("HouseFront", 3, 1, "BackRoomBasement")
    {
      AddLeftExit();
      EndMoveX = StartX + PixGame.PixelScale * 55;

      EndTable endTable = new EndTable();
      AddObject(endTable, PixGame.PixelScale * 35, FloorMid);
      AddItemToContainer(new VoiceRecorder(), endTable);
    }
  }
}
