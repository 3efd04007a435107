// The windows that the settings, the Facebook log-in, the inbox, the invitation and the main window open,
// reached by clicks on the buttons that their prefabs join: the settings' links, the log-in's reward and
// lost-connection windows (closed, they let the journal open), a roulette spin from the inbox paid through
// the roulette's bubbles, an invite link shared through the Java bridge, a low rating from the rate-us
// popup's stars, and the main window's Play Games button signing in and then opening the achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SettingsAndRewardWindowsTests : GameStartFixture
    {
        private readonly List<string> _log = new List<string>();

        public SettingsAndRewardWindowsTests()
        {
            Application.logMessageReceived += OnLog;
            StartInGarden();
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            if (Social.Active.localUser.authenticated) GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            Social.Active = null;
            Facebook.Unity.FB.LogOut();
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        // The button at the path in the open dialog of that name, else in the window of that name, then a second.
        private static void Click(string name, string path)
        {
            Component root = Dialogs.GetDialogByName<BaseDialog>(name);
            if (root == null) root = UIMainController.Instance.GetWindow(name);
            Button button = root.transform.Find(path).GetComponent<Button>();
            Assert.True(button.gameObject.activeInHierarchy, name + "/" + path + " is not active");
            button.onClick.Invoke();
            EngineHost.RunFor(1f);
        }

        private static bool IsVisible(string window)
        {
            return UIMainController.Instance.GetWindow(window).IsWindowVisible();
        }

        [Fact]
        public void TheSettingsLinksOpenTheirPagesTheMailAndTheirWindows()
        {
            Click("GameUI", "_settingsButton");
            Click("Settings", "TermsButton");
            Click("Settings", "ReportIssueButton");
            Assert.Contains("Application.OpenURL: https://www.studio.example/terms", _log);
            Assert.Contains(_log, x => x.StartsWith("Application.OpenURL: mailto:support@studio.example?subject="));

            Click("Settings", "ChangeNameButton");
            Assert.True(IsVisible("UserInput"));

            Click("Settings", "GetFbIdButton");
            Assert.True(IsVisible("CopyId"));
            EngineHost.RunFor(2f);
            Assert.False(IsVisible("CopyId"));
        }

        // Without Facebook's site the log-in tells of the lost connection; with it, the log-in's reward
        // windows open. Each closes, and the journal opens after them.
        [Fact]
        public void TheLogInsLostConnectionAndRewardWindowsCloseAndLetTheJournalOpen()
        {
            Click("GameUI", "_settingsButton");
            Click("Settings", "_buttonFacebook");
            Click("FacebookSignIn", "LoginButton");
            RunFramesUntil(() => Dialogs.IsDialogueOpened("LostConnectionDialog"));
            Click("LostConnectionDialog", "OkButton");
            Assert.False(Dialogs.HasOpenedDialogs());

            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            Click("Settings", "_buttonFacebook");
            Click("FacebookSignIn", "LoginButton");
            RunFramesUntil(() => Dialogs.IsDialogueOpened("RewardReceivedDialog"));
            Assert.True(IsVisible("RewardReceived"));
            Click("RewardReceived", "ContinueButton");
            Click("RewardReceivedDialog", "ContinueButton");
            Assert.False(IsVisible("RewardReceived"));
            Assert.False(Dialogs.HasOpenedDialogs());

            Click("Settings", "_closeButton");
            Click("GameUI", "journalButton");
            Assert.True(Dialogs.IsDialogueOpened(UIConstants.DIALOG_JOURNAL));
        }

        [Fact]
        public void ASpinInTheInboxIsPaidThroughTheRoulettesBubbles()
        {
            BaseReward.CreateRewardByType(RewardType.RouletteSpin, 1, "r1", null).ReceiveReward();
            int coins = GameController.Instance.GetCoins();
            UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX).OpenWindow();
            EngineHost.RunFor(1f);
            Click(UIConstants.DIALOG_LIVES_INBOX, "InboxContainer/List/RouletteMessage(Clone)/Button");
            RunFramesUntil(() => IsVisible("Roulette"));

            Click("Roulette", "Bubbles/Bubble2");
            EngineHost.RunFor(1f);
            Assert.True(GameController.Instance.GetCoins() > coins);
            Assert.Empty(SimpleMonoSingleton<MessagesManager>.Instance.GetRouletteInbox());
            Click("Roulette", "GetRewardButton");
            Assert.False(IsVisible("Roulette"));
        }

        [Fact]
        public void TheInvitationsShareLinkStartsTheChooserWithTheLink()
        {
            UIMainController.Instance.GetWindow<UIInvitationWindow>("Invitation").OpenWindow();
            Click("Invitation", "shareLinkButton");
            Assert.Contains(_log, x => x.StartsWith("Android: android.content.Intent.putExtra(, https://studio.example/invite?u="));
            Assert.Contains(_log, x => x.StartsWith("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity("));
        }

        [Fact]
        public void ALowStarOfTheRateUsPopupClosesItWithoutTheStore()
        {
            Click("GameUI", "_settingsButton");
            Click("Settings", "_rateUsButton");
            Click("RateUs", "Star2");
            Click("RateUs", "_okButton");
            Assert.False(IsVisible("RateUs"));
            Assert.False(MonoSingleton<StorageController>.Instance.Progress.EverClickRateUs);
        }

        [Fact]
        public void TheMainWindowsPlayGamesButtonSignsInThenOpensTheAchievements()
        {
            Transform button = UIMainController.Instance.MainUIDialog.transform.Find("_googlePlayButton");
            Assert.True(button.Find("_loginIcon").gameObject.activeSelf);
            Assert.False(button.Find("_achievementsIcon").gameObject.activeSelf);

            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            Click("GameUI", "_googlePlayButton");
            Assert.True(Social.Active.localUser.authenticated);
            Assert.False(button.Find("_loginIcon").gameObject.activeSelf);
            Assert.True(button.Find("_achievementsIcon").gameObject.activeSelf);

            Click("GameUI", "_googlePlayButton");
            Assert.Contains("Play Games: achievements UI", _log);
        }
    }
}
