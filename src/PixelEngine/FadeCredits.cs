namespace PixelEngine
{
    /// <summary>
    /// Shows credits one after another at X,Y on the screen: each fades in, shows for ShowSeconds
    /// and fades out. A null entry is a pause as long as ShowSeconds.
    /// </summary>
    public class FadeCredits : PixText
    {
        private const float FadeSeconds = 1;
        private int index;
        private ECreditFadeState state;
        private float seconds;

        /// <summary>
        /// Gets or sets the credits, in order.
        /// </summary>
        public string[] Credits { get; set; }

        /// <summary>
        /// Gets or sets the colour of the text at full strength.
        /// </summary>
        public PixColor TextColor { get; set; } = PixColor.White;

        /// <summary>
        /// Gets or sets how long each credit shows between its fades.
        /// </summary>
        public float ShowSeconds { get; set; } = 2;

        /// <summary>
        /// Gets or sets whether the credits leave the scene after the last one.
        /// </summary>
        public bool RemoveFromSceneOnFinish { get; set; }

        public FadeCredits() : base(null)
        {
            DrawAbsolute = true;
        }

        /// <summary>
        /// Starts from the first credit when added to a scene.
        /// </summary>
        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            index = -1;
            seconds = 0;
            NextCredit();
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            seconds += secondsElapsed;
            while (index < Credits.Length && seconds >= PhaseSeconds)
            {
                seconds -= PhaseSeconds;
                if (state == ECreditFadeState.In || state == ECreditFadeState.Show)
                {
                    state++;
                }
                else
                {
                    NextCredit();
                }
            }
            float alpha = state == ECreditFadeState.In ? seconds / FadeSeconds : state == ECreditFadeState.Out ? 1 - seconds / FadeSeconds : 1;
            Color = (TextColor * alpha).MultiplyAlpha(alpha);
        }

        private float PhaseSeconds => state == ECreditFadeState.In || state == ECreditFadeState.Out ? FadeSeconds : ShowSeconds;

        private void NextCredit()
        {
            index++;
            if (index < Credits.Length)
            {
                Text = Credits[index];
                state = Text == null ? ECreditFadeState.Between : ECreditFadeState.In;
                return;
            }
            Text = null;
            if (RemoveFromSceneOnFinish)
            {
                Scene.RemoveObject(this);
            }
        }
    }
}
