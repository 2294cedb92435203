using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A container with a door or lid, such as a fridge: it starts closed, shows its "Closed" or
    /// open sequence, and its item shows only while it is open. A locked one does not open.
    /// </summary>
    public class OpenableContainer : ItemContainer
    {
        /// <summary>
        /// Gets or sets whether the container refuses to open.
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Gets or sets what the player says on trying to open it while locked.
        /// </summary>
        public string LockedText { get; set; }

        /// <summary>
        /// Gets or sets the sequence shown while open.
        /// </summary>
        public string OpenAnimationSequence { get; set; } = "Open";

        /// <summary>
        /// Gets or sets the item's depth relative to the container; below zero it is drawn in
        /// front.
        /// </summary>
        public float ItemDepthOffset { get; set; } = -0.01f;

        public override string ActionString => (Open ? "Close " : "Open ") + ShortName;

        /// <summary>
        /// Initialize a container with no image; the subclass sets up its animation.
        /// </summary>
        public OpenableContainer()
        {
        }

        /// <summary>
        /// Initialize a container whose sprite sheet holds the closed frame then the open frame.
        /// </summary>
        public OpenableContainer(string imageName)
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage(imageName));
            Animation.AddSequence("Closed", new int[] { 0 });
            Animation.AddSequence("Open", new int[] { 1 });
        }

        /// <summary>
        /// Opens the container for entity, unless it is locked. Returns whether it opened.
        /// </summary>
        public virtual bool OpenContainer(RoomObject entity)
        {
            if (Locked)
            {
                if (entity is AdventurePlayer && LockedText != null)
                {
                    ((AdventurePlayer)entity).SayText(LockedText);
                }
                return false;
            }
            Open = true;
            Animation.PlaySequence(OpenAnimationSequence);
            PlaySound("Click");
            if (Item != null)
            {
                Item.Visible = true;
            }
            return true;
        }

        /// <summary>
        /// Opens a closed container, closes an open one.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            if (!Open)
            {
                return OpenContainer(entity);
            }
            Open = false;
            Animation.PlaySequence("Closed");
            PlaySound("Click");
            if (Item != null)
            {
                Item.Visible = false;
            }
            return true;
        }

        public override bool AddItem(InventoryItem item, bool force)
        {
            if (!base.AddItem(item, force))
            {
                return false;
            }
            item.Depth = Depth + ItemDepthOffset;
            item.Visible = Open;
            return true;
        }
    }
}
