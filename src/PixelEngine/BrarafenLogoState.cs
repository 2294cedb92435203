namespace PixelEngine
{
    /// <summary>
    /// Shows the studio logo centred on the screen for a few seconds, or until any input, then
    /// sets the next game state.
    /// </summary>
    public class BrarafenLogoState : PixGameState
    {
        private const float ShowSeconds = 3;
        private string nextStateName;
        private int scale;
        private float seconds;
        private PixImage logo;

        /// <summary>
        /// A scene that never scrolls, to draw in screen pixels.
        /// </summary>
        private PixScene2D screen = new PixScene2D();

        /// <summary>
        /// Initialize the state; scale is how many screen pixels a pixel of the logo covers.
        /// </summary>
        public BrarafenLogoState(string nextStateName, int scale)
        {
            this.nextStateName = nextStateName;
            this.scale = scale;
        }

        public override void Start()
        {
            seconds = 0;
            logo = PixGame.Instance.GetImage("BrarafenLogo");
        }

        public override void Update(float secondsElapsed)
        {
            seconds += secondsElapsed;
            if (seconds >= ShowSeconds || PixGame.InputManager.WasClicked("SkipIntro") || PixGame.InputManager.GetInitialInput())
            {
                PixGame.Instance.SetGameState(nextStateName);
            }
        }

        public override void Draw()
        {
            // Registered images are already enlarged by PixelScale.
            float drawScale = (float)scale / PixGame.PixelScale;
            screen.GraphicsContext.Begin();
            screen.DrawImage(logo, (PixGame.Instance.ScreenWidth - logo.Width * drawScale) / 2, (PixGame.Instance.ScreenHeight - logo.Height * drawScale) / 2,
                0.5f, PixColor.White, drawScale);
            screen.GraphicsContext.End();
        }
    }
}
