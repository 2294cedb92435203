using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// One side of a way between two rooms; OtherDoor is the side an entity comes out of. A door
    /// is opened by one use and gone through by the next, or gone through at once with
    /// InstantTransport. OpenAction may refuse an entity both.
    /// </summary>
    public class Door : InteractableEntity
    {
        /// <summary>
        /// Gets or sets the door an entity going through this one comes out of.
        /// </summary>
        public Door OtherDoor { get; set; }

        /// <summary>
        /// Gets or sets a check run for each entity that opens or goes through the door; false
        /// refuses it.
        /// </summary>
        public Func<PixEntity, bool> OpenAction { get; set; }

        /// <summary>
        /// Gets or sets whether one use takes an entity through, with no opening first.
        /// </summary>
        public bool InstantTransport { get; set; }

        /// <summary>
        /// Gets or sets whether the door is open.
        /// </summary>
        public bool Open { get; set; }

        /// <summary>
        /// Gets or sets the sound played on opening or going through the door.
        /// </summary>
        public string DoorSound { get; set; } = "OpenDoor";

        /// <summary>
        /// Gets or sets how far right of this door's middle an arriving entity's middle stands.
        /// </summary>
        public float DoorEntityXOffset { get; set; }

        /// <summary>
        /// Gets or sets how far below this door's bottom an arriving entity's feet stand.
        /// </summary>
        public float DoorEntityYOffset { get; set; }

        /// <summary>
        /// Gets or sets the left walk limit given to an actor arriving at this door; none unless
        /// set.
        /// </summary>
        public float ForceStartMoveX { get; set; } = float.MinValue;

        /// <summary>
        /// Gets or sets the right walk limit given to an actor arriving at this door.
        /// </summary>
        public float ForceEndMoveX { get; set; } = float.MaxValue;

        public override string ActionString
        {
            get { return base.ActionString ?? (Open || InstantTransport ? "Go Through Door" : "Open Door"); }
            set { base.ActionString = value; }
        }

        public Door() : base("Door")
        {
        }

        public Door(string imageName) : base(imageName)
        {
        }

        /// <summary>
        /// Gets the room an entity in fromRoom comes out in.
        /// </summary>
        public virtual Room GetOtherRoom(Room fromRoom)
        {
            return OtherDoor.Room;
        }

        /// <summary>
        /// Opens the door for entity or takes it through. Returns false when OpenAction refuses it
        /// or the door leads nowhere.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            if (OpenAction != null && !OpenAction(entity))
            {
                return false;
            }
            if (!Open && !InstantTransport)
            {
                Open = true;
                PlaySound(DoorSound);
                return true;
            }
            if (OtherDoor == null)
            {
                return false;
            }
            // The entity comes out at the other door's middle, standing on its bottom, and an
            // actor takes that door's walk limits.
            entity.Room = GetOtherRoom(entity.Room);
            entity.MidX = OtherDoor.MidX + OtherDoor.DoorEntityXOffset;
            entity.Y = OtherDoor.Y + OtherDoor.Height + OtherDoor.DoorEntityYOffset - entity.Height;
            MovingActor actor = entity as MovingActor;
            if (actor != null)
            {
                actor.ForceStartMoveX = OtherDoor.ForceStartMoveX;
                actor.ForceEndMoveX = OtherDoor.ForceEndMoveX;
            }
            PlaySound(DoorSound);
            return true;
        }
    }
}
