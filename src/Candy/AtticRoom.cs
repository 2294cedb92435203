/*
 * Shared base for both attic rooms: it fixes the light level at 0.8 and sets a camera Y offset of
 * 20 scaled pixels and front, mid and back floor offsets of 0, 1 and 2 scaled pixels.
 */
using PixelEngine;
using Microsoft.Xna.Framework;
using AdventureLib;

namespace Candy
{
  public class AtticRoom : CandyRoom
  {
    public override float LightLevel
    {
      get { return 0.8f; }
    }

    public AtticRoom(string zone, float startX, float startY, string backdropName)
      : base(zone, startX, startY, backdropName)
    {
      CameraYOffset = PixGame.PixelScale * 20;
      FloorFrontOffset = 0;
      FloorMidOffset = PixGame.PixelScale * 1;
      FloorBackOffset = PixGame.PixelScale * 2;
    }
  }
}
