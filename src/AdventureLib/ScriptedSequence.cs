using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A scene object that plays a list of steps one after another, such as a cut scene. It runs
    /// while it is in the scene, from Start on.
    /// </summary>
    public class ScriptedSequence : Pix2DLocatableObject
    {
        private int currentStep = -1;
        private float stepSeconds;

        /// <summary>
        /// Gets or sets the steps, played in order.
        /// </summary>
        public IList<SequenceStep> Steps { get; set; }

        /// <summary>
        /// Gets or sets whether the sequence takes itself out of the scene after the last step.
        /// </summary>
        public bool RemoveFromSceneOnFinish { get; set; }

        /// <summary>
        /// Starts the sequence from its first step, running that step's StartAction now.
        /// </summary>
        public void Start()
        {
            StartStep(0);
        }

        public override void Update(float secondsElapsed)
        {
            if (currentStep < 0)
            {
                return;
            }
            SequenceStep step = Steps[currentStep];
            stepSeconds += secondsElapsed;
            if (step.FinishCheck != null ? step.FinishCheck(this) : stepSeconds >= step.StepLengthSeconds)
            {
                StartStep(currentStep + 1);
            }
        }

        private void StartStep(int index)
        {
            stepSeconds = 0;
            if (index >= Steps.Count)
            {
                currentStep = -1;
                if (RemoveFromSceneOnFinish)
                {
                    ((PixScene2D)Scene).RemoveObject(this);
                }
                return;
            }
            currentStep = index;
            Steps[index].StartAction?.Invoke();
        }
    }
}
