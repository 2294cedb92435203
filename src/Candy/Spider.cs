/*
 * A hangable rubber spider that shows the Spider image when loose and the SpiderHanging animation
 * when hung.
 */
using PixelEngine;

namespace Candy
{
    public class Spider : HangableItem
    {
        public Spider() : base("Spider", "SpiderHanging")
        {
            Name = "Rubber Spider";
            LookAtString = "Eek, a 'Scary' Spider...";
        }
    }
}
