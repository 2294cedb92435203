/*
 * A hangable rubber bat that shows the Bat image when loose and the BatHanging animation when
 * hung.
 */
using PixelEngine;

namespace Candy
{
    public class Bat : HangableItem
    {
        public Bat() : base("Bat", "BatHanging")
        {
            Name = "Rubber Bat";
            LookAtString = "Creepy.";
        }
    }
}
