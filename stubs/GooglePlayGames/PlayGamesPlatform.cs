// Stand-in for the Google Play Games plugin's PlayGamesPlatform: the social platform that the game
// activates, signs in with and reports achievements to. Sign-in answers as the GAME_SIGNIN setting
// says: "ok" signs in as the test user (id test-user, name Test User), anything else (or unset) is a
// cancelled sign-in. Answers come during the next frame; reports are logged. Nothing reaches a network.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Instance is made on first use with a default configuration that requests no auth code.
    /// InitializeInstance replaces it unless its user is signed in, so a configuration given after
    /// sign-in is ignored. Sign-in state lives in the nested local user, whose Authenticate
    /// overloads go through the platform's. That state decides the auth code and the answer to each
    /// report.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;
        private readonly PlayGamesClientConfiguration _configuration;
        private readonly PlayGamesLocalUser _localUser;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            _configuration = configuration;
            _localUser = new PlayGamesLocalUser(this);
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build())); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (_instance != null && _instance._localUser.authenticated) return;
            _instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return _localUser; } }

        public void Authenticate(SignInInteractivity signInInteractivity, Action<SignInStatus> callback)
        {
            MainThread.Post(() =>
            {
                bool ok = Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok";
                _localUser.SetSignedIn(ok);
                Debug.Log(ok ? "Play Games: signed in as " + _localUser.userName : "Play Games: sign-in cancelled");
                if (callback != null) callback(ok ? SignInStatus.Success : SignInStatus.Canceled);
            });
        }

        public string GetServerAuthCode()
        {
            // A fixed code, where the plugin returns the one Google issued at sign-in.
            return _localUser.authenticated && _configuration.IsRequestingAuthCode ? "test-play-games-auth-code" : null;
        }

        public void SignOut()
        {
            _localUser.SetSignedIn(false);
            Debug.Log("Play Games: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementID + " progress " + progress);
            Answer(callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games: score " + score + " on " + board);
            Answer(callback);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements UI");
        }

        // A report succeeds only for a signed-in user.
        private void Answer(Action<bool> callback)
        {
            bool ok = _localUser.authenticated;
            if (callback != null) MainThread.Post(() => callback(ok));
        }

        private sealed class PlayGamesLocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform _platform;

            public PlayGamesLocalUser(PlayGamesPlatform platform) { _platform = platform; }

            public bool authenticated { get; private set; }

            public string id { get; private set; } = "";

            public string userName { get; private set; } = "";

            internal void SetSignedIn(bool signedIn)
            {
                authenticated = signedIn;
                id = signedIn ? "test-user" : "";
                userName = signedIn ? "Test User" : "";
            }

            public void Authenticate(Action<bool> callback)
            {
                _platform.Authenticate(SignInInteractivity.CanPromptOnce, status =>
                {
                    if (callback != null) callback(status == SignInStatus.Success);
                });
            }

            public void Authenticate(Action<bool, string> callback)
            {
                _platform.Authenticate(SignInInteractivity.CanPromptOnce, status =>
                {
                    if (callback != null) callback(status == SignInStatus.Success, status == SignInStatus.Success ? null : status.ToString());
                });
            }
        }
    }
}
