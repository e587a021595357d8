// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): a sign-in stand-in that Activate makes
// Social.Active; it never authenticates, its reports answer false on a later frame, and it shows no UI.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly NoUser user = new NoUser();

        PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            Answer(callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Answer(callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Answer(callback);
        }

        public IAchievement CreateAchievement()
        {
            return new Achievement();
        }

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }

        public void SignOut()
        {
        }

        static void Answer(Action<bool> callback)
        {
            if (callback != null)
            {
                StandInFrames.Later(delegate { callback(false); });
            }
        }

        class NoUser : ILocalUser
        {
            public string id
            {
                get { return ""; }
            }

            public string userName
            {
                get { return ""; }
            }

            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                PlayGamesPlatform.Instance.Authenticate(this, callback);
            }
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
