using System;

namespace AdventureLib
{
    /// <summary>
    /// Something an idle actor may start: chosen by weight among the actions whose
    /// SecondsBetween have passed since they last ran.
    /// </summary>
    public class IdleAction
    {
        /// <summary>
        /// Gets or sets how likely the action is chosen against the others.
        /// </summary>
        public int IdleChanceWeight { get; set; }

        /// <summary>
        /// Gets or sets the least time between two runs of the action.
        /// </summary>
        public float SecondsBetween { get; set; }

        /// <summary>
        /// Gets or sets what the action does.
        /// </summary>
        public Action Action { get; set; }

        /// <summary>
        /// Seconds since the action last ran; it starts ready.
        /// </summary>
        internal float SecondsSinceRun = float.MaxValue;
    }
}
