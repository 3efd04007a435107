// The match-3 tournament, as the player's start joins it (the game server's stand-in runs a day's tournament
// with three other players: Anna 120 points, Ben 60, Carl 20): the tournament from its icon, then the rules
// it rests on (a tournament's places and their rewards, given once; an ended one without points finished once;
// the result popup that waits for its reward and its post-action).
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using M3Tournaments;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TournamentTests : GameStartFixture
    {
        public TournamentTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        private static M3Tournament Day => GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Day);

        // The start, past the daily bonus and the special offer's popup, until the day's tournament is there.
        private static void StartWithTournament()
        {
            StartGame();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            Dialogs.GetDialogByName<DailyBonusDialog>(UIConstants.DIALOG_DAILY_BONUS).Close();
            CloseOffer();
            RunFramesUntil(() => Day != null && TournamentIcon() != null);
        }

        // The server's special offer opens its popup in the garden's queue as the garden loads.
        private static void CloseOffer()
        {
            RunFramesUntil(() => UnityEngine.Object.FindObjectsOfType<UIBaseSpecialOfferPopup>().Any(x => x.IsWindowVisible()));
            foreach (var offer in UnityEngine.Object.FindObjectsOfType<UIBaseSpecialOfferPopup>().Where(x => x.IsWindowVisible())) offer.CloseWindow();
        }

        private static UISpecialEventIcon TournamentIcon()
        {
            return UnityEngine.Object.FindObjectsOfType<UISpecialEventIcon>().FirstOrDefault(x => x.name.StartsWith("M3TournamentIcon"));
        }

        private static void PostScore(int score)
        {
            bool posted = false;
            GameController.Instance.M3Tournaments.PostScore(score, () => posted = true);
            RunFramesUntil(() => posted);
        }

        [Fact]
        public void TheTournamentsIcon_StartsItsFirstLevel_ThenItsRatingListsTheLeaderboard()
        {
            StartWithTournament();
            int coins = GameController.Instance.GetCoins();
            TournamentIcon().GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened(UIConstants.DIALOG_TOURNAMENT_START_1));
            Dialogs.GetDialogByName<TournamentStart1Dialog>(UIConstants.DIALOG_TOURNAMENT_START_1).OnStartButtonClick();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            Assert.Equal(50001, LevelLoadController.CurrentLevel);
            int points = 0;
            foreach (CollectLevelLogic.CollectingProgressData goal in SessionAssistant.logic.Progress)
            {
                while (!goal.IsReached) { SessionAssistant.logic.Collect(new CollectItemData { id = goal.id }); points++; }
            }
            RunFramesUntil(() => Day.Score == points);
            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && TournamentIcon() != null);
            CloseOffer();

            Assert.True(StorageController.Instance.Progress.CheckFUEFlags(ProgressData.FUEFlags.TournamentLevelCompleted));
            Assert.True(GameController.Instance.GetCoins() >= coins + 50);
            TournamentIcon().GetComponent<Button>().onClick.Invoke();
            var second = UIMainController.Instance.GetWindow("TournamentStart2");
            Assert.True(second.IsWindowVisible());
            second.CloseWindow();
            TournamentIcon().GetComponent<Button>().onClick.Invoke();
            var rating = UIMainController.Instance.GetWindow<UITournamentRatingWindow>("TournamentRating");
            RunFramesUntil(() => rating.IsWindowVisible() && rating.GetComponentsInChildren<UITournamentElement>().Count(x => x.gameObject.activeInHierarchy) >= 4);
            string shown = string.Join("|", rating.GetComponentsInChildren<TMPro.TMP_Text>().Select(x => x.text));
            Assert.Contains("Anna", shown);
            Assert.Contains("Carl", shown);
            Assert.Contains(points.ToString(), shown);
        }

        [Fact]
        public void ATournamentsPlaces_GoByPoints_AndItsEndGivesThePlacesRewardOnce()
        {
            StartWithTournament();
            PostScore(70);
            Assert.Equal(2, Day.Position);
            PostScore(100);
            Assert.Equal(170, Day.Score);
            Assert.Equal(1, Day.Position);
            string ended = Day.Id;

            // A day later the tournament has ended: its result popup tells the place and gives the first place's 300 coins, once.
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", "1");
            GameServer.Instance.CheckServerForce();
            GameController.Instance.M3Tournaments.GetTournaments();
            var popup = UIMainController.Instance.GetWindow<UITournamentResultPopup>("TournamentResult");
            RunFramesUntil(() => popup.IsWindowVisible());
            Assert.Contains("<color=#DF6204FF>1</color>", popup.transform.Find("_overviewText").GetComponent<TMPro.TMP_Text>().text);
            Assert.NotEqual(ended, Day.Id);
            Assert.Equal(0, Day.Score);
            int coins = GameController.Instance.GetCoins();
            popup.GetReward();
            RunFramesUntil(() => GameController.Instance.GetCoins() != coins);
            Assert.Equal(coins + 300, GameController.Instance.GetCoins());

            GameServerResponseStatus again = GameServerResponseStatus.Ok;
            bool answered = false;
            GameController.Instance.M3Tournaments.FinishTournament(ended, (status, dto) => { again = status; answered = true; });
            RunFramesUntil(() => answered);
            Assert.NotEqual(GameServerResponseStatus.Ok, again);
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 300, GameController.Instance.GetCoins());
        }

        // An ended tournament that the player scored no points in (no reward, no popup) is finished once: taking
        // the rewards again sends the server no second finish (which it would answer "no tournament to finish").
        [Fact]
        public void AnEndedTournamentWithoutPoints_IsFinishedOnce_HoweverOftenTheRewardsAreTaken()
        {
            StartWithTournament();
            PostScore(0);
            string ended = Day.Id;
            int repeats = 0;
            Application.LogCallback onLog = (condition, stack, type) => { if (type == LogType.Error && condition.Contains("no tournament to finish")) repeats++; };
            Application.logMessageReceived += onLog;
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", "1");
            GameServer.Instance.CheckServerForce();
            GameController.Instance.M3Tournaments.GetTournaments();
            RunFramesUntil(() => Day.Id != ended);
            EngineHost.RunFor(0.5f);
            GameController.Instance.M3Tournaments.TakeTournamentRewards();
            EngineHost.RunFor(0.5f);
            GameController.Instance.M3Tournaments.TakeTournamentRewards();
            EngineHost.RunFor(0.5f);
            Application.logMessageReceived -= onLog;
            Assert.Equal(0, repeats);
            Assert.False(UIMainController.Instance.GetWindow("TournamentResult").IsWindowVisible());
        }

        // The place's reward is a shop lot, whose post-action unlocks it in its scene as the result popup closes;
        // the reward box opens for 6 seconds before the lot flies: the popup stays past the finish request's
        // 5-second timeout while its reward shows, then closes after the flight and runs the post-action.
        [Fact]
        public void TheResultPopup_StaysWhileItsRewardShows_ThenClosesAndRunsTheRewardsPostAction()
        {
            string rewards = Path.Combine(OwnResources(), "settings", "DefaultDay.json");
            File.Delete(rewards);
            File.WriteAllText(rewards, "{ \"rewards\": [ { \"minPosition\": 1, \"maxPosition\": 1000, \"iconName\": \"\", " +
                "\"rewards\": [ { \"type\": \"ShopItem\", \"amount\": 1, \"itemId\": \"puppy\" } ], \"consolationAward\": false } ] }");
            StartWithTournament();
            PostScore(100);
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", "1");
            GameServer.Instance.CheckServerForce();
            GameController.Instance.M3Tournaments.GetTournaments();
            var popup = UIMainController.Instance.GetWindow<UITournamentResultPopup>("TournamentResult");
            RunFramesUntil(() => popup.IsWindowVisible());
            popup.transform.Find("_rewardElement/_animation").GetComponent<Animation>().clip = new AnimationClip { name = "Open", length = 6f };
            ShopElement puppy = GameController.Instance.MagicBox.GetShopElementById("puppy");
            popup.GetReward();
            RunFramesUntil(() => !puppy.Locked);
            // The lot, given by the finish, is taken back while the box opens: only the post-action gives it again.
            puppy.Locked = true;
            EngineHost.RunFor(5.5f);
            Assert.True(popup.IsWindowVisible());
            EngineHost.RunFor(2f);
            Assert.False(popup.IsWindowVisible());
            Assert.False(puppy.Locked);
        }
    }
}
