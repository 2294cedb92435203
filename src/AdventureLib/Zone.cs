using System.Collections.Generic;

namespace AdventureLib
{
    /// <summary>
    /// A group of rooms laid out on one grid, such as the inside of a house. A room names its zone
    /// and is placed in it by its world position.
    /// </summary>
    public class Zone
    {
        /// <summary>
        /// Gets or sets the name rooms give to join the zone.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the world Y of the zone's ground.
        /// </summary>
        public float GroundLevel { get; set; }

        /// <summary>
        /// Gets the rooms placed in the zone.
        /// </summary>
        public List<Room> Rooms { get; } = new List<Room>();
    }
}
