/*
 * Fixed scenery with the tackle box image, a name and a look-at line; it adds no behavior of its
 * own.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class TackleBox : InteractableEntity
    {
        public TackleBox() : base("TackleBox")
        {
            Name = "Tackle Box";
            LookAtString = "I'd better keep out of\nDad's fishing stuff this time.";
        }
    }
}
