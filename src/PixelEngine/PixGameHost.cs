using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// The MonoGame game that runs a PixGame: it owns the window at the game's screen size, the
    /// graphics device and the SpriteBatch, and calls the PixGame's load, update and draw.
    /// </summary>
    public class PixGameHost : Game
    {
        private PixGame game;
        private GraphicsDeviceManager graphics;

        /// <summary>
        /// Gets the SpriteBatch everything is drawn through.
        /// </summary>
        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// Initialize the host of a game.
        /// </summary>
        public PixGameHost(PixGame game)
        {
            this.game = game;
            graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = game.ScreenWidth,
                PreferredBackBufferHeight = game.ScreenHeight
            };
            IsMouseVisible = AppStore.HasMouse;
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            game.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            game.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(game.BackgroundColor.ToNativeColor());
            game.Draw();
            base.Draw(gameTime);
        }

        protected override void OnDeactivated(object sender, EventArgs args)
        {
            base.OnDeactivated(sender, args);
            game.LostControl();
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            game.Exiting();
            base.OnExiting(sender, args);
        }
    }
}
