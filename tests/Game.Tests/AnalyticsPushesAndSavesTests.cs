// Analytics, pushes and the saves on the game server as the game joins them: a level given up reaches the level's
// analytics handler, which sends it to DevToDev; a push that brings a reward token (the DevToDev stand-in's
// GAME_PUSH_REWARD) has the game server's reward for it paid once, with its product movement sent; a Facebook
// player's saves go up to the game server at the log-in and are taken on another device when the player chooses
// them there, where a newer progress goes up in turn and comes back to the first device at its next log-in; a
// resolver that may not merge asks the player, whose choice takes the server's saves or pushes the local ones; a
// push over saves that another device changed meanwhile asks again as a mismatch, and the saves taken show their
// coins in the top panel; a device behind the account's saves is asked back on the map after a level and when the
// game server answers again after it was lost; a start without the server has its progress go up at the server's
// first answer; a log-in as the server comes back asks nothing, nor does logging out and in again on the same
// device; on an iPhone (GAME_PLATFORM=ios) the Dorbero ID overlay offers Apple's log-in, whose Apple ID that no
// account holds yet asks for an e-mail to link it to, with its text.
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsPushesAndSavesTests : GameStartFixture
    {
        private readonly List<string> _log = new List<string>();
        private readonly string _otherDevice = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _firstDevice;

        public AnalyticsPushesAndSavesTests() : base(match3Scene: true)
        {
            _firstDevice = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Environment.SetEnvironmentVariable("GAME_PUSH_REWARD", null);
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", null);
            ForgetDorberoId();
            Facebook.Unity.FB.LogOut();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _firstDevice);
            base.Dispose();
            if (Directory.Exists(_otherDevice)) Directory.Delete(_otherDevice, true);
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        // The SDK keeps its service (made for the platform and the server of its start) in statics; a new
        // process has none.
        private static void ForgetDorberoId()
        {
            var any = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            typeof(BackOfficeSDK.DorberoId).GetField("_service", any).SetValue(null, null);
            typeof(BackOfficeSDK.BackOffice).GetProperty("IsInitialized", any).SetValue(null, false);
            typeof(BackOfficeSDK.BackOffice).GetField("_isInitializing", any).SetValue(null, false);
            typeof(BackOfficeSDK.BackOffice).GetField("Initialize", any).SetValue(null, null);
        }

        private static StorageController Storage => MonoSingleton<StorageController>.Instance;

        private static void Click(string window, string path)
        {
            UIMainController.Instance.GetWindow(window).transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        // A start of the game on the device of that data folder, then frames until its saves are settled with
        // the game server, where there is one (a player logged in to Facebook there compares them at the start).
        private static void StartOn(string device)
        {
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            ForgetStore();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", device);
            StartGame();
            RunFramesUntil(() => MainBootstrapper.IsInitialized
                && (GameServer.Instance.Account.SessionId != null || Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null));
        }

        // The player logs in to Facebook; the saves are settled with the account's on the game server (where
        // they differ, through the button chosen in the dialog that asks).
        private static void LogInToFacebook(string choice = null)
        {
            MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking();
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus != ResolveStatus.Resolved);
            if (choice != null) ClickInResolver(choice);
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved);
        }

        // A player logged in to Facebook in the garden, with the game server's stand-in; its URL.
        private string StartAsAFacebookPlayer()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            string url = StartGameServer();
            StartInGarden();
            LogInToFacebook();
            return url;
        }

        private static void ClickInResolver(string button)
        {
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
            Dialogs.GetDialogByName<SavesResolverDialog>(UIConstants.DIALOG_SAVES_RESOLVER).transform.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }

        // Another device of the account pushes saves of that many coins over the server's of version previous;
        // their version.
        private static long PushFromAnotherDevice(int coins, long previous)
        {
            var saves = SavesData.CreateNew();
            saves.Progress.Coins = coins;
            long version = 0;
            GameServer.Instance.UploadSaves(saves, previous, (v, code) => version = v);
            RunFramesUntil(() => version > 0);
            return version;
        }

        // A reconciliation whose behaviour may not merge: the dialog asks, with the behaviour's text, while the
        // status says so; the button settles the saves.
        private static void Choose(string button)
        {
            GameServer.Instance.UpdateAccountData(null, new OnMismatchResolverBehaviour());
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
            var dialog = Dialogs.GetDialogByName<SavesResolverDialog>(UIConstants.DIALOG_SAVES_RESOLVER).transform;
            Assert.Equal(ResolveStatus.ResolvingSavesOnMismatch, GameServer.Instance.conflictResolver.CurrentResolveStatus);
            Assert.Equal(Language.Get("SavesResolver.DescMismatch"), dialog.Find("_descriptionText").GetComponent<TMPro.TMP_Text>().text);
            dialog.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved);
        }

        // The garden's next level played and given up from its settings panel.
        private static void QuitTheFirstLevel()
        {
            Click("GameUI", "_playButton");
            Click("TasksForLevelAdvanced", "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
            Click("Match3Window", "SettingsPanel/QuitButton");
            Click("QuitMatch3Window", "QuitButton");
        }

        [Fact]
        public void ALevelGivenUpIsSentToDevToDevByTheLevelsAnalytics()
        {
            StartInGarden();
            QuitTheFirstLevel();
            Assert.Contains("DevToDev: event level_fail {level_id: 1}", _log);
        }

        [Fact]
        public void APushsRewardTokenIsPaidOnceWithTheRewardThatTheServerListsForIt()
        {
            Environment.SetEnvironmentVariable("GAME_PUSH_REWARD", "welcome-back");
            StartGameServer();
            StartInGarden();
            RunFramesUntil(() => Storage.Progress.Coins > 0);
            EngineHost.RunFor(2f);

            Assert.Equal(50, Storage.Progress.Coins);
            Assert.Empty(Storage.Progress.RewardTokens);
            Assert.Contains("DevToDev: event currency_movement {type: coins, amount: 50, action_id: rewarded, trigger_id: welcome-back, source_id: push, level_id: 1}", _log);
        }

        [Fact]
        public void AFacebookPlayersSavesGoUpAndComeBackOnAnotherDevice_ANewerProgressGoesUpAndComesBack()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            StartGameServer();
            StartOn(_firstDevice);
            GameController.Instance.AddCoins(70);
            LogInToFacebook();
            long pushed = Storage.SavesData.ServerVersion;

            // Another device: a new player there, until the Facebook log-in asks and the player takes the
            // account's saves.
            Facebook.Unity.FB.LogOut();
            StartOn(_otherDevice);
            Assert.Equal(0, Storage.Progress.Coins);
            LogInToFacebook("ServerSavesButton");
            Assert.Equal(70, Storage.Progress.Coins);
            Assert.Equal(pushed, Storage.SavesData.ServerVersion);

            // Its progress is newer than the server's: its next start, logged in, pushes it.
            GameController.Instance.AddCoins(5);
            StartOn(_otherDevice);
            Assert.True(Storage.SavesData.ServerVersion > pushed);

            // The first device's saves are older than the server's now: its log-in asks, and the player takes
            // the server's.
            Facebook.Unity.FB.LogOut();
            StartOn(_firstDevice);
            Assert.Equal(70, Storage.Progress.Coins);
            LogInToFacebook("ServerSavesButton");
            Assert.Equal(75, Storage.Progress.Coins);
        }

        // A logged-in player's start against a game server that holds no saves for the account (a new server,
        // whose load answers an empty state of version 0) asks nothing: the device's saves go up.
        [Fact]
        public void ALoggedInStartAgainstAServerWithNoSavesPushesTheDevicesWithoutAsking()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            StartGameServer();
            StartOn(_firstDevice);
            LogInToFacebook();
            long pushed = Storage.SavesData.ServerVersion;
            StartGameServer();
            StartOn(_firstDevice);
            RunFramesUntil(() => Storage.SavesData.ServerVersion != pushed);
            Assert.NotEqual(pushed, Storage.SavesData.ServerVersion);
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
        }

        [Fact]
        public void WithMergingDisabledThePlayerChoosesTheServersSavesOrPushesTheLocalOnes()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            StartGameServer();
            StartInGarden();
            GameController.Instance.AddCoins(70);
            LogInToFacebook();
            long pushed = Storage.SavesData.ServerVersion;
            GameController.Instance.AddCoins(5);

            // The server's saves chosen: the progress since the log-in goes.
            Choose("ServerSavesButton");
            Assert.Equal(70, Storage.Progress.Coins);
            Assert.Equal(pushed, Storage.SavesData.ServerVersion);

            // The local saves chosen: they go up.
            GameController.Instance.AddCoins(5);
            Choose("LocalSavesButton");
            Assert.Equal(75, Storage.Progress.Coins);
            Assert.True(Storage.SavesData.ServerVersion > pushed);
        }

        [Fact]
        public void APushOverSavesChangedMeanwhileAsksAgainAsAMismatch_TheTakenCoinsShow()
        {
            StartAsAFacebookPlayer();
            long other = PushFromAnotherDevice(40, Storage.SavesData.ServerVersion);

            // The next log-in asks; the other device pushes again before the player keeps this device's saves.
            GameServer.Instance.UpdateAccountData();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
            PushFromAnotherDevice(60, other);
            ClickInResolver("LocalSavesButton");
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.ResolvingSavesOnMismatch);
            ClickInResolver("ServerSavesButton");
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved);

            Assert.Equal(60, Storage.Progress.Coins);
            Assert.Equal("60", UIMainController.Instance.GetWindow("GameUI").transform.Find("_coinsCountText").GetComponent<TMPro.TMP_Text>().text);
        }

        // A logged-in device behind the account's saves is asked back on the map after a level, and again once
        // the game server answers after it was lost.
        [Fact]
        public void ADeviceBehindTheAccountIsAskedBackOnTheMapAndWhenTheServerIsBack()
        {
            string url = StartAsAFacebookPlayer();
            long other = PushFromAnotherDevice(40, Storage.SavesData.ServerVersion);
            QuitTheFirstLevel();
            RunFramesUntil(() => UIMainController.Instance.GetWindow("TryLevelAgain").IsWindowVisible());
            Click("TryLevelAgain", "CloseButton");
            ClickInResolver("ServerSavesButton");
            RunFramesUntil(() => Storage.Progress.Coins == 40);

            PushFromAnotherDevice(60, other);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            RunFramesUntil(() => !GameServer.Instance.IsOnline());
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
            Assert.Equal(ResolveStatus.ResolvingSavesOnInternetBecameAvailable, GameServer.Instance.conflictResolver.CurrentResolveStatus);
        }

        // A start that couldn't reach the game server counts as a loss: its first answer reconciles.
        [Fact]
        public void AStartWithoutTheServerIsReconciledWhenTheServerFirstAnswers()
        {
            string url = StartAsAFacebookPlayer();
            long pushed = Storage.SavesData.ServerVersion;
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            StartOn(_firstDevice);
            GameController.Instance.AddCoins(5);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            RunFramesUntil(() => Storage.SavesData.ServerVersion != pushed);
            Assert.NotEqual(pushed, Storage.SavesData.ServerVersion);
        }

        // The server lost, a log-out's push fails; a log-in as the server is back reconciles once and asks nothing.
        [Fact]
        public void ALogInThatIsAlsoTheServersReturnAsksNothing()
        {
            string url = StartAsAFacebookPlayer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            RunFramesUntil(() => !GameServer.Instance.IsOnline());
            MonoSingleton<SocialController>.Instance.FriendsPlatform.FacebookLogout();
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            LogInToFacebook();
            EngineHost.RunFor(1f);
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
        }

        // A log-out pushes the device's saves to its own account; logging in again on the same device asks nothing.
        [Fact]
        public void LoggingOutAndInAgainOnTheSameDeviceAsksNothing()
        {
            StartAsAFacebookPlayer();
            MonoSingleton<SocialController>.Instance.FriendsPlatform.FacebookLogout();
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus != ResolveStatus.Resolved);
            RunFramesUntil(() => GameServer.Instance.conflictResolver.CurrentResolveStatus == ResolveStatus.Resolved);
            LogInToFacebook();
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_SAVES_RESOLVER));
        }

        [Fact]
        public void OnAnIPhoneAppleLogInOffersToLinkItsAppleIdToAnEmail()
        {
            var backOffice = new BackOfficeServerStandIn.BackOfficeServer();
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", backOffice.Start());
            Environment.SetEnvironmentVariable("GAME_PLATFORM", "ios");
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            ForgetDorberoId();
            try
            {
                StartInGarden();
                RunFramesUntil(() => BackOfficeSDK.DorberoId.IsInitialized);
                new DorberoIdOverlayManager().ShowOverlay();
                RunFramesUntil(() => GameObject.Find("appleid") != null);
                GameObject.Find("appleid").transform.Find("_button").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                RunFramesUntil(() => GameObject.Find("_linkTokenErrorTextElement") != null);
                Assert.Equal("Enter an e-mail to link your Apple ID account to", GameObject.Find("_linkTokenErrorTextElement").GetComponent<UnityEngine.UI.Text>().text);
            }
            finally
            {
                backOffice.Stop();
            }
        }
    }
}
