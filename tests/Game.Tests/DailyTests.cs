// The daily bonus, challenges and tasks and the PvP battle, as the player's start joins them: the day's first
// start opens the daily bonus, whose reward is taken once, and its rule of a day in a row and a missed day;
// the day's challenge shows with its time left, a level won moves it on and its last level gives its reward
// once; the daily tasks (a special event of the game server's stand-in, from level 2): the event's dialog
// shows the task, the task's level is played from the pre-level window's daily-task dialog, and a task done
// gives its reward once (the first task's 100 coins, the second's 3 keys); two players of the battle server's
// stand-in asking for a battle are connected and their moves go both ways.
using System;
using System.IO;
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
    public class DailyTests : GameStartFixture
    {
        public DailyTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        private static bool BonusOpen => Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS);

        // The day card whose button waits to be clicked (the day's reward not taken yet).
        private static Button TakeButton()
        {
            var dialog = Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS);
            return dialog.container.GetAllItems().Values.Select(x => x.button).Single(x => x.gameObject.activeSelf);
        }

        // The server's clock moved on by some days, and a check that brings it to the game.
        private static void ServerDay(int days)
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", days.ToString());
            GameServer.Instance.CheckServerForce();
        }

        [Fact]
        public void TheFirstStartOfADayOpensTheDailyBonus_AndItsRewardIsTakenOnce()
        {
            StartGame();
            RunFramesUntil(() => BonusOpen);
            Assert.True(BonusOpen);
            int coins = GameController.Instance.GetCoins();

            Button take = TakeButton();
            take.onClick.Invoke();
            take.onClick.Invoke();

            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.Equal(1, GameController.Instance.DailyBonus.LastRewardDay);
        }

        [Fact]
        public void DailyBonus_ADayInARowGivesTheNextDay_AMissedDayStartsAgain()
        {
            StartGame();
            RunFramesUntil(() => BonusOpen);
            TakeButton().onClick.Invoke();
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            DailyBonusController bonus = GameController.Instance.DailyBonus;
            RunFramesUntil(() => !BonusOpen);

            ServerDay(1);
            RunFramesUntil(() => BonusOpen);
            Assert.Equal(2, bonus.CurrentDay);
            int coins = GameController.Instance.GetCoins();
            TakeButton().onClick.Invoke();
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            RunFramesUntil(() => !BonusOpen);

            ServerDay(3);
            RunFramesUntil(() => BonusOpen);
            Assert.Equal(1, bonus.CurrentDay);
            Assert.Equal(0, bonus.LastRewardDay);
        }
    
        // The start with the day's bonus taken out of the way (closed), and the day's challenges come.
        private static DailyChallenge StartWithChallenge()
        {
            StartGame();
            RunFramesUntil(() => BonusOpen);
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            // The server's special offer opens its popup in the garden's queue once the store has started.
            RunFramesUntil(() => UnityEngine.Object.FindObjectsOfType<UIBaseSpecialOfferPopup>().Any(x => x.IsWindowVisible()));
            foreach (var offer in UnityEngine.Object.FindObjectsOfType<UIBaseSpecialOfferPopup>().Where(x => x.IsWindowVisible())) offer.CloseWindow();
            RunFramesUntil(() => GameController.Instance.DailyChallenges.GetCurrentPlayingChallenge() != null);
            return GameController.Instance.DailyChallenges.GetCurrentPlayingChallenge();
        }

        // The challenge's next level from its popup's play button, won.
        private static void WinChallengeLevel()
        {
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").notificationsPanel.challengeNotificationElement.OnButtonClick();
            var popup = UIMainController.Instance.GetWindow<UIChallengesProgressPopup>("ChallengeProgressPopup");
            popup.playButton.GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            ReachTheGoals();
            EngineHost.Frame();
            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && UIMainController.Instance.HasWindow("GameUI"));
            EngineHost.RunFor(0.5f);
        }

        [Fact]
        public void TheDaysChallengeShowsWithItsTimeLeft_AndALevelWonMovesItOn()
        {
            DailyChallenge challenge = StartWithChallenge();
            var icon = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").notificationsPanel.challengeNotificationElement;
            Assert.True(icon.gameObject.activeSelf);
            // The time left to the day's end, in its two largest units (minutes and seconds in its last hour).
            Assert.Matches(@"^(\d+h \d+m|\d+m \d+s|\d+s)$", icon.timerText.text);

            WinChallengeLevel();

            Assert.Equal(1, challenge.GetCurrentMatch3UnlockCount());
            Assert.True(UIMainController.Instance.GetWindow<UIChallengesProgressPopup>("ChallengeProgressPopup").IsWindowVisible());
            EngineHost.Reset();
            Assert.Equal(1, MonoSingleton<StorageController>.Instance.DCHistory.GetItemById("dc_garden").M3Index);
        }
    
        [Fact]
        public void AChallenge_ItsLastLevelWonGivesItsRewardOnce()
        {
            DailyChallenge challenge = StartWithChallenge();
            WinChallengeLevel();
            int levelCoins = GameController.Instance.GetCoins();
            WinChallengeLevel();
            int coins = GameController.Instance.GetCoins();
            levelCoins = coins - levelCoins;
            Assert.False(UIMainController.Instance.HasWindow("ChallengeRewardPopup"));

            WinChallengeLevel();

            Assert.Equal(3, challenge.GetCurrentMatch3UnlockCount());
            coins += levelCoins;
            Assert.Equal(coins + 200, GameController.Instance.GetCoins());
            Assert.True(UIMainController.Instance.GetWindow<UIChallengeRewardPopUp>("ChallengeRewardPopup").IsWindowVisible());
            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => UIMainController.Instance.HasWindow("GameUI"));
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 200, GameController.Instance.GetCoins());
        }

        // A last level's reward with a cutscene to play after it (its questToPlay, on a copy of the challenge's
        // settings) is given once too: the next load of the garden doesn't pay it again.
        [Fact]
        public void AChallenge_ARewardWithACutsceneIsGivenOnceToo()
        {
            string settings = Path.Combine(OwnResources(), "settings", "dc_garden.json");
            string json = File.ReadAllText(settings).Replace("\"chanceToWin\": 100", "\"chanceToWin\": 100, \"questToPlay\": \"Quest1Finish\"");
            File.Delete(settings);
            File.WriteAllText(settings, json);
            StartWithChallenge();
            WinChallengeLevel();
            WinChallengeLevel();
            WinChallengeLevel();
            Assert.True(UIMainController.Instance.GetWindow<UIChallengeRewardPopUp>("ChallengeRewardPopup").IsWindowVisible());
            int coins = GameController.Instance.GetCoins();

            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => UIMainController.Instance.HasWindow("GameUI"));
            EngineHost.RunFor(0.5f);

            Assert.Equal(coins, GameController.Instance.GetCoins());
        }
    
        // Two players of the battle server's stand-in: each WServer connects (as WSocket.Example does) and
        // asks for a battle; both hear that it is made, and a move of one reaches the other, both ways; then the PvP
        // states' extra-move timers run on the first's battle.
        [Fact]
        public void TwoPlayersAskingForABattleAreConnected_AndTheirMovesGoBothWays()
        {
            var battleServer = new BattleServerStandIn.StandInBattleServer();
            Environment.SetEnvironmentVariable("BATTLE_SERVER_URL", battleServer.Start());
            try
            {
                StartGame();
                var first = new WSocket.WServer("10");
                var second = new WSocket.WServer("20");
                WSocket.ConnectedToBattle firstBattle = null, secondBattle = null;
                WSocket.GameStep toFirst = null, toSecond = null;
                first.Subscribe(new WSocket.Listener<WSocket.ConnectedToBattle>(WSocket.EventConstants.CONNECTED_TO_BATTLE, (l, dto) => firstBattle = dto));
                second.Subscribe(new WSocket.Listener<WSocket.ConnectedToBattle>(WSocket.EventConstants.CONNECTED_TO_BATTLE, (l, dto) => secondBattle = dto));
                first.Subscribe(new WSocket.Listener<WSocket.GameStep>(WSocket.EventConstants.GAME_STEP, (l, dto) => toFirst = dto));
                second.Subscribe(new WSocket.Listener<WSocket.GameStep>(WSocket.EventConstants.GAME_STEP, (l, dto) => toSecond = dto));
                first.Connect();
                second.Connect();
                RunFramesUntil(() => first.IsOpen() && second.IsOpen());

                first.SendMessage(new WSocket.ConnectToBattle(300));
                System.Threading.Thread.Sleep(100);
                second.SendMessage(new WSocket.ConnectToBattle(250));
                RunFramesUntil(() => firstBattle != null && secondBattle != null);
                Assert.True(firstBattle.isMyTurn);
                Assert.False(secondBattle.isMyTurn);
                Assert.Equal("20", firstBattle.opponent.id);
                Assert.Equal(300, secondBattle.opponent.score);

                first.SendMessage(new WSocket.GameStep(new[] { new WSocket.GameInputEvent("S", 2, 3) { side = 1 } }));
                RunFramesUntil(() => toSecond != null);
                second.SendMessage(new WSocket.GameStep(new[] { new WSocket.GameInputEvent("N", 0, 0) }));
                RunFramesUntil(() => toFirst != null);
                Assert.Equal("S", toSecond.ie[0].iid);
                Assert.Equal(3, toSecond.ie[0].y);
                Assert.Equal("N", toFirst.ie[0].iid);

                // The PvP states' timers, on the first player's battle: his extra move runs out (input locked at
                // 10 s, the "N" step sent at 11 s) and the turn goes to the opponent, whose extra move waits 20 s.
                var hud = new GameObject("HUDPvP").AddComponent<PvPSystem.HUDPvPController>();
                var machine = new GameObject("PvP").AddComponent<PvPSystem.PvPStateMachine>();
                machine.tournamentPvP = new PvPSystem.TournamentPvP(first);
                toSecond = null;
                machine.SetState(machine.playerExtraMoveState);
                Assert.True(hud.playerTurnMark.activeSelf);
                EngineHost.RunFor(10.2f);
                Assert.True(Match3Engine.ControlAssistant.Instance.IsInputLocked());
                Assert.Null(toSecond);
                RunFramesUntil(() => toSecond != null);
                Assert.Equal("N", toSecond.ie[0].iid);
                Assert.Same(machine.opponentExtraMoveState, machine.CurrentState);
                Assert.Equal(1, machine.PlayerExtraMovesCount);
                EngineHost.RunFor(5f);
                Assert.InRange(hud.turnTimeBar.fillAmount, 0.2f, 0.5f);
                EngineHost.RunFor(15f);
                Assert.Null(machine.CurrentState);
                Assert.Equal(1, machine.OpponentExtraMovesCount);
                Assert.Equal(0f, hud.turnTimeBar.fillAmount);
                Match3Engine.ControlAssistant.Instance.UnlockInput();
                UnityEngine.Object.Destroy(hud.gameObject);
                UnityEngine.Object.Destroy(machine.gameObject);
                first.Close();
                second.Close();
            }
            finally
            {
                battleServer.Stop();
                Environment.SetEnvironmentVariable("BATTLE_SERVER_URL", null);
            }
        }

        // With no battle server named, WServer connects to the settings' address, which this machine can't reach:
        // the error is heard as without network, and a request sent after it throws nothing.
        [Fact]
        public void WithNoBattleServerNamed_TheSettingsAddressFailsAsWithoutNetwork()
        {
            StartGame();
            var server = new WSocket.WServer("10");
            string error = null;
            server.OnErrorEvent += (s, message) => error = message;
            server.Connect();
            RunFramesUntil(() => error != null);
            Assert.False(server.IsOpen());
            server.SendMessage(new WSocket.ConnectToBattle(300));
            server.Close();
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
