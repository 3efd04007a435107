// Achievements, analytics and the cheats as the start joins them: a player signed in to Play Games before
// (GAME_SIGNIN=ok) who wins a level has the achievement of the level reached reported to Play Games.
using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Analytics4Tests : GameStartFixture
    {
        private readonly List<string> _log = new List<string>();

        public Analytics4Tests() : base(match3Scene: true)
        {
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            if (Social.Active.localUser.authenticated) GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            Social.Active = null;
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        private static void Click(string window, string path)
        {
            UIMainController.Instance.GetWindow(window).transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        [Fact]
        public void ALevelWonBySignedInPlayerReportsTheAchievementOfTheLevelReached()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            PlayerPrefs.SetString("IsConnectedToGp", "true");
            StartInGarden();
            RunFramesUntil(() => Social.Active.localUser.authenticated);
            Assert.True(Social.Active.localUser.authenticated);
            Assert.DoesNotContain("Play Games: achievement achievement_level_2 progress 100", _log);

            Click("GameUI", "_playButton");
            Click("TasksForLevelAdvanced", "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
            foreach (CollectLevelLogic.CollectingProgressData goal in SessionAssistant.logic.Progress)
            {
                while (!goal.IsReached) SessionAssistant.logic.Collect(new CollectItemData { id = goal.id });
            }
            RunFramesUntil(() => _log.Contains("Play Games: achievement achievement_level_2 progress 100"));
            Assert.Contains("Play Games: achievement achievement_level_2 progress 100", _log);
            Assert.Contains("Play Games: score 2 on leaderboard_level", _log);
        }
    }
}
