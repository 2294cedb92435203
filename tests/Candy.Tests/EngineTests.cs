/*
 * Checks the PixelEngine layer on the shared game from GameFixture: collision queries by type
 * name, depth-ordered drawing with a camera offset, wrapping of a backdrop's source, weighted
 * random picks and the game-state stack. The drawing tests render a scene into a target one pixel
 * high and compare that single row of colors. Each RecordingState appends to one shared list, so
 * the order of Start, Stop and Update across several states can be asserted as a whole.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Its type name is the string the collision queries below look for.
        /// </summary>
        public class Target : Pix2DCollidableObject { }

        /// <summary>
        /// Log must be set before use; each call appends the state's Name and the call, such as "A
        /// start".
        /// </summary>
        private class RecordingState : PixGameState
        {
            public List<string> Log;
            public string Name;
            public override void Start() { Log.Add(Name + " start"); }
            public override void Stop() { Log.Add(Name + " stop"); }
            public override void Update(float secondsElapsed) { Log.Add(Name + " update"); }
        }

        private static T Box<T>(T obj, int x, int y, int size) where T : Pix2DCollidableObject
        {
            obj.X = x;
            obj.Y = y;
            obj.Width = obj.Height = size;
            return obj;
        }

        /// <summary>
        /// Renders into a width-by-1 target cleared to transparent and switches back to the back
        /// buffer before reading it, so pixels no object covers come back as Color.Transparent.
        /// </summary>
        private static Color[] Render(PixScene2D scene, int width)
        {
            GraphicsDevice device = GameFixture.Game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, width, 1))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                scene.Draw();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[width];
                target.GetData(pixels);
                return pixels;
            }
        }

        [Fact]
        public void SceneCollisionFindsTheFirstHitOfTheNamedType()
        {
            PixScene2D scene = new PixScene2D();
            Target self = Box(new Target(), 0, 0, 10);
            Target far = Box(new Target(), 50, 0, 10);
            Target disabled = Box(new Target(), 5, 0, 10);
            disabled.CollisionEnabled = false;
            PixRectangle otherType = Box(new PixRectangle(), 5, 5, 10);
            Target hit = Box(new Target(), 8, 8, 10);
            // self spans 0 to 10: far is out of reach, disabled overlaps with collision off,
            // otherType overlaps but is a PixRectangle, and hit overlaps at 8,8. self is a Target
            // too, yet hit is the answer, so the query passes over the object it asks about.
            foreach (Pix2DLocatableObject obj in new Pix2DLocatableObject[] { self, far, disabled, otherType, hit })
                scene.AddObject(obj);

            Assert.Same(hit, scene.CheckCollision(self, "Target"));
            Assert.Same(otherType, scene.CheckCollision(self, "PixRectangle"));
            scene.RemoveObject(hit);
            // Only far and disabled are left as Targets, and neither counts.
            Assert.Null(scene.CheckCollision(self, "Target"));
        }

        [Fact]
        public void SceneDrawsFrontDepthOverBackAndSubtractsTheCamera()
        {
            PixScene2D scene = new PixScene2D();
            PixRectangle front = new PixRectangle(new Rectangle(12, 0, 2, 1), PixColor.Red) { Depth = 0.2f };
            PixRectangle back = new PixRectangle(new Rectangle(10, 0, 3, 1), PixColor.Blue) { Depth = 0.8f };
            PixRectangle fixedOnScreen = new PixRectangle(new Rectangle(0, 0, 1, 1), PixColor.Green) { DrawAbsolute = true };
            scene.AddObject(front);
            scene.AddObject(back);
            scene.AddObject(fixedOnScreen);
            scene.CameraX = 10;

            // With the camera at 10, back covers screen pixels 0 to 2 and front 2 to 3. Pixel 2
            // shows red, the lower depth. Pixel 0 shows the absolute green unshifted, which reads
            // back as Color.Lime.
            Color[] pixels = Render(scene, 5);

            Assert.Equal(new[] { Color.Lime, Color.Blue, Color.Red, Color.Red, Color.Transparent }, pixels);
        }

        [Fact]
        public void TiledImageWrapsItsSourcePosition()
        {
            // Loads the shared game first, so its graphics device exists before the image is made.
            _ = GameFixture.Game;
            PixImage image = PixImage.FromColorData(new[] { PixColor.Red, PixColor.Blue }, 2, 1);
            PixScene2D scene = new PixScene2D();
            PixBackdrop backdrop = new PixBackdrop(image);
            backdrop.SetScreenRectangle(new Rectangle(0, 0, 5, 1));
            backdrop.SrcRectangle = new Rectangle(-3, 0, 5, 1);
            scene.AddObject(backdrop);
            scene.CameraX = 7;

            Color[] pixels = Render(scene, 5);

            // The row alternates starting on blue, the image's second texel. This matches the
            // source x of -3 wrapped into a width of 2, which gives 1.
            Assert.Equal(new[] { Color.Blue, Color.Red, Color.Blue, Color.Red, Color.Blue }, pixels);
        }

        [Fact]
        public void RandomBucketPicksByWeight()
        {
            RandomBucket<string> bucket = new RandomBucket<string>().Add("never", 0).Add("one").Add("three", 3);
            Dictionary<string, int> counts = new Dictionary<string, int> { ["never"] = 0, ["one"] = 0, ["three"] = 0 };
            for (int i = 0; i < 8000; i++)
                counts[bucket.Choose()]++;

            Assert.Equal(0, counts["never"]);
            // Weights 0, the default and 3 put the expected count for "three" at 6000 of 8000 when
            // the default is 1; the range allows 300 either side.
            Assert.InRange(counts["three"], 5700, 6300);
        }

        [Fact]
        public void GameStatesStartStopAndUpdateOnlyTheTopOneUnlessPaused()
        {
            PixGame game = GameFixture.Game;
            List<string> log = new List<string>();
            // Clears the states that other tests left on the shared game.
            game.PopAllGameStates();
            game.AddGameState("A", new RecordingState { Log = log, Name = "A" });
            game.AddGameState("B", new RecordingState { Log = log, Name = "B" });

            game.SetGameState("A");
            game.SetGameState("B");
            // Setting the current state again still stops and restarts it.
            game.SetGameState("B");
            // Pushing starts A without stopping B. Only the top state updates, and none does while
            // paused.
            game.PushGameState("A");
            game.Update(0.1f);
            game.PauseGame();
            game.Update(0.1f);
            game.ResumeGame();
            game.PopGameState();
            game.Update(0.1f);
            game.PopAllGameStates();

            Assert.Equal(new[] { "A start", "A stop", "B start", "B stop", "B start", "A start", "A update",
                "A stop", "B update", "B stop" }, log);
        }
    }
}
