/*
 * Builds the brother's bedroom with his bed, a belt, the RC car, a cupboard, and two look-only
 * props that have custom names and look-at text. The bed is exposed through BrotherBed so that
 * code outside the room can reach it.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using Microsoft.Xna.Framework.Input;
using AdventureLib;

namespace Candy
{
  public class BedroomBrother : InsideRoom
  {
    public BrotherBed BrotherBed { get; private set; }
    
    public BedroomBrother()
      : base("HouseBack", -Room.RoomWidth, -29 * PixGame.PixelScale, 
      "BedroomBrother")
    {
      BrotherBed = new BrotherBed();
      BrotherBed.X = StartX + PixGame.PixelScale * 10;
      BrotherBed.Y = FloorMid - BrotherBed.Height;
      AddObject(BrotherBed);

      Belt belt = new Belt();
      AddObject(belt, PixGame.PixelScale * 18, FloorMid);

      AddObject(new RCCarAsItem(), PixGame.PixelScale * 60, FloorMid);

      Cupboard cupboard = new Cupboard();
      cupboard.X = StartX + PixGame.PixelScale * 100;
      cupboard.Y = FloorBack - cupboard.Height;
      AddObject(cupboard);

      // The spider is put in the cupboard only while the SpiderOnCar save key is absent.
      if (!PixSaveState.HasKey("SpiderOnCar"))
        AddItemToContainer(new Spider(), cupboard);

      AddObject(new InteractableEntity("ClothesBasket") { Name = "Dirty Sheet", 
      LookAtString = "No way. I am Not going to do\nmy brother's laundry again."}, 
      PixGame.PixelScale * 114, 
        FloorMid);

      // Unlike the other props, the poster is raised 10 scaled pixels above FloorMid.
      AddObject(new InteractableEntity("DragonPoster") { Name = "Poster", 
      LookAtString = "It's promoting my brother's\nmost recent game obsession." +
      "\nIt's pretty cute."}, 
      PixGame.PixelScale * 40, 
        FloorMid - PixGame.PixelScale * 10);
    }
  }
}
