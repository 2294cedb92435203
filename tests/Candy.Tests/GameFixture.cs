using System;
using PixelEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Candy.Tests
{
    /// <summary>
    /// The one game of the test process (MonoGame allows one Game per process), created and
    /// loaded by running its first frame when a test first asks for it.
    /// </summary>
    public static class GameFixture
    {
        private static readonly Lazy<PixGame> game = new Lazy<PixGame>(() =>
        {
            PixGame created = new TestGame();
            created.RunOneFrame();
            return created;
        });

        /// <summary>
        /// Gets the shared game, loaded and with a graphics device.
        /// </summary>
        public static PixGame Game => game.Value;

        private class TestGame : PixGame2D
        {
            public TestGame() : base(320, 200)
            {
            }

            public override void LoadContent()
            {
                base.LoadContent();
                SingleWhitePixelImage = PixImage.FromColorData(new[] { PixColor.White }, 1, 1);
            }
        }
    }
}
