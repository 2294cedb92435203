/*
 * Builds the upstairs hallway with a linen closet holding the white sheet, a Ladder exposed
 * publicly, and a kitty bed resting on FloorMid. Start and Stop only call the base versions.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy
{
  public class Hallway : InsideRoom
  {
    public Ladder Ladder { get; private set; }

    public Hallway()
			: base("HouseFront", Room.RoomWidth, -29 * PixGame.PixelScale, "Hallway")
    {
      LinenCloset closet = new LinenCloset();
      AddObject(closet, PixGame.PixelScale * 85, FloorMid);
      AddItemToContainer(new WhiteSheet(), closet);

      Ladder = new Ladder();
      AddObject(Ladder, PixGame.PixelScale * 109, FloorMid);

      var kittyBed = new KittyBed();
      kittyBed.X = StartX + PixGame.PixelScale * 68;
      kittyBed.Y = FloorMid - kittyBed.Height;
      AddObject(kittyBed);
    }

    public override void Start()
    {
      base.Start();
    }

    public override void Stop()
    {
      base.Stop();
    }
  }
}
