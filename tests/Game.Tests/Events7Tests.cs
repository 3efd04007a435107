// The Labor Day event of issue 15 as the player's start joins them: its icon opens its main dialog, a goal's
// reward is taken once, and the dialog's play button starts a level whose Labor Day berries count as points.
using System.Linq;
using LaborDay;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Events7Tests : GameStartFixture
    {
        public Events7Tests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        // The event's level part listens on the static EventManager while its event runs; each test is a new
        // start of the game, where it has not started.
        public override void Dispose()
        {
            if (GameController.Instance != null) EventManager.Instance.RemoveHandler(LaborDay.GetPart<LaborDayMatch3TaskLogic>());
            base.Dispose();
        }

        private static LaborDayEventItem LaborDay =>
            (LaborDayEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("labor_day");

        [Fact]
        public void LaborDay_ItsIconOpensItsDialog_AGoalsRewardIsTakenOnce_ALevelCountsItsBerries()
        {
            StartGame();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            RunFramesUntil(() => GameObject.Find("LaborDayIcon(Clone)") != null);
            GameObject.Find("LaborDayIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("LaborDayMainDialog"));
            var dialog = Dialogs.GetDialogByName<LaborDayMainDialog>("LaborDayMainDialog");

            // The first goal reached: its free reward is taken once.
            LaborDay.AddScore(10);
            dialog.InitRewards();
            EngineHost.Frame();
            Button take = dialog.freeGrid.GetComponentsInChildren<UIBattlePassRewardElement>().First().button;
            int coins = GameController.Instance.GetCoins();
            take.onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            Dialogs.GetDialogByName<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog").OnAcceptButtonClick();
            take.onClick.Invoke();
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.False(take.interactable);

            // The play button starts a level with three Labor Day berries; two crushed, the level won: two points.
            dialog.transform.Find("PlayButton").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive && Object.FindObjectsOfType<BerryReskin>().Count(x => x.ContainsTag("labor_day")) == 3);
            foreach (BerryReskin berry in Object.FindObjectsOfType<BerryReskin>().Where(x => x.ContainsTag("labor_day")).Take(2)) berry.OnMatch();
            ReachTheGoals();
            RunFramesUntil(() => LaborDay.Score == 12);
            Assert.Equal(12, LaborDay.Score);
        }
    }
}
