/*
 * Holds one high-score entry: the score, a name, and whether it is the player's.
 */
namespace AdventureLib
{
    public struct HiScore
    {
        public int Score;
        public string Name;
        public bool IsPlayerScore;
    }
}
