using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Something that can be picked up, carried, put in containers and dropped. Out of a container
    /// it falls under gravity onto its floor line, FloorLevel.
    /// </summary>
    public class InventoryItem : RoomObject
    {
        /// <summary>
        /// Gets or sets whether the name is plural, such as "Scissors".
        /// </summary>
        public bool IsNamePlural { get; set; }

        /// <summary>
        /// Gets or sets whether a part of the item can be spoken of, as "some paint".
        /// </summary>
        public bool IsDivisible { get; set; } = true;

        /// <summary>
        /// Gets or sets whether other actors than the player may pick the item up.
        /// </summary>
        public bool NPCCanPickup { get; set; } = true;

        /// <summary>
        /// Gets or sets whether another item can be used on this one.
        /// </summary>
        public bool IsItemInteractable { get; set; }

        /// <summary>
        /// Gets or sets whether picking the item up hides the bottom row of pixels of its image,
        /// such as a part that only shows where it was placed.
        /// </summary>
        public bool CutOffBottomPixelOnPickup { get; set; }

        /// <summary>
        /// Gets or sets the sound played when the item is picked up or stored.
        /// </summary>
        public string Sound { get; set; } = "DefaultItem";

        /// <summary>
        /// Gets the container the item is in, or null.
        /// </summary>
        public ItemContainer Container { get; internal set; }

        /// <summary>
        /// Gets or sets the world Y of the floor line the item comes to rest on.
        /// </summary>
        public float FloorLevel { get; set; }

        private static float FallGravity => 90 * PixGame.PixelScale;

        public InventoryItem()
        {
            Gravity = FallGravity;
        }

        public InventoryItem(string imageName) : this()
        {
            InitializeFromSimpleImage(imageName);
        }

        /// <summary>
        /// Whether the item may be picked up now.
        /// </summary>
        public virtual bool CanPickup()
        {
            return true;
        }

        /// <summary>
        /// Whether the item agrees to go into a container; called as it is put in.
        /// </summary>
        public virtual bool CanPutInContainer(ItemContainer container)
        {
            return true;
        }

        /// <summary>
        /// Takes the item out of its container or room for entity to carry. Returns the item, or
        /// null when it can't be taken.
        /// </summary>
        public virtual InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            if (!CanPickup())
            {
                return null;
            }
            if (Container != null)
            {
                if (!Container.RemoveItem(this, false))
                {
                    return null;
                }
            }
            else
            {
                Room.RemoveObject(this);
            }
            DoExtraPickupStuff(entity);
            if (playSound)
            {
                PlaySound(Sound);
            }
            return this;
        }

        /// <summary>
        /// Changes the item's look once it is taken, such as a hanging thing lying flat.
        /// </summary>
        public virtual void DoExtraPickupStuff(PixEntity entity)
        {
            if (CutOffBottomPixelOnPickup)
            {
                SrcRectangle = new Rectangle(0, 0, Image.Width, Image.Height - PixGame.PixelScale);
            }
        }

        /// <summary>
        /// Drops the item from entity's middle into entity's room; it falls to the line entity
        /// stands on, and with useMomentum moves on with entity's speed. Returns whether it was
        /// dropped.
        /// </summary>
        public virtual bool Drop(RoomObject entity, bool useMomentum)
        {
            Drop(entity.MidX - Width / 2, entity.MidY - Height / 2, entity.Room);
            FloorLevel = entity.Y + entity.Height;
            if (useMomentum)
            {
                DX = entity.DX;
            }
            return true;
        }

        /// <summary>
        /// Drops the item at x,y into a room; it falls to the room's middle floor line.
        /// </summary>
        public void Drop(float x, float y, Room room)
        {
            X = x;
            Y = y;
            DX = DY = 0;
            Gravity = FallGravity;
            room.AddObject(this);
            FloorLevel = room.FloorMid;
        }

        /// <summary>
        /// Called when the item lands on its floor line from a fall.
        /// </summary>
        public virtual void Hit()
        {
            PlaySound("Thump");
        }

        /// <summary>
        /// An item added where it stands rests there.
        /// </summary>
        public override void AddedToRoom()
        {
            base.AddedToRoom();
            FloorLevel = Y + Height;
        }

        /// <summary>
        /// Moves the item; out of a container it stops on its floor line, and a fall that ends
        /// there is a hit.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            // An item at rest on its line has no speed; half a pixel of slack covers rounding.
            bool falling = DY != 0 || Y + Height < FloorLevel - 0.5f;
            base.Update(secondsElapsed);
            if (Container == null && DY >= 0 && Y + Height >= FloorLevel)
            {
                Y = FloorLevel - Height;
                DX = DY = 0;
                if (falling)
                {
                    Hit();
                }
            }
        }
    }
}
