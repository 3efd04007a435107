// Achievements, analytics and the cheats as the start joins them: a player signed in to Play Games before
// (GAME_SIGNIN=ok) who wins a level has the achievement of the level reached reported to Play Games; in debug
// mode (the general settings' DebugMode) the battle pass's dialog shows its cheats' button, whose panel sets
// the event's points and resets its rewards; friends newly invited go to the marketing trackers
// (GameServerTracker: Adjust, Facebook's app events, AppsFlyer) as their settings name them.
using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from GameStartFixture with the match-3 scene and collects every engine log
    /// message in _log. The assertions then look in it for the exact lines that the Play Games,
    /// Adjust, Facebook and AppsFlyer calls write.
    /// </summary>
    public class AnalyticsTests : GameStartFixture
    {
        /// <summary>
        /// Holds only the condition text of each message, in arrival order, so a message logged
        /// twice appears twice.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        /// <summary>
        /// The handler is added after the base constructor has run, so messages logged during the
        /// fixture's own setup are not collected.
        /// </summary>
        public AnalyticsTests() : base(match3Scene: true)
        {
            Application.logMessageReceived += OnLog;
        }

        /// <summary>
        /// Puts back the shared static state that the tests change (the log handler, a Play Games
        /// session, the active social platform, the sign-in variable and the debug flag) before the
        /// fixture's own cleanup. Without this, the next test, run one at a time after this one,
        /// would start signed in or in debug mode.
        /// </summary>
        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            // Signs out through the Play Games instance first, and only when a user is
            // authenticated; then the active platform is cleared.
            if (Social.Active.localUser.authenticated) GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            Social.Active = null;
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            ResourceManager.GetGeneralSettings().DebugMode = false;
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        /// <summary>
        /// Finds the button by its child path under the named window and invokes its onClick
        /// directly, then runs one frame so that what the click starts happens before the next
        /// step. A wrong path makes Find return null and the call throw.
        /// </summary>
        private static void Click(string window, string path)
        {
            UIMainController.Instance.GetWindow(window).transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        [Fact]
        public void ALevelWonBySignedInPlayerReportsTheAchievementOfTheLevelReached()
        {
            // Together with the stored IsConnectedToGp flag, this makes the start sign in as a
            // player who was connected to Play Games before.
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            PlayerPrefs.SetString("IsConnectedToGp", "true");
            StartInGarden();
            RunFramesUntil(() => Social.Active.localUser.authenticated);
            Assert.True(Social.Active.localUser.authenticated);
            // Checked before the level is played, so the later report can only come from the win
            // and not from the sign-in.
            Assert.DoesNotContain("Play Games: achievement achievement_level_2 progress 100", _log);

            Click("GameUI", "_playButton");
            Click("TasksForLevelAdvanced", "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            // One extra frame after the session turns active, before the goals are reached.
            EngineHost.Frame();
            ReachTheGoals();
            RunFramesUntil(() => _log.Contains("Play Games: achievement achievement_level_2 progress 100"));
            Assert.Contains("Play Games: achievement achievement_level_2 progress 100", _log);
            // The leaderboard gets the same level number, 2, that the achievement name carries.
            Assert.Contains("Play Games: score 2 on leaderboard_level", _log);
        }

        [Fact]
        public void InDebugModeTheBattlePassCheatsOpenFromItsDialogAndSetItsPointsAndResetItsRewards()
        {
            // Set before the start, because the dialog's cheats button is checked only after the
            // dialog opens.
            ResourceManager.GetGeneralSettings().DebugMode = true;
            StartGameServer();
            StartGame();
            var dialogs = ManagerLocator.Get<IDialogManager>();
            RunFramesUntil(() => dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            // The daily bonus dialog is awaited and closed first; only then is the battle-pass
            // icon looked for.
            dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            RunFramesUntil(() => GameObject.Find("BattlePassIcon(Clone)") != null);
            GameObject.Find("BattlePassIcon(Clone)").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            RunFramesUntil(() => dialogs.IsDialogueOpened("BattlePassMainDialog"));
            Transform dialog = dialogs.GetDialogByName<SpecialEvents.BattlePass.BattlePassMainDialog>("BattlePassMainDialog").transform;
            var battlePass = (SpecialEvents.BattlePass.BattlePassEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("battle_pass");
            // Marks the first reward received so that the reset button has a value to clear, which
            // the last assertion checks.
            battlePass.GetPart<RewardProductPart>().rewards[0].Received = true;

            Assert.True(dialog.Find("_cheatsButton").gameObject.activeSelf);
            Transform cheats = dialog.Find("_cheats");
            Assert.False(cheats.gameObject.activeSelf);
            dialog.Find("_cheatsButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(cheats.gameObject.activeSelf);
            // The score is typed as the text "40"; after the set button, Score is expected to
            // equal 40.
            cheats.Find("_scoreInputField").GetComponent<TMPro.TMP_InputField>().text = "40";
            cheats.Find("SetScoreButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            cheats.Find("ResetRewardsButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

            Assert.Equal(40, battlePass.Score);
            Assert.False(battlePass.GetPart<RewardProductPart>().rewards[0].Received);
        }

        [Fact]
        public void AFriendNewlyInvitedIsTrackedWithAdjustFacebookAndAppsFlyer()
        {
            StartInGarden();
            // No frames run between this call and the assertions, so all three tracker events have
            // to be logged within the call itself.
            Assets.Scripts.Core.StorageController.Instance.InvitationHistory.AddInviteFriends(1);

            Assert.Contains("Adjust: event invited_1_friend", _log);
            // Only the prefix is matched for Facebook, since the rest of that line is not fixed by
            // this test.
            Assert.Contains(_log, x => x.StartsWith("FB.LogAppEvent invited_1_friend"));
            Assert.Contains("AppsFlyer: event invited_1_friend {value: 1}", _log);
        }
    }
}
