// Stand-in for the Play Games plug-in's platform: no Play Games service is here, so it is the
// plain local platform of the engine stand-in (sign-in refused unless a test's own call allows
// it; leaderboard calls recorded), made the active Social platform by Activate.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>A fresh platform, signed out, as the active Social platform.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }
    }
}
