using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// An image held in a texture, with the sprite size and offsets given by the image manifest.
    /// </summary>
    public class PixImage
    {
        /// <summary>
        /// Gets the texture that holds the image.
        /// </summary>
        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Gets or sets the width used for drawing and layout. It starts as the texture width and
        /// may be set smaller when the texture is padded.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height used for drawing and layout. It starts as the texture height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets the width of the texture, which is the row length of GetData.
        /// </summary>
        public int ActualWidth => Texture.Width;

        /// <summary>
        /// Gets the height of the texture.
        /// </summary>
        public int ActualHeight => Texture.Height;

        /// <summary>
        /// Gets or sets the width of one sprite of a sprite sheet. 0 means the image is a single sprite.
        /// </summary>
        public int SpriteWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of one sprite of a sprite sheet.
        /// </summary>
        public int SpriteHeight { get; set; }

        /// <summary>
        /// Gets or sets where the image starts within its texture, horizontally.
        /// </summary>
        public int XOffset { get; set; }

        /// <summary>
        /// Gets or sets where the image starts within its texture, vertically.
        /// </summary>
        public int YOffset { get; set; }

        /// <summary>
        /// Initialize an image that shows the whole texture.
        /// </summary>
        public PixImage(Texture2D texture)
        {
            Texture = texture;
            Width = texture.Width;
            Height = texture.Height;
        }

        /// <summary>
        /// Gets a copy of the texture's pixels, row by row.
        /// </summary>
        public PixColor[] GetData()
        {
            PixColor[] data = new PixColor[ActualWidth * ActualHeight];
            Texture.GetData(data);
            return data;
        }

        /// <summary>
        /// Replaces the texture's pixels. The data must cover the whole texture.
        /// </summary>
        public void SetData(PixColor[] data)
        {
            Texture.SetData(data);
        }

        /// <summary>
        /// Creates an image from colour data laid out row by row.
        /// </summary>
        public static PixImage FromColorData(PixColor[] data, int width, int height)
        {
            Texture2D texture = new Texture2D(PixGame.Instance.GraphicsDevice, width, height);
            texture.SetData(data);
            return new PixImage(texture);
        }

        /// <summary>
        /// Loads a PNG file and enlarges it by a whole-number scale, each pixel becoming a
        /// scale x scale block.
        /// </summary>
        public static PixImage FromFile(string path, int scale)
        {
            Texture2D texture;
            using (FileStream stream = File.OpenRead(path))
            {
                texture = Texture2D.FromStream(PixGame.Instance.GraphicsDevice, stream);
            }
            if (scale == 1)
            {
                return new PixImage(texture);
            }
            PixColor[] source = new PixColor[texture.Width * texture.Height];
            texture.GetData(source);
            int width = texture.Width * scale;
            int height = texture.Height * scale;
            PixColor[] data = new PixColor[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    data[x + y * width] = source[x / scale + y / scale * texture.Width];
                }
            }
            texture.Dispose();
            return FromColorData(data, width, height);
        }
    }
}
