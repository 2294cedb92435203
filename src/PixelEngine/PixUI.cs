using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// The game's user interface: a tree of elements under Root, laid out over the whole screen
    /// and drawn over the scene in screen pixels. Elements drawn later are in front.
    /// </summary>
    public class PixUI
    {
        /// <summary>
        /// A scene that never scrolls, whose graphics context draws in screen pixels.
        /// </summary>
        private PixScene2D screen = new PixScene2D();
        private float depth;

        /// <summary>
        /// Gets the UI scale: screen pixels per UI pixel.
        /// </summary>
        public static float DefaultScale => PixGame.PixelScale;

        /// <summary>
        /// Gets the element that covers the screen and holds every other one.
        /// </summary>
        public Dock Root { get; } = new Dock();

        /// <summary>
        /// Gets or sets whether the elements are laid out again before the next draw. Set it
        /// after changing what the UI shows.
        /// </summary>
        public bool NeedLayoutUpdate { get; set; } = true;

        /// <summary>
        /// Gets the context the elements draw through.
        /// </summary>
        internal Pix2DGraphicsContext GraphicsContext => screen.GraphicsContext;

        /// <summary>
        /// Gets a depth in front of everything drawn so far this frame.
        /// </summary>
        internal float NextDepth()
        {
            return depth -= 0.0001f;
        }

        /// <summary>
        /// Passes each of this frame's gestures to the elements under it, then the input to the
        /// visible elements, so they see the presses of buttons tapped this frame. A gesture an
        /// element used is taken out of the list, so the game under the UI does not see it.
        /// </summary>
        public void HandleInput(PixInputManager inputManager)
        {
            foreach (PixGesture gesture in inputManager.Gestures.ToArray())
            {
                if (Root.HandleGesture(gesture))
                {
                    inputManager.Gestures.Remove(gesture);
                }
            }
            Root.HandleInput(inputManager);
        }

        /// <summary>
        /// Lays the elements out over the screen.
        /// </summary>
        public void UpdateLayout()
        {
            NeedLayoutUpdate = false;
            Root.SetLayout(new UILayout(Vector2.Zero, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight), null);
        }

        /// <summary>
        /// Draws the elements, laying them out first when needed.
        /// </summary>
        public void Draw()
        {
            if (NeedLayoutUpdate)
            {
                UpdateLayout();
            }
            depth = 1;
            GraphicsContext.Begin();
            Root.Draw();
            GraphicsContext.End();
        }
    }
}
