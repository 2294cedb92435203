/*
 * An open scarecrow container that refuses items from the player and can show an item up to 8 by 6
 * scaled pixels, 2 down; its look-at text changes once "GotRidOfCrows" is saved.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class ScareCrow : ItemContainer
    {
        public override string LookAtString
        {
            get
            {
                if (PixSaveState.HasKey("GotRidOfCrows"))
                    return "He wasn't very effective...";
                else return "He isn't very scary...";
            }
        }

        public ScareCrow()
        {
            Image = PixGame.Instance.GetImage("ScareCrow");
            Name = "Scarecrow";
            Open = true;
            AcceptsItems = false;
            ItemYOffset = PixGame.PixelScale * 2;
            MaxItemWidth = PixGame.PixelScale * 8;
            MaxItemHeight = PixGame.PixelScale * 6;
        }
    }
}
