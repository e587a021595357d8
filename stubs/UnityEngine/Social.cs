// Stand-in for Unity: Social and its platform interfaces; the default platform is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                {
                    active = new Local();
                }
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static IAchievement CreateAchievement()
        {
            return Active.CreateAchievement();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void Authenticate(ILocalUser user, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        IAchievement CreateAchievement();

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        string id { get; }

        string userName { get; }

        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }

        double percentCompleted { get; set; }

        bool completed { get; }

        void ReportProgress(Action<bool> callback);
    }

    // The sign-in stand-in: nobody ever signs in, every report answers false, no UI is shown.
    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            // Unity's own Local platform signs a placeholder local user in and answers true; this
            // one answers false to every sign-in and report.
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

        static void Answer(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        class LocalUser : ILocalUser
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
                Social.Active.Authenticate(this, callback);
            }
        }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }

        public double percentCompleted { get; set; }

        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }

        public void ReportProgress(Action<bool> callback)
        {
            Social.Active.ReportProgress(id, percentCompleted, callback);
        }
    }
}
