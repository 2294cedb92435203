/*
 * Builds the garage with a car, the garage door, a wall switch that toggles the door, shelves with
 * tin foil, a fridge, and a coat rack holding a black coat. Both exits require the player's feet
 * to be below FloorBack, and the left exit also requires the door to be open. Backyard reads the
 * same door state for its right exit.
 */
using PixelEngine;
using Microsoft.Xna.Framework;
using AdventureLib;

namespace Candy
{
  public class Garage : InsideRoom
  {
    public GarageDoor GarageDoor { get; private set; }

    public override bool HasLeftExit
    {
      // The player's bounding-box bottom must be past FloorBack, which is lower on screen because
      // Y grows downward here, and the door must be open.
      get { return AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack && GarageDoor.Open; }
    }

    public override bool HasRightExit
    {
      get { return AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack; }
    }

    public Garage()
      : base("HouseBack", -1, 0, "Garage")
    {
      Car car = new Car();
      car.X = StartX + (PixGame.PixelScale * 10);
      car.Y = FloorMid - car.Height;
      AddObject(car);

      GarageDoor = new GarageDoor();
      // The door sits left of StartX and overlaps the room by 2 scaled pixels.
      GarageDoor.X = StartX - GarageDoor.Width + (PixGame.PixelScale * 2);
      GarageDoor.Y = FloorFront - GarageDoor.Height;
      AddObject(GarageDoor);

      WallSwitch wallSwitch = new WallSwitch();
      wallSwitch.ActionString = "Use Door Control";
      // Each use plays a click and flips the door, which opens or closes this room's left exit and
      // Backyard's right exit together.
      wallSwitch.SwitchAction = delegate()
      {
        PixGame.Instance.PlaySound("Click");
        GarageDoor.Toggle();
      };
      wallSwitch.X = StartX + (PixGame.PixelScale * 55);
      wallSwitch.Y = FloorBack - (PixGame.PixelScale * 10);
      AddObject(wallSwitch);

      Shelves shelves = new Shelves();
      shelves.X = StartX + (PixGame.PixelScale * 62);
      shelves.Y = FloorBack - shelves.Height;
      AddObject(shelves);
      AddItemToContainer(new TinFoil(), shelves);

      Fridge fridge = new Fridge();
      fridge.X = StartX + (PixGame.PixelScale * 87);
      fridge.Y = FloorBack - fridge.Height;
      AddObject(fridge);

      CoatRack coatRack = new CoatRack();
      AddObject(coatRack, PixGame.PixelScale * 100, FloorBack);
      AddItemToContainer(new BlackCoat(), coatRack);
    }

    /// <summary>
    /// The left object check follows HasLeftExit, regardless of y.
    /// </summary>
    public override bool HasObjectLeft(float y)
    {
      return HasLeftExit;
    }
  }
}
