using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// The door in the wall between two side-by-side rooms. It stands at the left edge of the room
    /// it belongs to; the first use opens it and later uses take the user to the other side.
    /// </summary>
    public class SideDoor : Door
    {
        /// <summary>
        /// How far into the room on the left the door can be reached from, as the walls keep the
        /// user from walking up to it there.
        /// </summary>
        private static int leftReach = PixGame.PixelScale * 6;

        public override Rectangle BoundingBox
        {
            get { return new Rectangle((int)X - leftReach, (int)Y, (int)Width + leftReach, (int)Height); }
        }

        public SideDoor()
        {
            Name = "Door";
            // Furniture may stand against the wall the door is reached across; the door wins.
            CollisionPriority = 0.6f;
            Animation = new PixAnimation("SideDoor");
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
        }

        /// <summary>
        /// From the door's own room the other side is the room to its left.
        /// </summary>
        public override Room GetOtherRoom(Room fromRoom)
        {
            return fromRoom == Room ? Room.GetRoomToLeft() : Room;
        }

        /// <summary>
        /// Door.Interact stands the user on the door; the user steps out past it on the far side
        /// instead.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            Room fromRoom = entity.Room;
            if (!base.Interact(entity))
            {
                return false;
            }
            Animation.PlaySequence(Open ? "Open" : "Closed");
            if (entity.Room != fromRoom)
            {
                entity.X = entity.Room == Room ? X + Width : Room.StartX - entity.Width;
            }
            return true;
        }
    }
}
