using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// An actor run by behaviours. Behaviours are registered by name; the ones started are kept
    /// on a stack and the top one runs until it finishes, then the one below resumes. With none
    /// running, IdleBehavior picks what to do next.
    /// </summary>
    public class BehavingActor : MovingActor
    {
        private Dictionary<string, ActorBehavior> behaviors = new Dictionary<string, ActorBehavior>();
        private List<ActorBehavior> behaviorStack = new List<ActorBehavior>();
        private IdleBehavior idleBehavior;

        /// <summary>
        /// Gets the running behaviour, or null when the actor is idle.
        /// </summary>
        public ActorBehavior CurrentBehavior => behaviorStack.Count > 0 ? behaviorStack[behaviorStack.Count - 1] : null;

        /// <summary>
        /// Gets or sets whether behaviours are held, for example while a scene moves the actor.
        /// </summary>
        public bool PauseBehavior { get; set; }

        /// <summary>
        /// Gets or sets the behaviour that runs while no other does.
        /// </summary>
        public IdleBehavior IdleBehavior
        {
            get => idleBehavior;
            set
            {
                idleBehavior = value;
                idleBehavior.Actor = this;
            }
        }

        /// <summary>
        /// Gets or sets whether behaviours may take the actor through doors.
        /// </summary>
        public bool CanOpenDoors { get; set; }

        /// <summary>
        /// Gets the item the actor carries.
        /// </summary>
        public InventoryItem Item { get; internal set; }

        /// <summary>
        /// Gets or sets what the actor says on picking up an item; #a#, #this#, #This#, #is# and
        /// #item# are filled in from the item.
        /// </summary>
        public string ItemPickupTextTemplate { get; set; }

        /// <summary>
        /// Gets or sets what the actor says on dropping an item, filled in as the pickup text.
        /// </summary>
        public string ItemDropTextTemplate { get; set; }

        /// <summary>
        /// Gets or sets the lines the actor says now and then.
        /// </summary>
        public RandomBucket<string> SayTextBucket { get; set; }

        /// <summary>
        /// Registers a behaviour under a name.
        /// </summary>
        public void AddBehavior(string name, ActorBehavior behavior)
        {
            behavior.Actor = this;
            behaviors[name] = behavior;
        }

        /// <summary>
        /// Gets a registered behaviour, or null.
        /// </summary>
        public ActorBehavior GetBehavior(string name)
        {
            ActorBehavior behavior;
            behaviors.TryGetValue(name, out behavior);
            return behavior;
        }

        /// <summary>
        /// Makes a behaviour the running one and stops the walk the covered one gave; the one it
        /// covers resumes when it finishes.
        /// </summary>
        public void PushBehavior(ActorBehavior behavior)
        {
            behaviorStack.Remove(behavior);
            behaviorStack.Add(behavior);
            Stop();
        }

        /// <summary>
        /// Drops every started behaviour and stops the walk they gave, leaving the actor idle.
        /// </summary>
        public void ClearBehaviors()
        {
            behaviorStack.Clear();
            Stop();
        }

        internal void RemoveBehavior(ActorBehavior behavior)
        {
            behaviorStack.Remove(behavior);
            Stop();
        }

        public override void Update(float secondsElapsed)
        {
            if (!PauseBehavior && CanMove)
            {
                ActorBehavior behavior = CurrentBehavior ?? idleBehavior;
                behavior?.Update(secondsElapsed);
            }
            base.Update(secondsElapsed);
        }
    }
}
