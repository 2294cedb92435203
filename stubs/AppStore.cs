// Stand-in for the store host: the desktop build's store answers unpaid and keeps awarded
// achievements in memory. Only a test sets IsPaid.
using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// The store the game was distributed through, its purchase answer and its achievements.
    /// </summary>
    public static class AppStore
    {
        /// <summary>
        /// The store of this build.
        /// </summary>
        public static EAppStore StoreType => EAppStore.Steam;

        /// <summary>
        /// Desktop builds have a mouse.
        /// </summary>
        public static bool HasMouse => true;

        /// <summary>
        /// Whether the store reports the game as bought; false unless a test sets it.
        /// </summary>
        public static bool IsPaid { get; set; }

        /// <summary>
        /// The store's achievements service.
        /// </summary>
        public static Achievements AchievementInterface { get; } = new Achievements();

        /// <summary>
        /// Keeps the names of the achievements awarded.
        /// </summary>
        public class Achievements
        {
            /// <summary>
            /// The names awarded so far, each once.
            /// </summary>
            public HashSet<string> Awarded { get; } = new HashSet<string>();

            /// <summary>
            /// Awards the named achievement.
            /// </summary>
            public void AwardAchievement(string name)
            {
                Awarded.Add(name);
            }
        }
    }
}
