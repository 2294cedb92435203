using System;

namespace AdventureLib
{
    /// <summary>
    /// A room object that says lines in a text bubble over its head. Every line is told to the game
    /// state, so listeners such as the voice recorder hear it.
    /// </summary>
    public class Speaker : RoomObject
    {
        private float speechSeconds;
        private Action speechFinished;
        private bool alwaysCallSpeechFinished;

        /// <summary>
        /// Gets the bubble that shows the current line.
        /// </summary>
        public TextBubble TextBubble { get; private set; }

        /// <summary>
        /// Gets whether a line is being said.
        /// </summary>
        public bool Speaking { get; private set; }

        public Speaker()
        {
            TextBubble = new TextBubble(this);
        }

        /// <summary>
        /// Whether a new line would not cut off one being said.
        /// </summary>
        public bool CanSpeak()
        {
            return !Speaking;
        }

        /// <summary>
        /// Says a line for a time that grows with its length.
        /// </summary>
        public void SayText(string text)
        {
            SayText(text, 1.5f + text.Length * 0.06f);
        }

        /// <summary>
        /// Says a line for duration seconds.
        /// </summary>
        public void SayText(string text, float duration)
        {
            SayText(text, duration, false, null);
        }

        /// <summary>
        /// Says a line for duration seconds, then calls callback. A later line that cuts this one
        /// off drops the callback.
        /// </summary>
        public void SayText(string text, float duration, Action callback)
        {
            SayText(text, duration, false, callback);
        }

        /// <summary>
        /// Says a line for duration seconds, then calls callback. With alwaysCallback the callback
        /// also runs when a later line cuts this one off, at that moment.
        /// </summary>
        public void SayText(string text, float duration, bool alwaysCallback, Action callback)
        {
            if (Speaking && alwaysCallSpeechFinished)
            {
                // Runs first, so this line still replaces anything the callback says.
                Action interrupted = speechFinished;
                speechFinished = null;
                alwaysCallSpeechFinished = false;
                interrupted?.Invoke();
            }
            speechFinished = callback;
            alwaysCallSpeechFinished = alwaysCallback;
            TextBubble.Text = text;
            speechSeconds = duration;
            Speaking = true;
            AdventureGameState.Instance.TextWasSaid(this, text);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (Speaking)
            {
                speechSeconds -= secondsElapsed;
                if (speechSeconds <= 0)
                {
                    // Cleared before the call, since the callback often says the next line.
                    Action finished = speechFinished;
                    speechFinished = null;
                    alwaysCallSpeechFinished = false;
                    Speaking = false;
                    TextBubble.Text = null;
                    finished?.Invoke();
                }
            }
        }

        public override void Draw()
        {
            // Actors added straight to the scene stay in it while their zone is not the one shown.
            if (Room != null && Room.Zone != AdventureGameState.Instance.CurrentRoom.Zone)
            {
                return;
            }
            base.Draw();
            if (Speaking && Visible)
            {
                TextBubble.Draw(graphicsContext);
            }
        }
    }
}
