/*
 * Builds the outside back wall with a single public window, right-aligned 25 scaled pixels from
 * EndX and 23 below StartY, with DoorEntityYOffset set to 3 scaled pixels.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
  public class WallOutsideBack : OutsideRoom
  {
    public OutsideWindow Window { get; private set; }

    public WallOutsideBack()
      : base("HouseBack", -2, -1, "HouseWallBack")
    {
      Window = new OutsideWindow();
      Window.X = EndX - Window.Width - (PixGame.PixelScale * 25);
      Window.Y = StartY + (PixGame.PixelScale * 23);
      Window.DoorEntityYOffset = PixGame.PixelScale * 3;
      AddObject(Window);
    }
  }
}
