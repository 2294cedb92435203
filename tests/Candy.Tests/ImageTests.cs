/*
 * Checks the engine's image-side behaviour: per-pixel collision masks taken from an image or from
 * animation frames, sequence timing and mirroring, bouncing and fading particles, loading a
 * manifest image enlarged by the pixel scale, and cutting font glyphs from a sheet. Images are
 * built in memory from colour arrays with white pixels at listed coordinates, and one-pixel solid
 * entities serve as collision probes. The manifest test changes the static pixel scale and the
 * shared game's image path, and restores both in a finally block so later tests see the old
 * values.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
    public class ImageTests
    {
        /// <summary>
        /// Subclass that only exposes the protected list of live particles, so the tests can read
        /// each particle's position, speed and alpha and see when it is removed.
        /// </summary>
        private class ParticleSystem : PixParticleSystem
        {
            public ParticleSystem() : base(null, 1, 1, 2) { }
            /// <summary>
            /// Reads the field on each access, so it shows the particles alive after the latest
            /// Update.
            /// </summary>
            public List<PixParticle> Particles => activeParticles;
        }

        /// <summary>
        /// An image of the given size that is transparent except at the given x,y pairs.
        /// </summary>
        private static PixImage Image(int width, int height, params int[] solid)
        {
            // Touches the shared game first so it exists before an image is built.
            _ = GameFixture.Game;
            // Pixels are stored row by row, so x,y sits at x + y * width; Image(8, 4, 3, 0, 4, 3)
            // whitens indices 3 and 28. The pairs must be whole: an odd count reads solid[i + 1]
            // past the end and throws.
            PixColor[] data = new PixColor[width * height];
            for (int i = 0; i < solid.Length; i += 2)
                data[solid[i] + solid[i + 1] * width] = PixColor.White;
            return PixImage.FromColorData(data, width, height);
        }

        /// <summary>
        /// One opaque pixel at x,y with its mask taken from that pixel, used to probe whether
        /// another object is solid at exactly that spot.
        /// </summary>
        private static PixEntity Dot(int x, int y)
        {
            PixEntity dot = new PixEntity() { Image = Image(1, 1, 0, 0), X = x, Y = y };
            dot.GenerateCollisionMaskFromImage();
            return dot;
        }

        [Fact]
        public void MasksCollideOnlyWhereBothAreSolidAndFollowTheFrameAndFlip()
        {
            // Two 4x4 frames: frame 0 is solid at its top right, frame 1 at its bottom left.
            PixEntity sprite = new PixEntity() { Animation = new PixAnimation(Image(8, 4, 3, 0, 4, 3), 4, 4) };
            // Frame 0 is the left 4x4 cell of the sheet and frame 1 the right one; the mirrored
            // sequence reuses frame 0 flipped across X.
            sprite.Animation.AddSequence("Still", new[] { 0 });
            sprite.Animation.AddSequence("Other", new[] { 1 });
            sprite.Animation.AddSequenceMirrorX("StillFlipped", "Still");
            // The mask is made after the sequences exist, and the checks below expect it to follow
            // whichever frame and flip is current.
            sprite.GenerateCollisionMaskFromAnimation();
            // Update(0) lets the entity take up the first sequence's frame without moving time on.
            sprite.Update(0);

            // The box is one frame wide, not the width of the 8-pixel sheet.
            Assert.Equal(4, sprite.BoundingBox.Width);
            // Sheet pixel (3, 0) is frame 0's top-right corner, so a dot there overlaps a solid
            // pixel.
            Assert.True(PixelCollision.CheckCollision(sprite, Dot(3, 0)));
            // The boxes overlap but the sprite is transparent there.
            Assert.False(PixelCollision.CheckCollision(sprite, Dot(2, 0)));
            Assert.False(PixelCollision.CheckCollision(sprite, Dot(4, 0)));

            sprite.Animation.PlaySequence("StillFlipped");
            sprite.Update(0);
            // Flipping across the 4-pixel width moves the solid pixel from x 3 to 4 - 1 - 3 = 0.
            Assert.True(PixelCollision.CheckCollision(sprite, Dot(0, 0)));
            Assert.False(PixelCollision.CheckCollision(sprite, Dot(3, 0)));

            sprite.Animation.PlaySequence("Other");
            sprite.Update(0);
            // Frame 1's pixel sits at sheet (4, 3), which is (0, 3) inside the frame.
            Assert.True(PixelCollision.CheckCollision(sprite, Dot(0, 3)));
            Assert.False(PixelCollision.CheckCollision(sprite, Dot(0, 0)));

            // Against an object without a mask, its whole box counts as solid.
            PixEntity box = new PixEntity() { X = 0, Y = 2, Width = 2, Height = 2 };
            // The box covers x 0..1, y 2..3, which takes in frame 1's solid pixel at (0, 3).
            Assert.True(PixelCollision.CheckCollision(sprite, box));
            box.Y = 0;
            // Raised to rows 0..1 the box meets only transparent pixels; the check also works with
            // the masked object second.
            Assert.False(PixelCollision.CheckCollision(box, sprite));
            box.Y = 2;
            // Only pixel (0, 3) is solid in both, and the centre of that one-pixel square is (0.5,
            // 3.5).
            PixelCollision.GetIntersectionCenter(sprite, box, out float centerX, out float centerY);
            Assert.Equal(new Vector2(0.5f, 3.5f), new Vector2(centerX, centerY));
        }

        [Fact]
        public void SequencesAdvanceByFramesPerSecondLoopAndFinish()
        {
            PixAnimation animation = new PixAnimation(Image(16, 4), 4, 4);
            int switches = 0;
            animation.AddSequence("Walk", new[] { 0, 1, 2, 3 }, 10, true, () => switches++);
            animation.PlaySequence("Walk");
            // 0.25 s at 10 frames a second is 2.5 frame steps, so the sequence is on frame 2, cut
            // from x 2 * 4 = 8.
            animation.Update(0.25f);
            Assert.Equal(2, animation.CurrentFrame);
            Assert.Equal(8, animation.SpriteSubRectangle.X);
            // 0.45 s in total is 4.5 steps; step 4 wraps the looping sequence back to its first
            // entry.
            animation.Update(0.2f);
            Assert.Equal(0, animation.CurrentFrame);
            Assert.Equal(3, switches);

            int finished = 0;
            PixAnimationSequence once = new PixAnimationSequence("Once", new[] { 1, 3 }, 10, false, null) { FinishAction = () => finished++ };
            animation.AddSequence(once);
            animation.PlaySequence("Once", 0, true);
            // 0.15 s is 1.5 steps, so the second entry, frame 3, shows, cut from x 12, and the
            // sequence has not finished.
            animation.Update(0.15f);
            Assert.Equal(12, animation.SpriteSubRectangle.X);
            Assert.Equal(0, finished);
            // At 0.25 s both 0.1 s entries are used up, so the finish action runs once.
            animation.Update(0.1f);
            Assert.Equal(1, finished);
            // The revert sequence takes over once the sequence has finished.
            Assert.Equal("Walk", animation.CurrentSequence.Name);

            // The three-argument form plays once and stays on its last frame.
            animation.AddSequence("Open", new[] { 1, 2 }, 2f);
            animation.PlaySequence("Open");
            // Two seconds at 2 frames a second would be four steps, but the sequence holds its
            // last entry.
            for (int i = 0; i < 20; i++)
                animation.Update(0.1f);
            // CurrentFrame is the position in the sequence's list (1), while the cut comes from
            // the sheet frame it names, 2 * 4 = 8.
            Assert.Equal(1, animation.CurrentFrame);
            Assert.Equal(8, animation.SpriteSubRectangle.X);

            // A negative frame is the mirrored form of the same sheet cell.
            animation.AddSequence("Back", new[] { -2 });
            // -2 names frame 2, so the rectangle is frame 2's cell at x 8; the mirroring is not
            // part of the rectangle.
            Assert.Equal(new Rectangle(8, 0, 4, 4), animation.GetFrameRectangle("Back", 0));

            // An image of the same size keeps the frame cut from it, at any scale.
            PixEntity sheet = new PixEntity() { Image = Image(16, 4), Scale = 2, SrcRectangle = new Rectangle(4, 0, 4, 4) };
            // Replacing the image with one of the same 16x4 size leaves the chosen cut (4, 0, 4,
            // 4) in place, and Scale 2 does not change it.
            sheet.Image = Image(16, 4);
            Assert.Equal(new Rectangle(4, 0, 4, 4), sheet.SrcRectangle);
        }

        [Fact]
        public void ParticlesBounceOnTheirFloorLosingSpeedAndDieAfterTheirDuration()
        {
            ParticleSystem system = new ParticleSystem();
            // Floor at y 100; each bounce keeps half the vertical speed and a quarter of the
            // horizontal speed; it fades over its two-second life.
            SimplePhysicsParticle wrapper = new SimplePhysicsParticle()
            {
                Duration = 2, BaseY = 100, YRestitution = 0.5f, XRestitution = 0.25f, Fade = true
            };
            system.AddParticleType("Wrapper", wrapper);
            // The numbers traced below fit a start at (0, 90) moving 40 across and 200 down per
            // second.
            system.Emit("Wrapper", 0, 90, 40, 200, 0.5f, PixColor.White);
            // The floor is taken when the particle is emitted.
            wrapper.BaseY = 50;
            PixParticle particle = system.Particles[0];

            // After 0.1 s: x 0 + 40 * 0.1 = 4; y 90 + 200 * 0.1 = 110 passes the floor, so y is
            // held at 100, DY becomes -200 * 0.5 = -100 and DX 40 * 0.25 = 10; alpha is 1 - 0.1 /
            // 2 = 0.95.
            system.Update(0.1f);
            Assert.Equal(100, particle.Y);
            Assert.Equal(-100, particle.DY);
            Assert.Equal(10, particle.DX);
            Assert.Equal(4, particle.X);
            Assert.Equal(0.95f, particle.Alpha, 3);

            system.Update(0.1f);
            // Moving up at 100 a second with no gravity set, it rises 10 to y 90.
            Assert.Equal(90, particle.Y, 3);
            // 1.95 s lived, under the duration of 2, so it is still alive.
            system.Update(1.75f);
            Assert.Single(system.Particles);
            // 2.05 s passes the duration and the particle is removed.
            system.Update(0.1f);
            Assert.Empty(system.Particles);
        }

        [Fact]
        public void ParticlesWithoutRestitutionStayOnTheFloor()
        {
            ParticleSystem system = new ParticleSystem();
            system.AddParticleType("Water", new SimplePhysicsParticle()
            {
                Duration = 10, DY = -50, Gravity = 900, BaseY = 100
            });
            system.Emit("Water", 0, 100, 30, 0, 0.5f, PixColor.Blue);
            PixParticle drop = system.Particles[0];
            float highest = drop.Y;
            // Sixty steps of 1/60 s, a full second, long enough for the drop to rise, fall back
            // and land.
            for (int i = 0; i < 60; i++)
            {
                system.Update(1 / 60f);
                highest = System.Math.Min(highest, drop.Y);
                Assert.True(drop.Y <= 100);
            }
            Assert.True(highest < 100);
            // With no restitution set it stays at y 100 once landed, and its horizontal speed is
            // cleared to 0.
            Assert.Equal(100, drop.Y);
            Assert.Equal(0, drop.DX);
        }

        [Fact]
        public void ManifestImagesLoadEnlargedWithTheirSequences()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            using (FileStream png = File.Create(Path.Combine(folder, "Kid.png")))
                Image(4, 2, 3, 1).Texture.SaveAsPng(png, 4, 2);
            // The manifest cuts the image into 2x2 sprites and gives it a looping Walk sequence of
            // frame 0 then frame 1 mirrored, at 4 frames a second.
            string xml = "<ImageManifest><Images><Image><Name>Kid</Name><File>Kid.png</File>" +
                "<SpriteWidth>2</SpriteWidth><SpriteHeight>2</SpriteHeight><Sequences><PixAnimationSequence>" +
                "<Name>Walk</Name><Frames><int>0</int><int>-1</int></Frames><AnimationSpeed>4</AnimationSpeed>" +
                "<Loop>true</Loop></PixAnimationSequence></Sequences></Image></Images></ImageManifest>";
            ImageManifest manifest = (ImageManifest)new XmlSerializer(typeof(ImageManifest)).Deserialize(new StringReader(xml));
            // The pixel scale is static and the image path lives on the shared game, so both are
            // kept here and put back in the finally block.
            int oldScale = PixGame.PixelScale;
            string oldPath = GameFixture.Game.DefaultImagePath;
            try
            {
                PixGame.PixelScale = 3;
                GameFixture.Game.DefaultImagePath = folder;
                GameFixture.Game.LoadImageManifest(manifest);
                PixImage kid = GameFixture.Game.GetImage("Kid");
                // Loading enlarges by the scale 3: 4 * 3 = 12 wide, and the sprite width becomes 2
                // * 3 = 6.
                Assert.Equal(12, kid.Width);
                Assert.Equal(6, kid.SpriteWidth);
                PixColor[] data = kid.GetData();
                // Source pixel (3, 1) becomes the 3x3 block x 9..11, y 3..5, so (9, 3) is opaque
                // and (8, 2), just outside it, is clear.
                Assert.Equal(255, data[9 + 3 * 12].A);
                Assert.Equal(0, data[8 + 2 * 12].A);

                PixAnimation animation = new PixAnimation("Kid");
                Assert.True(animation.CurrentSequence.Loop);
                animation.PlaySequence("Walk");
                // 0.25 s at 4 frames a second is one step, onto entry -1: frame 1 mirrored, cut
                // from x 1 * 6 = 6.
                animation.Update(0.25f);
                Assert.True(animation.CurrentFrameIsMirrored);
                Assert.Equal(6, animation.SpriteSubRectangle.X);
            }
            finally
            {
                PixGame.PixelScale = oldScale;
                GameFixture.Game.DefaultImagePath = oldPath;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FontGlyphsAreCutAtTheMagentaBorders()
        {
            // Row 0: border, a 2 wide glyph (' '), border, a 1 wide glyph ('!'), border; row 1: border.
            PixColor key = new PixColor(255, 0, 255, 255);
            // A 6x2 sheet stored row by row, 12 pixels; indices 6 to 11 are the whole second row,
            // so glyphs are one pixel high.
            PixColor[] data = new PixColor[12];
            foreach (int i in new[] { 0, 3, 5, 6, 7, 8, 9, 10, 11 })
                data[i] = key;
            _ = GameFixture.Game;
            PixFont font = new PixFont(PixImage.FromColorData(data, 6, 2)) { Spacing = 1, LineSpacing = 0.5f };

            // At scale 2: (2 + 1 + 1 spacing) * 2 = 8 wide and 1 * 2 = 2 high.
            Assert.Equal(new Vector2(8, 2), font.MeasureString(" !", 2));
            // A character without a glyph takes the space's width.
            Assert.Equal(new Vector2(7, 1), font.MeasureString("x!x", 1));
            // The widest line sets the width, 2; two 1-high lines plus 0.5 line spacing give 2.5.
            Assert.Equal(new Vector2(2, 2.5f), font.MeasureString(" \n!", 1));
        }
    }
}
