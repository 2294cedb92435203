using AdventureLib;

namespace Candy
{
    /// <summary>
    /// A flight of stairs between floors; one use takes the user up or down, with no door to open
    /// first.
    /// </summary>
    public class Stairs : Door
    {
        public Stairs(string imageName) : base(imageName)
        {
            Name = "Stairs";
            InstantTransport = true;
        }
    }
}
