/*
 * Configures an openable first aid kit that shows its item 8 scaled pixels down, refuses items
 * from the player and has a fixed look-at line.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class FirstAidKit : OpenableContainer
    {
        public FirstAidKit()
            : base("FirstAidKit")
        {
            Name = "First Aid Kit";
            ItemYOffset = PixGame.PixelScale * 8;
            AcceptsItems = false;
            LookAtString = "A first aid kit in a tree house?\n" +
                           "Man, he must really be accident prone.";
        }
    }
}
