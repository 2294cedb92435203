/*
 * Stairs leading up, drawn with StairsUp, labelled Go Upstairs and using the Ladder sound.
 */
using AdventureLib;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace Candy
{
    public class StairsUp : Stairs
    {
        public StairsUp() : base("StairsUp")
        {
            ActionString = "Go Upstairs";
            DoorSound = "Ladder";
        }
    }
}
