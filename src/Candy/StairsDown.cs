/*
 * Stairs leading down, drawn with StairsDown, labelled Go Downstairs and using the Ladder sound.
 */
using AdventureLib;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace Candy
{
    public class StairsDown : Stairs
    {
        public StairsDown() : base("StairsDown")
        {
            ActionString = "Go Downstairs";
            DoorSound = "Ladder";
        }
    }
}
