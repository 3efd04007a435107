// The daily tasks' state and reward kept across a restart, the events' calendar asked once the session is
// there, the reminders' follow-us popup after a won level, and the tournament's rating window and result kept
// by the game server's stand-in across a restart, as the player's start joins them.
using System;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.UI.Popups.FollowUsPopUp;
using DailyTasks;
using M3Tournaments;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DailyTasksAndTournamentTests : GameStartFixture
    {
        public DailyTasksAndTournamentTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        /// <summary>
        /// Looked up by id on each use, so after a Restart it reads the item of the new
        /// GameController and not one from before.
        /// </summary>
        private static DailyTasksEventItem Tasks =>
            (DailyTasksEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("daily_tasks");

        /// <summary>
        /// Joins the active TMP texts under root with "|", so an empty text leaves an empty field:
        /// the own row's "2||70" is three texts, "2", an empty one and "70".
        /// </summary>
        private static string Texts(Component root) =>
            string.Join("|", root.GetComponentsInChildren<TMPro.TMP_Text>().Select(x => x.text));

        // A start again on the same data folder, as after quitting: the engine's objects and the events' hub go.
        private static void Restart(string icon)
        {
            EngineHost.Reset();
            // The static field is cleared through reflection, by its name "instance"; if that name
            // changes, GetField returns null and SetValue throws.
            typeof(EventManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // Cleared so the next start bootstraps again instead of seeing the flag set by the run
            // before.
            MainBootstrapper.IsInitialized = false;
            StartWithEvents(icon);
        }

        // The player's level played from the garden and won, then back in the garden.
        private static void WinALevel(string icon)
        {
            SceneLoader.Instance.TryStartMatch3();
            // ReachTheGoals needs the session to exist and be active, so the loop waits for both.
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            ReachTheGoals();
            // Waits for the session to end, so the result of the won level is in before the garden
            // loads.
            RunFramesUntil(() => !SessionAssistant.Instance.IsActive);
            SceneManager.LoadScene("GardenScene");
            // Waits for the icon as well as the scene, because the callers click that icon next.
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && GameObject.Find(icon) != null);
        }

        [Fact]
        public void TheDailyTasksProgressAndTheRewardTaken_AreKeptAcrossARestart()
        {
            StartWithEvents("DorberoIdIcon(Clone)");
            StorageController.Instance.Progress.Match3Level = 2;
            LevelLoadController.CurrentLevel = 2;
            // With the level set to 2, the events are updated so the daily tasks event, which
            // starts from level 2, begins before the level is played.
            GameController.Instance.SpecialEvents.UpdateEvents();
            WinALevel("DailyTasksIcon(Clone)");
            int progress = Tasks.EventPart.Progress;
            // The first task needs 5 ("0/5"), and a won level's moves left count towards it.
            Assert.True(progress >= 5);

            Restart("DailyTasksIcon(Clone)");
            Assert.Equal(progress, Tasks.EventPart.Progress);

            // The reward's dialog shows the reward's text, and the reward taken stays taken.
            int coins = GameController.Instance.GetCoins();
            GameObject.Find("DailyTasksIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            var reward = Dialogs.GetDialogByName<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog");
            Assert.Contains("100", Texts(reward));
            // The dialog shows the reward's value, not the raw text key.
            Assert.DoesNotContain("coins_100", Texts(reward));
            reward.OnAcceptButtonClick();
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());

            Restart("DailyTasksIcon(Clone)");
            // Read from the data saved before the restart, so the reward taken stays marked as
            // received.
            Assert.True(Tasks.RewardPart.rewards[0].Received);
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());
        }

        [Fact]
        public void TheCalendarAsksTheServerOnceTheSessionIsThere_AndKeepsTheMonthsDays()
        {
            StartWithEvents("DorberoIdIcon(Clone)");
            RunFramesUntil(() => GameController.Instance.Calendar.DaysData.Count > 0);
            // The month comes from the server's time, not the machine's: a February of a non-leap
            // year gives 28 days.
            DateTime now = DateTimeUtils.UnixTimeToDateTime(GameServer.Instance.GetServerTime().value);
            Assert.Equal(DateTime.DaysInMonth(now.Year, now.Month), GameController.Instance.Calendar.DaysData.Count);
        }

        [Fact]
        public void AWonLevel_LetsTheRemindersIconOpenTheFollowUsPopup_WhichPaysItsCoins()
        {
            StartWithEvents("RemindersIcon(Clone)");
            WinALevel("RemindersIcon(Clone)");
            GameObject.Find("RemindersIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            var followUs = UIMainController.Instance.GetWindow<UIFollowUsPopUp>("FollowUs");
            Assert.True(followUs.IsWindowVisible());
            int coins = GameController.Instance.GetCoins();
            followUs.ActionButtonOkClick();
            // A positive reward makes the equality below prove that coins were paid.
            Assert.True(ResourceManager.GetGameSettings().follow_us_reward_value > 0);
            Assert.Equal(coins + ResourceManager.GetGameSettings().follow_us_reward_value, GameController.Instance.GetCoins());
        }

        [Fact]
        public void TheRatingWindowShowsThePlayersOwnRow_AndTheTournamentsEndComesInALaterRun()
        {
            StartWithEvents("M3TournamentIcon(Clone)");
            bool posted = false;
            GameController.Instance.M3Tournaments.PostScore(70, () => posted = true);
            RunFramesUntil(() => posted);
            var rating = UIMainController.Instance.GetWindow<UITournamentRatingWindow>("TournamentRating");
            rating.OpenWindow();
            // The list is filled asynchronously, and the test waits until it holds its 3 elements.
            RunFramesUntil(() => rating.transform.Find("elements/List").GetComponentsInChildren<UITournamentElement>().Length == 3);
            Assert.Equal("2||70", Texts(rating.transform.Find("elements/MyRow")));
            // The player's own score shows in MyRow and not in the list.
            Assert.DoesNotContain("70", Texts(rating.transform.Find("elements/List")));
            rating.CloseWindow();

            // A day later, in a new run with a new server on the same data folder: the result gives the second place's 200 coins.
            var server = new GameServerStandIn.StandInGameServer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
            // The new server's clock runs a day ahead, so the tournament has ended at this start.
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", "1");
            try
            {
                Restart("M3TournamentIcon(Clone)");
                var popup = UIMainController.Instance.GetWindow<UITournamentResultPopup>("TournamentResult");
                RunFramesUntil(() => popup.IsWindowVisible());
                Assert.Contains("70", Texts(popup));
                int coins = GameController.Instance.GetCoins();
                popup.transform.Find("GetRewardButton").GetComponent<Button>().onClick.Invoke();
                // The reward is paid asynchronously, so the test waits until the coins change
                // before checking the amount.
                RunFramesUntil(() => GameController.Instance.GetCoins() != coins);
                Assert.Equal(coins + 200, GameController.Instance.GetCoins());
            }
            finally
            {
                // Stopped even when an assert fails, so the next test doesn't find this server
                // still running.
                server.Stop();
            }
        }
    }
}
