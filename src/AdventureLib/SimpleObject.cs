namespace AdventureLib
{
    /// <summary>
    /// Scenery: a single image standing in a room that offers nothing to do.
    /// </summary>
    public class SimpleObject : RoomObject
    {
        public SimpleObject(string imageName)
        {
            InitializeFromSimpleImage(imageName);
        }
    }
}
