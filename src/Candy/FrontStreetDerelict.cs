/*
 * Builds the street in front of the derelict house: fence runs on both sides of a gate container
 * and a right-hand exit. A no-trespassing sign is put in the gate unless the save state already
 * holds NoTrespassing.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class FrontStreetDerelict : OutsideRoom
    {
        public FrontStreetDerelict() : base("FrontStreet", -2, 0, "FrontStreetDerelict")
        {
            AddRightExit();

            var fence = new TiledObject("StreetFence", 5);
            // A tiny depth bump keeps this run from sharing a depth value with the run placed
            // after it.
            fence.Depth += 0.001f;
            AddObject(fence, -PixGame.PixelScale, FloorBack);
            var fence2 = new TiledObject("StreetFence", 1);
            AddObject(fence2, PixGame.PixelScale * 46, FloorBack);
            // Colours are set after AddObject, and the two left-hand runs share one grey.
            fence.Color = fence2.Color = new PixColor(167, 167, 167);

            ItemContainer gate = new ItemContainer()
            {
                Name = "Gate",
                Image = PixGame.Instance.GetImage("GateFront"),
                Open = true,
                Depth = 0.9f,
                LookAtString = "It's locked shut.\nNothing in there anyway.",
                ItemYOffset = PixGame.PixelScale * 7,
                AcceptsItems = false
            };
            AddObject(gate, PixGame.PixelScale * 36, FloorBack);
            if (!PixSaveState.HasKey("NoTrespassing"))
            {
                // The sign goes inside the gate container instead of being placed loose in the
                // room.
                AddItemToContainer(new NoTrespassingSign(), gate);
            }

            var fence3 = new TiledObject("StreetFence", 4);
            fence3.Depth += 0.001f;
            AddObject(fence3, PixGame.PixelScale * 63, FloorBack);
            var fence4 = new TiledObject("StreetFence", 2);
            AddObject(fence4, PixGame.PixelScale * 105, FloorBack);
            // The right-hand runs use the same colour as the derelict yard's fence.
            fence3.Color = fence4.Color = new PixColor(87, 122, 122);
        }
    }
}
