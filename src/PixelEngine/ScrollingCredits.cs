using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Credits that rise from the bottom of the screen, each centred, until the last has left the
    /// top. A null or empty entry is a blank line.
    /// </summary>
    public class ScrollingCredits : PixDrawable
    {
        private float scrolled;

        /// <summary>
        /// Gets or sets the credits, top to bottom.
        /// </summary>
        public string[] Credits { get; set; }

        /// <summary>
        /// Gets whether the last credit has scrolled off the top.
        /// </summary>
        public bool Finished { get; private set; }

        /// <summary>
        /// Gets or sets whether the credits leave the scene once finished.
        /// </summary>
        public bool RemoveFromSceneOnFinish { get; set; }

        public ScrollingCredits()
        {
            Depth = 0;
        }

        /// <summary>
        /// Starts from the bottom when added to a scene.
        /// </summary>
        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            scrolled = 0;
            Finished = false;
        }

        /// <summary>
        /// Scrolls up by PixelScale * 6 pixels a second.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (Finished)
            {
                return;
            }
            scrolled += PixGame.PixelScale * 6 * secondsElapsed;
            float height = 0;
            foreach (string credit in Credits)
            {
                height += EntrySize(credit).Y;
            }
            if (scrolled > PixGame.Instance.ScreenHeight + height)
            {
                Finished = true;
                if (RemoveFromSceneOnFinish)
                {
                    Scene.RemoveObject(this);
                }
            }
        }

        public override void Draw()
        {
            float y = PixGame.Instance.ScreenHeight - scrolled;
            foreach (string credit in Credits)
            {
                Vector2 size = EntrySize(credit);
                PixGame.Instance.DefaultFont.DrawString(graphicsContext, credit ?? "", Scene.CameraX + (PixGame.Instance.ScreenWidth - size.X) / 2, Scene.CameraY + y, Depth, Color, 1);
                y += size.Y;
            }
        }

        /// <summary>
        /// The width of an entry, and its height with the gap after it.
        /// </summary>
        private Vector2 EntrySize(string credit)
        {
            return PixGame.Instance.DefaultFont.MeasureString(credit ?? "", 1) + new Vector2(0, PixGame.PixelScale * 2);
        }
    }
}
