using System.Text;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The actor the player controls. It walks with the Left and Right inputs or to where the
    /// mouse clicks, Interact acts on the room object it touches, and Item picks up, uses or
    /// drops the item in hand. What those inputs would do is shown as the action context.
    /// </summary>
    public class AdventurePlayer : MovingActor
    {
        private StringBuilder interactText = new StringBuilder();
        private StringBuilder itemText = new StringBuilder();

        /// <summary>
        /// Gets or sets the item in hand.
        /// </summary>
        public InventoryItem Item { get; set; }

        /// <summary>
        /// Drops the item in hand where the player stands.
        /// </summary>
        public virtual void DropItem()
        {
            if (Item.Drop(this, true))
            {
                Item = null;
            }
        }

        /// <summary>
        /// A footstep, called by the walk animations on each frame.
        /// </summary>
        public void Step()
        {
            PlaySound("Step");
        }

        public override void Update(float secondsElapsed)
        {
            interactText.Clear();
            itemText.Clear();
            if (CanMove)
            {
                HandleInput();
            }
            else
            {
                AdventureGameState.Instance.SetActionContext(interactText, itemText);
            }
            base.Update(secondsElapsed);
        }

        private void HandleInput()
        {
            WalkByInput();

            RoomObject touched = GetTouchedObject(false);
            InventoryItem touchedItem = (InventoryItem)GetTouchedObject(true);
            if (touched != null && touched.ActionString != null)
            {
                interactText.Append(touched.ActionString);
            }
            if (Item == null)
            {
                if (touchedItem != null)
                {
                    itemText.Append("Pick Up ").Append(touchedItem.ShortName);
                }
            }
            else if (touched != null && touched.CanItemInteract(Item))
            {
                itemText.Append(touched.GetItemInteractText(Item));
            }
            else
            {
                itemText.Append("Drop ").Append(Item.ShortName);
            }
            AdventureGameState.Instance.SetActionContext(interactText, itemText);

            PixInputManager input = PixGame.InputManager;
            if (input.WasPressed("Interact") && interactText.Length > 0)
            {
                touched.Interact(this);
            }
            else if (input.WasPressed("Item") && itemText.Length > 0)
            {
                if (Item == null)
                {
                    Item = touchedItem.Pickup(this, true);
                }
                else if (touched != null && touched.CanItemInteract(Item))
                {
                    touched.ItemInteract(Item);
                }
                else
                {
                    DropItem();
                }
            }
        }

        /// <summary>
        /// The room object the player overlaps that has something to offer, the one with the
        /// highest CollisionPriority when several do, and of those the one drawn in front (a person
        /// on a box), then the last added; with pickup, the item the empty hand would take, so an
        /// item in an open container is reached past the container.
        /// </summary>
        private RoomObject GetTouchedObject(bool pickup)
        {
            RoomObject touched = null;
            foreach (Pix2DLocatableObject obj in Scene.Objects)
            {
                RoomObject roomObject = obj as RoomObject;
                // Actors of another zone share the scene and its coordinates, but are out of reach.
                if (roomObject == null || roomObject == this || !roomObject.Visible ||
                    (roomObject.Room != null && roomObject.Room.Zone != Room.Zone) ||
                    (touched != null && (roomObject.CollisionPriority < touched.CollisionPriority ||
                    roomObject.CollisionPriority == touched.CollisionPriority && roomObject.Depth > touched.Depth)))
                {
                    continue;
                }
                bool offers = pickup ? Item == null && roomObject is InventoryItem :
                    roomObject.ActionString != null || (Item != null && roomObject.CanItemInteract(Item));
                if (offers && PixelCollision.CheckCollision(this, roomObject))
                {
                    touched = roomObject;
                }
            }
            return touched;
        }
    }
}
