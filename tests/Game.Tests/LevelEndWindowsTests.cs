// The windows and records at a level's end, played from the garden: the try-again window's retry with no
// hearts opens the more-lives dialog, whose close brings the try-again window back; a past level won again
// keeps its coins for the next start; a win that reaches a booster's level shows the booster unlocked before
// the garden; back in the garden after a won level, the level's rating is asked for and its stars go to
// analytics.
using System.Collections.Generic;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class LevelEndWindowsTests : GameStartFixture
    {
        /// <summary>
        /// Every message Unity logs during the test is added here by OnLog, and the rating test
        /// waits on this list for the analytics event's line.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public LevelEndWindowsTests() : base(match3Scene: true)
        {
            // The handler is added in the constructor and removed in Dispose before the base
            // teardown, so one test's list never collects another test's messages.
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            // Only the message text is kept; the stack trace and log type are dropped.
            lock (_log) _log.Add(condition);
        }

        private static void Click(Component window, string path)
        {
            // The button's onClick is invoked directly rather than through input, and the frame
            // that follows lets its handlers take effect; a path that isn't found makes Find
            // return null, and the GetComponent call then throws.
            window.transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static UIBaseWindow Window(string name)
        {
            return UIMainController.Instance.GetWindow(name);
        }

        // The level the player is on, from the garden's play button and the pre-level window's.
        private static void Play()
        {
            Click(Window("GameUI"), "_playButton");
            Click(Window("TasksForLevelAdvanced"), "PlayButton");
            // Waits until a session both exists and is active, then runs one more frame before the
            // test acts on the board.
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
        }

        private static void Win()
        {
            ReachTheGoals();
            // Waits for the session to end and for the LevelComplete window to show, so a caller
            // can click that window's ContinueButton straight away.
            RunFramesUntil(() => !SessionAssistant.Instance.IsActive && Window("LevelComplete").IsWindowVisible());
        }

        private static void BackInTheGarden()
        {
            // Waits on both the scene's name and the main dialog being visible; the Assert checks
            // the scene once the wait is over.
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && UIMainController.Instance.MainUIDialog.IsWindowVisible());
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WithNoHeartsTheRetryOpensTheMoreLivesDialogWhoseCloseBringsTheTryAgainWindowBack()
        {
            StartInGarden();
            // With one heart, running out of moves and closing the out-of-moves window brings
            // hearts to 0, as the assert below checks, so the retry has none to spend.
            StorageController.Instance.Progress.Hearts = 1;
            Play();
            SessionAssistant.Instance.MovesCount = 0;
            RunFramesUntil(() => Window("OutOfMoves").IsWindowVisible());
            Click(Window("OutOfMoves"), "CloseButton");
            RunFramesUntil(() => Window("TryLevelAgain").IsWindowVisible());
            Assert.Equal(0, GameController.Instance.GetHearts());

            Click(Window("TryLevelAgain"), "RetryButton");
            Assert.True(Dialogs.IsDialogueOpened(UIConstants.DIALOG_MORE_LIVES));
            RunFramesUntil(() => !Window("TryLevelAgain").IsWindowVisible());

            Click(Dialogs.GetDialogByName<BaseDialog>(UIConstants.DIALOG_MORE_LIVES), "CloseButton");
            RunFramesUntil(() => Window("TryLevelAgain").IsWindowVisible());
            Assert.True(Window("TryLevelAgain").IsWindowVisible());
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_MORE_LIVES));
        }

        [Fact]
        public void APastLevelWonAgainKeepsItsCoinsForTheNextStart()
        {
            StartInGarden();
            Play();
            Win();
            // Level 1 is loaded again after it was won, so the second win is of a past level:
            // coins go from 10 to 20 while the player's level stays 2.
            LevelLoadController.Instance.LoadLevel(1);
            Win();
            Assert.Equal(20, GameController.Instance.GetCoins());

            // Resetting the host and clearing MainBootstrapper.IsInitialized lets StartInGarden
            // boot again, so the coins and level read afterwards come from what was saved.
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartInGarden();
            Assert.Equal(20, GameController.Instance.GetCoins());
            Assert.Equal(2, GameController.Instance.GetMatch3Level());
        }

        [Fact]
        public void AWinThatReachesABoostersLevelShowsItUnlockedAndItsContinueGoesToTheGarden()
        {
            StartInGarden();
            // Setting the player's level to 2 makes Play start level 2, and its win is the one
            // that reaches the booster's level.
            StorageController.Instance.Progress.Match3Level = 2;
            Play();
            Win();

            Click(Window("LevelComplete"), "ContinueButton");
            UIBaseWindow unlocked = Window("BoosterUnlocked");
            Assert.True(unlocked.IsWindowVisible());
            Assert.Equal("Bomb(Clone)", ((UIBoosterUnlockedWindow)unlocked).BoosterContainer.GetChild(0).name);
            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);

            Click(unlocked, "ContinueButton");
            BackInTheGarden();
        }

        [Fact]
        public void AfterAWonLevelTheGardenAsksForItsRatingOnceADayAndItsStarsGoToAnalytics()
        {
            StartInGarden();
            Play();
            Win();
            Click(Window("LevelComplete"), "ContinueButton");
            BackInTheGarden();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_LEVEL_FEEDBACK));

            Click(Dialogs.GetDialogByName<BaseDialog>(UIConstants.DIALOG_LEVEL_FEEDBACK), "Star4");
            // The event names Level 2, the player's level once level 1 is won, and the 4 stars
            // from the Star4 button.
            RunFramesUntil(() => _log.Contains("DevToDev: event LevelFeedback {Level: 2, Stars: 4}"));
            Assert.Contains("DevToDev: event LevelFeedback {Level: 2, Stars: 4}", _log);
            RunFramesUntil(() => !Dialogs.IsDialogueOpened(UIConstants.DIALOG_LEVEL_FEEDBACK));

            // The next won level, the same day, asks for none.
            Assert.False(GameController.Instance.UserFeedback.TryDisplayLevelFeedbackWindow());
        }
    }
}
