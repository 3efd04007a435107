// Stand-in for the Unity engine's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the
// active platform, its local user, achievements and scores. The default platform signs in as the
// GAME_SIGNIN setting says: "ok" signs in as the test user (id test-user, name Test User); anything
// else, or unset, answers that sign-in was cancelled. Reports are logged and succeed; the UIs are logged.
using System;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        public static ISocialPlatform Active
        {
            get { return _active ?? (_active = new LocalPlatform()); }
            set { _active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();
    }

    public interface IUserProfile
    {
        string userName { get; }

        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);

        void Authenticate(Action<bool, string> callback);
    }

    internal sealed class LocalPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get; private set; }

        public string userName { get; private set; } = "";

        public string id { get; private set; } = "";

        public void Authenticate(Action<bool> callback) { Authenticate((ok, error) => { if (callback != null) callback(ok); }); }

        // Answers during the next frame, as a sign-in service does.
        public void Authenticate(Action<bool, string> callback)
        {
            MainThread.Post(() =>
            {
                if (Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok")
                {
                    authenticated = true;
                    id = "test-user";
                    userName = "Test User";
                    Debug.Log("Social: signed in as " + userName);
                    if (callback != null) callback(true, null);
                }
                else
                {
                    Debug.Log("Social: sign-in cancelled");
                    if (callback != null) callback(false, "Authentication cancelled");
                }
            });
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: achievement " + achievementID + " progress " + progress);
            if (callback != null) MainThread.Post(() => callback(true));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " on " + board);
            if (callback != null) MainThread.Post(() => callback(true));
        }

        public void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }
    }
}
