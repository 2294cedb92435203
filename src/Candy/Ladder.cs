/*
 * A single object that acts as a door between two rooms stacked vertically. OtherDoor is the
 * ladder itself, and AddedToGame adds it to the door lists of the rooms found at its bottom and
 * top. Interact moves the actor to the opposite end, recomputes the actor's room and clamps its X
 * into the movement range. TopStartMoveX and TopEndMoveX set the forced movement limits for an
 * actor placed at the top.
 */
using System;
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Ladder : Door
    {
        public float BottomOffset { get; set; }
        public float TopOffset { get; set; }
        public float TopStartMoveX { get; set; }
        public float TopEndMoveX { get; set; }

        Room bottomRoom, topRoom;

        public Ladder()
        {
            Image = PixGame.Instance.GetImage("Ladder");
            Name = "Ladder";
            BottomOffset = Height;
            TopOffset = PixGame.PixelScale * 8;
            TopStartMoveX = float.MinValue;
            TopEndMoveX = float.MaxValue;
            ActionString = "Climb Ladder";

            // The ladder is its own other end; GetOtherRoom picks the destination room.
            OtherDoor = this;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            // Rooms are found from points at the ladder's bottom edge and its top; Room must
            // already be set.
            bottomRoom = InGame.Instance.GetContainingRoom(Room.Zone, MidX, BoundingBox.Bottom);
            topRoom = InGame.Instance.GetContainingRoom(Room.Zone, MidX, Y);
            if(!bottomRoom.Doors.Contains(this))
                bottomRoom.Doors.Add(this);
            if (!topRoom.Doors.Contains(this))
                topRoom.Doors.Add(this);
        }

        public override Room GetOtherRoom(Room fromRoom)
        {
            // Any room other than the bottom one, including an unrelated room, maps to the bottom
            // room.
            if(fromRoom != bottomRoom)
                return bottomRoom;
            else return topRoom;
        }

        public override bool Interact(RoomObject entity)
        {
            MovingActor actor = entity as MovingActor;
            // An actor above Y + TopOffset is at the top and is moved down with its feet at Y +
            // BottomOffset. For example, a ladder at Y 100 with height 80 and an actor of height
            // 40 gives actor Y 140, feet at 180.
            if (actor.Y < Y + TopOffset)
            {
                actor.Y = Y - actor.Height + BottomOffset;
                // The bottom clears the forced limits; the top sets them.
                actor.ClearForceStart();
            }
            else
            {
                actor.Y = Y - actor.Height + TopOffset;
                actor.ForceStartMoveX = TopStartMoveX;
                actor.ForceEndMoveX = TopEndMoveX;
            }
            actor.Room = InGame.Instance.GetContainingRoom(actor);

            // The clamp runs after the room change so it uses the actor's new movement range.
            if (actor.X < actor.StartMoveX)
                actor.X = actor.StartMoveX;
            if (actor.BoundingBox.Right > actor.EndMoveX)
                actor.X = actor.EndMoveX - actor.Width;

            PlaySound("Ladder");
            return true;
        }
    }
}
