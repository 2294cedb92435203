using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Anything that stands in a room: it is lit by the room's light and can offer an action, a
    /// look text and a use for the item in hand.
    /// </summary>
    public class RoomObject : PixEntity
    {
        private string actionString;
        private string shortName;

        /// <summary>
        /// Gets or sets the room the object is in.
        /// </summary>
        public Room Room { get; set; }

        /// <summary>
        /// Gets or sets the name shown in action texts.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name used in action texts; the Name unless set.
        /// </summary>
        public string ShortName
        {
            get { return shortName ?? Name; }
            set { shortName = value; }
        }

        /// <summary>
        /// Gets or sets whether the object is tinted by its room's light.
        /// </summary>
        public bool IsLit { get; set; } = true;

        /// <summary>
        /// Gets or sets which of several overlapping objects the player acts on: the highest.
        /// </summary>
        public float CollisionPriority { get; set; } = 0.5f;

        /// <summary>
        /// Gets or sets the action the Interact input offers. Unset, an object with a look text
        /// offers to look at it.
        /// </summary>
        public virtual string ActionString
        {
            get { return actionString ?? (LookAtString != null ? "Look at " + Name : null); }
            set { actionString = value; }
        }

        /// <summary>
        /// Gets or sets what the player says on looking at the object.
        /// </summary>
        public virtual string LookAtString { get; set; }

        /// <summary>
        /// Shows a single image with no animation.
        /// </summary>
        public void InitializeFromSimpleImage(string imageName)
        {
            Image = PixGame.Instance.GetImage(imageName);
        }

        /// <summary>
        /// Plays a sound of the object.
        /// </summary>
        public virtual void PlaySound(string soundName)
        {
            PixGame.Instance.PlaySound(soundName);
        }

        /// <summary>
        /// Joining the scene adds the object to the game.
        /// </summary>
        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            AddedToGame();
        }

        /// <summary>
        /// Leaving the scene removes the object from the game.
        /// </summary>
        public override void RemovedFromScene()
        {
            RemovedFromGame();
        }

        /// <summary>
        /// Called when the object enters the scene, each time its room starts.
        /// </summary>
        public virtual void AddedToGame()
        {
        }

        /// <summary>
        /// Called when the object is added to a room.
        /// </summary>
        public virtual void AddedToRoom()
        {
        }

        /// <summary>
        /// Called when the object leaves the scene.
        /// </summary>
        public virtual void RemovedFromGame()
        {
        }

        /// <summary>
        /// Acts on the object for entity. The player looks at an object that has a look text.
        /// Returns whether anything was done.
        /// </summary>
        public virtual bool Interact(RoomObject entity)
        {
            if (LookAtString != null && entity is AdventurePlayer)
            {
                ((AdventurePlayer)entity).SayText(LookAtString);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the item in hand can be used on the object.
        /// </summary>
        public virtual bool CanItemInteract(InventoryItem item)
        {
            return false;
        }

        /// <summary>
        /// Uses the item in hand on the object. Returns whether it was used.
        /// </summary>
        public virtual bool ItemInteract(InventoryItem item)
        {
            return false;
        }

        /// <summary>
        /// Gets the action text for using an item on the object.
        /// </summary>
        public virtual string GetItemInteractText(InventoryItem item)
        {
            return "Use " + item.ShortName + " on " + Name;
        }

        /// <summary>
        /// Draws the object, tinted for this draw only by the room's light when lit.
        /// </summary>
        public override void Draw()
        {
            PixColor color = Color;
            if (IsLit && Room != null)
            {
                Color *= Room.LightColor;
            }
            base.Draw();
            Color = color;
        }
    }
}
