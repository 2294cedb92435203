/*
 * Builds the backyard with a left exit, two bushes on FloorBack, a stuck storage bin holding the
 * utility belt, and a broom.
 */
using PixelEngine;
using Microsoft.Xna.Framework;
using AdventureLib;

namespace Candy
{
  public class Backyard : OutsideRoom
  {
    /// <summary>
    /// The right exit exists only while the garage door is open, and this is read live from the
    /// room registered as Garage. That room must be a Garage or the cast throws. Toggling the
    /// garage wall switch therefore opens or closes this exit too.
    /// </summary>
    public override bool HasRightExit
    {
      get
      {
        Garage garage = (Garage)AdventureGameState.Instance.GetRoom("Garage");
        return garage.GarageDoor.Open;
      }
    }

    public Backyard()
      : base("HouseBack", -2, 0, "Backyard")
    {
      AddLeftExit();
      SimpleObject bush = new SimpleObject("FallBush");
      bush.X = StartX + (PixGame.PixelScale * 40);
      bush.Y = FloorBack - bush.Height;
      AddObject(bush);
      bush = new SimpleObject("FallBush");
      bush.X = StartX + (PixGame.PixelScale * 90);
      bush.Y = FloorBack - bush.Height;
      AddObject(bush);

      StorageBinStuck bin = new StorageBinStuck();
      AddObject(bin, PixGame.PixelScale * 53, FloorMid);
      AddItemToContainer(new UtilityBelt(), bin);

      var broom = new Broom();
      AddObject(broom, PixGame.PixelScale * 77, FloorMid);
    }

    /// <summary>
    /// Reports an object on the right under the same condition as the right exit, regardless of y.
    /// </summary>
    public override bool HasObjectRight(float y)
    {
      return HasRightExit;
    }
  }
}
