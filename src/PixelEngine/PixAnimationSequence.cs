using System;
using System.Xml.Serialization;

namespace PixelEngine
{
    /// <summary>
    /// A named run of sprite sheet frames, played at a speed in frames per second.
    /// </summary>
    public class PixAnimationSequence
    {
        /// <summary>
        /// Gets or sets the name the sequence is played by.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the sprite sheet frames. A negative index shows that frame mirrored.
        /// </summary>
        public int[] Frames { get; set; }

        /// <summary>
        /// Gets or sets the speed in frames per second.
        /// </summary>
        public float AnimationSpeed { get; set; }

        /// <summary>
        /// Gets or sets whether the sequence starts over after its last frame.
        /// </summary>
        public bool Loop { get; set; }

        /// <summary>
        /// Gets or sets whether every frame is drawn mirrored horizontally.
        /// </summary>
        public bool FlipHorizontally { get; set; }

        /// <summary>
        /// Gets or sets whether every frame is drawn upside down.
        /// </summary>
        public bool FlipVertically { get; set; }

        /// <summary>
        /// Gets or sets the action run when a sequence that does not loop has played to its end.
        /// </summary>
        [XmlIgnore]
        public Action FinishAction { get; set; }

        /// <summary>
        /// Gets or sets the action run whenever a new frame is shown.
        /// </summary>
        [XmlIgnore]
        public Action FrameSwitchAction { get; set; }

        /// <summary>
        /// Initialize an empty sequence (used when reading the image manifest).
        /// </summary>
        public PixAnimationSequence()
        {
        }

        /// <summary>
        /// Initialize a sequence.
        /// </summary>
        public PixAnimationSequence(string name, int[] frames, float animationSpeed, bool loop, Action frameSwitchAction)
        {
            Name = name;
            Frames = frames;
            AnimationSpeed = animationSpeed;
            Loop = loop;
            FrameSwitchAction = frameSwitchAction;
        }

        /// <summary>
        /// Copies the sequence. The copy shares the frames array and the actions.
        /// </summary>
        public PixAnimationSequence ShallowCopy()
        {
            return (PixAnimationSequence)MemberwiseClone();
        }
    }
}
