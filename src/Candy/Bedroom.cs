/*
 * Builds the player's bedroom with a bed resting on FloorMid 10 scaled pixels past StartX, a
 * mirror on the back floor and a wardrobe; it adds no exits and makes no save-state checks.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using Microsoft.Xna.Framework.Input;
using AdventureLib;

namespace Candy
{
  public class Bedroom : InsideRoom
  {
    public Bedroom()
      : base("HouseFront", (0) * Room.RoomWidth, -29 * PixGame.PixelScale,
      "Bedroom")
    {
      Bed bed = new Bed();
      bed.X = StartX + PixGame.PixelScale * 10;
      bed.Y = FloorMid - bed.Height;
      AddObject(bed);

      AddObject(new Mirror(), PixGame.PixelScale * 75, FloorBack);

      Wardrobe wardrobe = new Wardrobe();
      AddObject(wardrobe, PixGame.PixelScale * 50, FloorMid);
    }
  }
}
