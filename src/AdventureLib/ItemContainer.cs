using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Furniture that holds one item, such as a table or a shelf. The item stands at ItemXOffset
    /// from the container's left edge with its bottom ItemYOffset below the container's top, just
    /// in front of the container.
    /// </summary>
    public class ItemContainer : InteractableEntity
    {
        /// <summary>
        /// Gets or sets whether the container is open, so items can go in and come out.
        /// </summary>
        public bool Open { get; set; }

        /// <summary>
        /// Gets the item in the container, or null.
        /// </summary>
        public InventoryItem Item { get; private set; }

        /// <summary>
        /// Gets or sets whether the player may put items in; items can still be taken out.
        /// </summary>
        public bool AcceptsItems { get; set; } = true;

        /// <summary>
        /// Gets or sets how far right of the container's left edge the item stands.
        /// </summary>
        public float ItemXOffset { get; set; }

        /// <summary>
        /// Gets or sets how far below the container's top the item's bottom stands.
        /// </summary>
        public float ItemYOffset { get; set; }

        /// <summary>
        /// Gets or sets the widest item that fits.
        /// </summary>
        public float MaxItemWidth { get; set; } = float.MaxValue;

        /// <summary>
        /// Gets or sets the tallest item that fits.
        /// </summary>
        public float MaxItemHeight { get; set; } = float.MaxValue;

        /// <summary>
        /// Puts an item in. It is refused when the container is full, or, unless forced, when the
        /// container is closed, takes no items or the item is too big; the item itself may also
        /// refuse. An item taken from the player's hand leaves it with the item's sound.
        /// </summary>
        public virtual bool AddItem(InventoryItem item, bool force)
        {
            if (Item != null)
            {
                return false;
            }
            if (!force && (!Open || !AcceptsItems || item.Width > MaxItemWidth || item.Height > MaxItemHeight))
            {
                return false;
            }
            if (!item.CanPutInContainer(this))
            {
                return false;
            }
            Item = item;
            item.Container = this;
            item.Gravity = 0;
            item.DX = item.DY = 0;
            item.X = X + ItemXOffset;
            item.Y = Y + ItemYOffset - item.Height;
            item.Depth = Depth - 0.01f;
            Room.AddObject(item);
            AdventurePlayer player = AdventureGameState.Instance.Player;
            if (player != null && player.Item == item)
            {
                player.Item = null;
                PixGame.Instance.PlaySound(item.Sound);
            }
            return true;
        }

        /// <summary>
        /// Takes the item out of the container and its room. Unless forced, a closed container
        /// keeps it.
        /// </summary>
        public virtual bool RemoveItem(InventoryItem item, bool force)
        {
            if (item != Item || (!force && !Open))
            {
                return false;
            }
            Item = null;
            item.Container = null;
            item.Visible = true;
            Room.RemoveObject(item);
            return true;
        }

        /// <summary>
        /// The item in hand can be put in when the container is open, takes items and is empty.
        /// </summary>
        public override bool CanItemInteract(InventoryItem item)
        {
            return Open && AcceptsItems && Item == null;
        }

        public override bool ItemInteract(InventoryItem item)
        {
            return AddItem(item, false);
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.ShortName + " in " + Name;
        }

        /// <summary>
        /// A closed container is opened; an open one is looked at.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            if (!Open)
            {
                Open = true;
                return true;
            }
            return base.Interact(entity);
        }
    }
}
