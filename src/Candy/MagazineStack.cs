/*
 * An open container with the magazine stack image that refuses items from the player; its look-at
 * text changes once the "GaveDadMagazine" save key exists.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class MagazineStack : ItemContainer
    {
        public MagazineStack()
        {
            Image = PixGame.Instance.GetImage("MagazineStack");
            Name = "Magazines";
            Open = true;
            AcceptsItems = false;
        }

        public override string LookAtString
        {
            get
            {
                if (PixSaveState.HasKey("GaveDadMagazine"))
                    return "A whole stack of Fishing Monthly magazines.\n" +
                        "Yikes.";
                else return "A stack of free magazines. Fishing Monthly?!";
            }
        }
    }
}
