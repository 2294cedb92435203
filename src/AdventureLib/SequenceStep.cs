using System;

namespace AdventureLib
{
    /// <summary>
    /// One step of a scripted sequence: StartAction runs when the step begins, and the step lasts
    /// StepLengthSeconds, or when FinishCheck is set, until it returns true.
    /// </summary>
    public class SequenceStep
    {
        /// <summary>
        /// Gets or sets what runs when the step begins.
        /// </summary>
        public Action StartAction { get; set; }

        /// <summary>
        /// Gets or sets how long the step lasts when it has no FinishCheck.
        /// </summary>
        public float StepLengthSeconds { get; set; }

        /// <summary>
        /// Gets or sets a test, asked each frame, that ends the step when it returns true.
        /// </summary>
        public Func<ScriptedSequence, bool> FinishCheck { get; set; }
    }
}
