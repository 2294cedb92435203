using System;
using System.IO;
using PixelEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Candy.Tests
{
    /// <summary>
    /// The one game of the test process (MonoGame allows one Game per process): the real game
    /// with its content and a save file of its own, loaded by running its first frame when a test
    /// first asks for it.
    /// </summary>
    public static class GameFixture
    {
        private static readonly Lazy<PixGame> game = new Lazy<PixGame>(() =>
        {
            PixSaveState.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            PixGame created = new CandyGame(1280, 720);
            created.RunOneFrame();
            return created;
        });

        /// <summary>
        /// Gets the shared game, loaded and with a graphics device.
        /// </summary>
        public static PixGame Game => game.Value;
    }
}
