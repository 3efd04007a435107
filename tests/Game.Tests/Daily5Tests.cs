// The daily tasks (a special event of the game server's stand-in, from level 2), as the player's start joins
// them: the event's dialog shows the task, the task's level is played from the pre-level window's daily-task
// dialog, and a task done gives its reward once (the first task's 100 coins, the second's 3 keys).
using System.Linq;
using Assets.Scripts.Core;
using DailyTasks;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Daily5Tests : GameStartFixture
    {
        public Daily5Tests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        private static DailyTasksEventItem Tasks =>
            (DailyTasksEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("daily_tasks");

        private static string Texts(Component root) =>
            string.Join("|", root.GetComponentsInChildren<TMPro.TMP_Text>().Select(x => x.text));

        // The event's dialog by its icon; it gives the first reward waiting, accepted in the rewards' dialog.
        private static void TakeAReward()
        {
            GameObject.Find("DailyTasksIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            Dialogs.GetDialogByName<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog").OnAcceptButtonClick();
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            Dialogs.GetDialogByName<BaseDialog>("DailyTaskDialogWithReward").OnDeclineButtonClick();
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("DailyTaskDialogWithReward"));
        }

        [Fact]
        public void TheDailyTasks_ShowTheTask_ItsLevelIsPlayedFromThePrelevelDialog_ADoneTaskGivesItsRewardOnce()
        {
            StartGame();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            RunFramesUntil(() => Tasks.Started || GameObject.Find("DorberoIdIcon(Clone)") != null);
            Assert.False(Tasks.Started);

            // A player on level 2: the event starts and its dialog opens once, with the first task.
            StorageController.Instance.Progress.Match3Level = 2;
            GameController.Instance.SpecialEvents.UpdateEvents();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("DailyTaskDialogWithReward"));
            var dialog = Dialogs.GetDialogByName<BaseDialog>("DailyTaskDialogWithReward");
            Assert.Contains("0/5", Texts(dialog));
            Assert.Contains("moves to spare", Texts(dialog));
            dialog.OnDeclineButtonClick();
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("DailyTaskDialogWithReward"));
            // Patrick's event, from level 2 too, shows its start dialog next in the queue.
            RunFramesUntil(() => Dialogs.IsDialogueOpened("PatrickStartDialog"));
            Dialogs.GetDialogByName<BaseDialog>("PatrickStartDialog").OnDeclineButtonClick();
            // And the last chance offer, from level 2 too.
            RunFramesUntil(() => Dialogs.IsDialogueOpened("LastChanceOfferDialog"));
            Dialogs.GetDialogByName<BaseDialog>("LastChanceOfferDialog").Close();

            // The garden's play button: the pre-level window with the daily task's dialog over it, whose click
            // shows the task and then plays the level.
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OnStartMatch3ButtonClick();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("DailyTaskPrelevelDialog"));
            var prelevel = Dialogs.GetDialogByName<DailyTaskPrelevelDialog>("DailyTaskPrelevelDialog");
            Assert.Contains("0/5", Texts(prelevel));
            prelevel.OnClick();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("DailyTaskDialogWithReward") && !Dialogs.IsDialogueOpened("DailyTaskPrelevelDialog"));
            Dialogs.GetDialogByName<BaseDialog>("DailyTaskDialogWithReward").OnAcceptButtonClick();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            Assert.Equal(2, LevelLoadController.CurrentLevel);

            // Won with all its moves left: the moves count for the tasks.
            int moves = SessionAssistant.logic.MovesCount;
            ReachTheGoals();
            RunFramesUntil(() => !SessionAssistant.Instance.IsActive);
            Assert.Equal(moves, Tasks.EventPart.Progress);
            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && GameObject.Find("DailyTasksIcon(Clone)") != null);

            // Each task's reward once: 100 coins, then 3 keys; then the event is over.
            int coins = GameController.Instance.GetCoins();
            int stars = GameController.Instance.GetStars();
            TakeAReward();
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());
            Assert.Equal(stars, GameController.Instance.GetStars());
            TakeAReward();
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());
            Assert.Equal(stars + 3, GameController.Instance.GetStars());
            Assert.True(Tasks.EventPart.LastRewardReceived);
            Assert.False(Tasks.IsAvailable());
        }
    }
}
