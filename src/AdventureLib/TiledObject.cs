using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A run of scenery such as a fence, laid left to right from the frames of one sprite sheet:
    /// an optional start piece (frame 0), a number of middle tiles (frame 1) and an optional end
    /// piece (frame 2). An image with no sprite size uses the whole image for every piece.
    /// </summary>
    public class TiledObject : RoomObject
    {
        private List<Rectangle> pieces = new List<Rectangle>();
        private int pieceWidth;

        /// <summary>
        /// Lays numTiles middle tiles followed by the end piece.
        /// </summary>
        public TiledObject(string imageName, int numTiles)
            : this(imageName, numTiles, false)
        {
        }

        public TiledObject(string imageName, int numTiles, bool hasStart)
            : this(imageName, numTiles, hasStart, true)
        {
        }

        public TiledObject(string imageName, int numTiles, bool hasStart, bool hasEnd)
        {
            PixImage image = PixGame.Instance.GetImage(imageName);
            Image = image;
            pieceWidth = image.SpriteWidth > 0 ? image.SpriteWidth : image.Width;
            int pieceHeight = image.SpriteHeight > 0 ? image.SpriteHeight : image.Height;
            if (hasStart)
            {
                pieces.Add(Frame(0, pieceHeight));
            }
            for (int i = 0; i < numTiles; i++)
            {
                pieces.Add(Frame(1, pieceHeight));
            }
            if (hasEnd)
            {
                pieces.Add(Frame(2, pieceHeight));
            }
            Width = pieces.Count * pieceWidth;
            Height = pieceHeight;
        }

        private Rectangle Frame(int frame, int pieceHeight)
        {
            return new Rectangle(pieceWidth < Image.Width ? frame * pieceWidth : 0, 0, pieceWidth, pieceHeight);
        }

        public override void Draw()
        {
            if (!Visible)
            {
                return;
            }
            PixColor color = IsLit && Room != null ? Color * Room.LightColor : Color;
            for (int i = 0; i < pieces.Count; i++)
            {
                Rectangle source = pieces[i];
                graphicsContext.DrawImage(Image, (int)X + i * pieceWidth, (int)Y, Depth, ref source, color, 1, SpriteEffects.None);
            }
        }
    }
}
