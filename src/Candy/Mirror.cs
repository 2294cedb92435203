/*
 * The look-at text comes from the player's current costume, so it changes with the costume; the
 * entity uses the Dresser image under the name Mirror.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Mirror : InteractableEntity
    {
        public override string LookAtString
        {
            get
            {
                return InGame.Instance.Player.Costume.MirrorText;
            }
        }

        public Mirror()
            : base("Dresser")
        {
            Name = "Mirror";
        }
    }
}
