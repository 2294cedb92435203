/*
 * An open tombstone container that refuses items from the player, shows a held item one scaled
 * pixel left and twelve down, and sets a default look-at line.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class TombStone : ItemContainer
    {
        public TombStone()
        {
            Image = PixGame.Instance.GetImage("TombStone1");
            Name = "Tomb Stone";
            LookAtString = "Here lies... I'm a container; set my text there.";
            Open = true;
            AcceptsItems = false;
            ItemXOffset = PixGame.PixelScale * -1;
            ItemYOffset = PixGame.PixelScale * 12;
        }
    }
}
