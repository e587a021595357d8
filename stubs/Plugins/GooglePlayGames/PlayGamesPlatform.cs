// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): a sign-in stand-in that Activate makes
// Social.Active; like the engine's own social stand-in, it never authenticates, its reports answer false,
// and it shows no UI.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        public void SignOut()
        {
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // The scripts only name this namespace in a using line.
    internal static class NamespacePlaceholder
    {
    }
}
