/*
 * Declares an arcade player with initials, a favorite cabinet type and an exclaim action.
 */
namespace AdventureLib
{
    public interface IArcadePlayer
    {
        string Initials { get; set; }
        System.Type FavoriteCabinetType { get; set; }

        void Exclaim();
    }
}
