namespace AdventureLib
{
    /// <summary>
    /// A door that is a window: the first use opens it, and once open an entity climbs through it
    /// to its other side, when it has one.
    /// </summary>
    public class Window : Door
    {
        public override string ActionString
        {
            get
            {
                if (!Open)
                {
                    return "Open Window";
                }
                return OtherDoor != null ? "Climb Through Window" : null;
            }
        }

        /// <summary>
        /// Opens the window.
        /// </summary>
        public virtual void OpenWindow()
        {
            Open = true;
            PlaySound("Click");
        }

        public override bool Interact(RoomObject entity)
        {
            if (Open)
            {
                return base.Interact(entity);
            }
            if (OpenAction != null && !OpenAction(entity))
            {
                return false;
            }
            OpenWindow();
            return true;
        }
    }
}
