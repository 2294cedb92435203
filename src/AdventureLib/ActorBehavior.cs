using System.Collections.Generic;

namespace AdventureLib
{
    /// <summary>
    /// Something a behaving actor does over time. The plain behaviour does nothing, which holds
    /// the actor still while it is on top.
    /// </summary>
    public class ActorBehavior
    {
        /// <summary>
        /// Gets the actor the behaviour was added to.
        /// </summary>
        public BehavingActor Actor { get; internal set; }

        /// <summary>
        /// Runs once a frame while the behaviour is the actor's running one.
        /// </summary>
        public virtual void Update(float secondsElapsed)
        {
        }

        /// <summary>
        /// Ends the behaviour, so the one below it resumes.
        /// </summary>
        protected void Finish()
        {
            Actor.RemoveBehavior(this);
        }

        /// <summary>
        /// Walks the actor to a door and takes it through, opening the door first when it is shut.
        /// </summary>
        protected void GoThrough(Door door)
        {
            // A side door stands past the wall of the room on its left; stop at the wall.
            Actor.GoToX(System.Math.Min(door.MidX, Actor.EndMoveX - Actor.Width / 2), () =>
            {
                Room from = Actor.Room;
                if (door.Interact(Actor) && Actor.Room == from)
                {
                    door.Interact(Actor);
                }
            });
        }

        /// <summary>
        /// Walks the actor one leg toward a room: out through a side exit, or to a door and
        /// through it. Returns false when no way is known.
        /// </summary>
        protected bool WalkToward(Room target, bool useDoors)
        {
            // Breadth-first over the rooms, remembering for each one the exit or door of the
            // actor's room that leads toward it.
            Room start = Actor.Room;
            Dictionary<Room, object> firstLeg = new Dictionary<Room, object>();
            Queue<Room> queue = new Queue<Room>();
            firstLeg[start] = null;
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                Room room = queue.Dequeue();
                if (room == target)
                {
                    object leg = firstLeg[room];
                    Door door = leg as Door;
                    if (door != null)
                    {
                        GoThrough(door);
                    }
                    else
                    {
                        // Past the room's edge by a width, so the walk ends in the next room.
                        Actor.GoToX((int)leg < 0 ? start.StartX - Actor.Width : start.EndX + Actor.Width);
                    }
                    return true;
                }
                List<KeyValuePair<Room, object>> next = new List<KeyValuePair<Room, object>>();
                if (room.HasLeftExit)
                {
                    next.Add(new KeyValuePair<Room, object>(room.GetRoomToLeft(), -1));
                }
                if (room.HasRightExit)
                {
                    next.Add(new KeyValuePair<Room, object>(room.GetRoomToRight(), 1));
                }
                if (useDoors)
                {
                    foreach (Door door in room.Doors)
                    {
                        if (!(door is Window))
                        {
                            next.Add(new KeyValuePair<Room, object>(door.GetOtherRoom(room), door));
                        }
                    }
                }
                foreach (KeyValuePair<Room, object> pair in next)
                {
                    if (pair.Key != null && !firstLeg.ContainsKey(pair.Key))
                    {
                        firstLeg[pair.Key] = room == start ? pair.Value : firstLeg[room];
                        queue.Enqueue(pair.Key);
                    }
                }
            }
            return false;
        }
    }
}
