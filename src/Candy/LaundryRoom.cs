/*
 * Builds the laundry room by passing fixed arguments to InsideRoom and moving StartMoveX 33 pixel
 * units to the right. It then places a furnace, a toolbox holding a screwdriver, a washing
 * machine, and a dryer holding a bandana. The furnace, washer and dryer sit at pixel-scaled
 * offsets from StartX. Their Y values put their bottoms on a floor line, found by subtracting each
 * object's height from FloorFront or FloorMid.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class LaundryRoom : InsideRoom
    {
        public LaundryRoom() : base ("HouseFront", 2, 1, "LaundryRoom")
        {
            this.StartMoveX += PixGame.PixelScale * 33;
            
            Furnace furnace = new Furnace();
            furnace.X = this.StartX + PixGame.PixelScale * 20;
            furnace.Y = this.FloorFront - furnace.Height;
            this.AddObject(furnace);
            
            Toolbox laundryToolbox = new Toolbox();
            this.AddObject(laundryToolbox, PixGame.PixelScale * 37, this.FloorBack);
            this.AddItemToContainer(new ScrewDriver(), laundryToolbox);

            WashingMachine washer = new WashingMachine();
            washer.X = this.StartX + PixGame.PixelScale * 60;
            washer.Y = this.FloorMid - washer.Height;
            this.AddObject(washer);

            ClothesDryer dryer = new ClothesDryer();
            dryer.X = this.StartX + PixGame.PixelScale * 85;
            dryer.Y = this.FloorMid - dryer.Height;
            this.AddObject(dryer);
            this.AddItemToContainer(new Bandana(), dryer);
        }
    }
}
