/*
 * Sets up a scenery container with the coat rack image that starts open, refuses items from the
 * player, and shows a held item offset 6 scaled pixels right and 12 down.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class CoatRack : ItemContainer
    {
        public CoatRack()
        {
            Image = PixGame.Instance.GetImage("CoatRack");
            Name = "Coat Rack";
            Open = true;
            AcceptsItems = false;
            ItemXOffset = PixGame.PixelScale * 6;
            ItemYOffset = PixGame.PixelScale * 12;
        }
    }
}
