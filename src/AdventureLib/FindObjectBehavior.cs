using System;

namespace AdventureLib
{
    /// <summary>
    /// Walks the actor to an object, through other rooms when asked, then finishes and calls back.
    /// </summary>
    public class FindObjectBehavior : ActorBehavior
    {
        private RoomObject target;
        private Action onFound;
        private bool interact;
        private bool throughDoors;

        /// <summary>
        /// Walks to the object in the actor's room, or through side exits, then calls onFound.
        /// </summary>
        public void StartFindObject(RoomObject target, Action onFound)
        {
            StartFindObject(target, onFound, false, false);
        }

        /// <summary>
        /// Walks to the object, then interacts with it when interact is set, and calls onFound.
        /// With throughDoors the actor also goes through doors to reach the object's room, when it
        /// can open doors.
        /// </summary>
        public void StartFindObject(RoomObject target, Action onFound, bool interact, bool throughDoors)
        {
            this.target = target;
            this.onFound = onFound;
            this.interact = interact;
            this.throughDoors = throughDoors;
            Actor.PushBehavior(this);
            WalkOn();
        }

        public override void Update(float secondsElapsed)
        {
            if (!Actor.IsGoingToX)
            {
                WalkOn();
            }
        }

        private void WalkOn()
        {
            if (throughDoors && target.Room != Actor.Room)
            {
                if (!WalkToward(target.Room, Actor.CanOpenDoors))
                {
                    Finish();
                }
                return;
            }
            Actor.GoToX(target.MidX, Found);
        }

        private void Found()
        {
            // Finished before the callback, which often starts the next search.
            Finish();
            if (interact)
            {
                target.Interact(Actor);
            }
            onFound?.Invoke();
        }
    }
}
