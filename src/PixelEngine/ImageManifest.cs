using System.Collections.Generic;
using System.IO;

namespace PixelEngine
{
    /// <summary>
    /// The list of images the game loads, read from XML. Sizes and offsets are in the file's own
    /// pixels; loading enlarges the images and these values by PixGame.PixelScale.
    /// </summary>
    public class ImageManifest
    {
        /// <summary>
        /// Gets or sets the images.
        /// </summary>
        public List<Image> Images { get; set; } = new List<Image>();

        /// <summary>
        /// One image of the manifest.
        /// </summary>
        public class Image
        {
            /// <summary>
            /// Gets or sets the name the image is registered under.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the PNG file, relative to the image folder.
            /// </summary>
            public string File { get; set; }

            /// <summary>
            /// Gets or sets the sprite size of a sprite sheet, or 0 for a single image.
            /// </summary>
            public int SpriteWidth { get; set; }

            /// <summary>
            /// Gets or sets the sprite height of a sprite sheet.
            /// </summary>
            public int SpriteHeight { get; set; }

            /// <summary>
            /// Gets or sets where the image starts within its texture.
            /// </summary>
            public int XOffset { get; set; }

            /// <summary>
            /// Gets or sets where the image starts within its texture.
            /// </summary>
            public int YOffset { get; set; }

            /// <summary>
            /// Gets or sets how much loading enlarges the image; 0 means PixGame.PixelScale.
            /// </summary>
            public int Scale { get; set; }

            /// <summary>
            /// Gets or sets the animation sequences that PixAnimation(string) adds.
            /// </summary>
            public List<PixAnimationSequence> Sequences { get; set; } = new List<PixAnimationSequence>();

            /// <summary>
            /// Gets or sets the named pixel coordinate sets, in the file's own pixels.
            /// </summary>
            public List<PixAnimationCoordinateSet> CoordinateSets { get; set; } = new List<PixAnimationCoordinateSet>();

            /// <summary>
            /// Loads the image from a folder, enlarged by Scale.
            /// </summary>
            public PixImage Load(string imagePath)
            {
                int scale = Scale > 0 ? Scale : PixGame.PixelScale;
                PixImage image = PixImage.FromFile(Path.Combine(imagePath, File), scale);
                image.SpriteWidth = SpriteWidth * scale;
                image.SpriteHeight = SpriteHeight * scale;
                image.XOffset = XOffset * scale;
                image.YOffset = YOffset * scale;
                return image;
            }
        }
    }
}
