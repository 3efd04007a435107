// The special events' levels from their dialogs to the level's end, as the player's start joins them: Valentine's Day's
// level places its hearts and counts those collected, the battle pass's level counts its pieces as points, Patrick's
// dialog shines no gift not yet reached and its play button plays the event's level, a lost one retried plays it
// again and one left puts the main levels back, Christmas' dialog closes as it plays its own next level, whose win
// counts and gives its gift (its gift window not again after a main level), and the level-complete window's continue
// spins the one reel show before the garden.
using System.Linq;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class EventsLevelEndTests : GameStartFixture
    {
        /// <summary>
        /// Each test gets its own fixture with the match-3 scene and a started game server; the
        /// tests then reach the garden through StartWithEvents, naming the event icon they wait
        /// for.
        /// </summary>
        public EventsLevelEndTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        /// <summary>
        /// Looks an event up by its id and casts it to the asked type: a wrong type throws
        /// InvalidCastException, while a null item passes the cast as null.
        /// </summary>
        private static T Event<T>(string id) where T : SpecialEventItem =>
            (T)GameController.Instance.SpecialEvents.GetSpecialItemById(id);

        /// <summary>
        /// A path with one segment is found anywhere in the scene by GameObject.Find; a longer one
        /// names an open dialog by its first segment and the child under it by the rest, so
        /// "ChallengeDialog/Challenge/PlayButton" looks for "Challenge/PlayButton" under
        /// ChallengeDialog. The click calls the button's onClick handlers directly, whatever its
        /// interactable state, and one frame then lets the engine react.
        /// </summary>
        private static void Click(string path)
        {
            string[] parts = path.Split('/');
            GameObject button = parts.Length == 1 ? GameObject.Find(path)
                : Dialogs.GetDialogByName<BaseDialog>(parts[0]).transform.Find(string.Join("/", parts.Skip(1))).gameObject;
            button.GetComponent<Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        /// <summary>
        /// The assert after the wait makes the test fail at this click if the frames ended without
        /// the dialog open, rather than at some later step.
        /// </summary>
        private static void ClickAndWait(string button, string dialog)
        {
            Click(button);
            RunFramesUntil(() => Dialogs.IsDialogueOpened(dialog));
            Assert.True(Dialogs.IsDialogueOpened(dialog));
        }

        /// <summary>
        /// HasInstance is checked first so the &amp;&amp; stops before SessionAssistant.Instance is
        /// read while no session exists; the level counts as ready only once the session is active
        /// and the load controller holds the level's data.
        /// </summary>
        private static void WaitForTheLevel() =>
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive && LevelLoadController.Instance.currLevelData != null);

        /// <summary>
        /// The level counts as won only when the session has ended and the LevelComplete window
        /// shows, the state in which the tests then read the events' results.
        /// </summary>
        private static void WinTheLevel()
        {
            ReachTheGoals();
            RunFramesUntil(() => !SessionAssistant.Instance.IsActive && UIMainController.Instance.GetWindow("LevelComplete").IsWindowVisible());
        }

        // The first level won as the garden records it: the events from level 2 start; the dialogs they queue are declined.
        private static void WinTheFirstLevel(bool declinePatrick = true)
        {
            IMatch3Manager levels = GameManager.Match3Module.CurrentMatch3Getter;
            // Records the current main level as completed with all-zero finish data, without
            // playing it.
            levels.CompleteMatch3Level(new LevelFinishData(levels.GetMatch3Level(), 0, 0, 0, 0, 0));
            // Refreshing the events after that progress is what starts those opened from level 2
            // and queues their dialogs.
            GameController.Instance.SpecialEvents.UpdateEvents();
            // The queued dialogs come one after another: the daily task dialog first, and only
            // after it is declined does Patrick's start dialog open.
            RunFramesUntil(() => Dialogs.IsDialogueOpened("DailyTaskDialogWithReward"));
            Dialogs.GetDialogByName<BaseDialog>("DailyTaskDialogWithReward").OnDeclineButtonClick();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("PatrickStartDialog"));
            // With declinePatrick false the caller gets Patrick's start dialog still open, to
            // accept it.
            if (!declinePatrick) return;
            Dialogs.GetDialogByName<BaseDialog>("PatrickStartDialog").OnDeclineButtonClick();
            // Declining Patrick's start dialog opens the last-chance offer, which is closed here.
            RunFramesUntil(() => Dialogs.IsDialogueOpened("LastChanceOfferDialog"));
            Dialogs.GetDialogByName<BaseDialog>("LastChanceOfferDialog").Close();
            // The placements' icons are refreshed so that event icons clicked later, such as
            // ChristmasIcon(Clone), reflect the events just started.
            Object.FindObjectOfType<UISpecialEventPlacements>().UpdateIcons();
        }

        [Fact]
        public void ValentinesDay_ItsLevelPlacesItsHearts_ThoseCollectedCountAtTheWin()
        {
            StartWithEvents("VDIcon(Clone)");
            ClickAndWait("VDIcon(Clone)", "VDStartDialog");
            ClickAndWait("VDStartDialog/AcceptButton", "VDDialog");
            Click("VDDialog/PlayButton");
            // The level counts as loaded once its three hearts stand on the board; the assert
            // repeats the count so a wait that ran out fails here.
            RunFramesUntil(() => Object.FindObjectsOfType<VD2020.VDBerryWS>().Length == 3);
            Assert.Equal(3, Object.FindObjectsOfType<VD2020.VDBerryWS>().Length);

            // Crushing two of the three hearts makes the expected count 2 rather than 3: only the
            // hearts crushed count, not those placed.
            foreach (VD2020.VDBerryWS heart in Object.FindObjectsOfType<VD2020.VDBerryWS>().Take(2)) heart.TryCrush();
            WinTheLevel();
            Assert.Equal(2, Event<VD2020.VDEventItem>("vd2020").GetCollectedPointsFromSave());
        }

        [Fact]
        public void TheBattlePass_ItsPiecesCollectedInAWonLevelAddPoints()
        {
            StartWithEvents("BattlePassIcon(Clone)");
            // A main level started from the garden; the battle pass's pieces are the chips tagged
            // "battle_pass", three of them on this level.
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
            WaitForTheLevel();
            Chip[] pieces = Object.FindObjectsOfType<Chip>().Where(x => x.ContainsTag("battle_pass")).ToArray();
            Assert.Equal(3, pieces.Length);

            // Matching two of the three pieces and winning gives a score of 2, one point per piece
            // matched.
            foreach (Chip piece in pieces.Take(2)) piece.OnMatch();
            WinTheLevel();
            Assert.Equal(2, Event<SpecialEvents.BattlePass.BattlePassEventItem>("battle_pass").Score);
        }

        [Fact]
        public void Patrick_ItsPlayButtonPlaysTheEventsFirstLevel_AWinMovesItOn()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel(declinePatrick: false);
            ClickAndWait("PatrickStartDialog/AcceptButton", "PatrickDialog");
            // Its gifts (levels 1 and 2) are not reached yet: neither shines.
            Transform gifts = Dialogs.GetDialogByName<BaseDialog>("PatrickDialog").transform.Find("Gifts");
            Assert.False(gifts.Find("Gift1/Shine").gameObject.activeSelf || gifts.Find("Gift2/Shine").gameObject.activeSelf);
            Click("PatrickDialog/PlayButton");
            WaitForTheLevel();
            // The play button loads an event level, not a main one; CurrentLevel 0 is the event's
            // first level, and Patrick's dialog has closed by then.
            Assert.Equal(Match3Type.Event, LevelLoadController.Match3Type);
            Assert.Equal(0, LevelLoadController.CurrentLevel);
            Assert.False(Dialogs.IsDialogueOpened("PatrickDialog"));

            WinTheLevel();
            // The win moves the event's level progress from 0 to 1.
            Assert.Equal(1, Event<PatrickEvent.PatrickEventItem>("patrick").GetPart<LevelEventPart>().Progress);
        }

        // Patrick's first level played from its dialog and lost (its moves run out): the try-again window.
        private static UITryLevelAgainWindow LoseAPatrickLevel()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel(declinePatrick: false);
            ClickAndWait("PatrickStartDialog/AcceptButton", "PatrickDialog");
            Click("PatrickDialog/PlayButton");
            WaitForTheLevel();
            // RunOutOfMoves loses the level and hands back the try-again window, on which the two
            // tests below press close or retry.
            return RunOutOfMoves();
        }

        [Fact]
        public void Patrick_ALostLevelLeftFromTheTryAgainWindow_TheGardensNextLevelIsTheMainOne()
        {
            // Closing the try-again window goes back to the garden and sets the load controller's
            // type back to Default, so the next level played is a main one.
            LoseAPatrickLevel().ButtonCloseAction();
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene");
            Assert.Equal(Match3Type.Default, LevelLoadController.Match3Type);
        }

        [Fact]
        public void Patrick_ALostLevelRetriedFromTheTryAgainWindow_PlaysThatLevelAgain()
        {
            // Retrying keeps the event type and level 0, the same level that was lost.
            LoseAPatrickLevel().ButtonRetryAction();
            WaitForTheLevel();
            Assert.Equal(Match3Type.Event, LevelLoadController.Match3Type);
            Assert.Equal(0, LevelLoadController.CurrentLevel);
        }

        [Fact]
        public void Christmas_ItsDialogPlaysItsOwnNextLevel_AWinCountsAndItsWindowGivesItsGift()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel();
            var christmas = Event<SpecialEventItem>("christmas");
            // Setting the load controller to event levels of the "christmas" promo before raising
            // two completed event levels stands for two Christmas levels won: the dialog's play
            // then loads level 3, and the real win after it brings the progress to 3.
            LevelLoadController.Match3Type = Match3Type.Event;
            LevelLoadController.PromoType = "christmas";
            for (int i = 0; i < 2; i++) // two of its levels won before
                GameController.Instance.RaiseEvent(new LevelCompletedEventArgs { eventType = GameEventType.LevelCompleted, isCompleted = true, type = new Match3LevelType { match3Type = Match3Type.Event } });
            ClickAndWait("ChristmasIcon(Clone)", "ChallengeDialog");
            // Coins are read before playing so that the final assert covers only this level and
            // its gift: 10 plus 100 more.
            int coins = GameController.Instance.GetCoins();
            Click("ChallengeDialog/Challenge/PlayButton");
            WaitForTheLevel();
            Assert.Equal(3, LevelLoadController.CurrentLevel);
            Assert.False(Dialogs.IsDialogueOpened("ChallengeDialog"));

            WinTheLevel();
            Assert.Equal(3, christmas.GetPart<LevelEventPart>().Progress);
            Assert.Equal(2, christmas.GetPart<RewardPart>().LastLevelGift);
            Assert.Equal(coins + 10 + 100, GameController.Instance.GetCoins());
        }

        [Fact]
        public void Christmas_ItsGiftWindowOpensAfterItsOwnLevel_NotAfterAMainLevelPlayedNext()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel();
            ClickAndWait("ChristmasIcon(Clone)", "ChallengeDialog");
            Click("ChallengeDialog/Challenge/PlayButton");
            WaitForTheLevel();
            WinTheLevel();
            // After a Christmas level the gift window shows; waiting for it to hide lets its gift
            // be given before the level's end goes on.
            var gift = UIMainController.Instance.GetWindow("ChristmasGiftWindow");
            Assert.True(gift.IsWindowVisible());
            RunFramesUntil(() => !gift.IsWindowVisible()); // its gift given, it closes

            // The level-complete continue goes through the one reel show, which is closed, before
            // the garden loads.
            UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete").ButtonContinueAction();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("OneReelCompletePart"));
            Dialogs.GetDialogByName<OneReelShowDialog>("OneReelCompletePart").Close();
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene");
            // Half a second in the garden before a main level is started from it.
            EngineHost.RunFor(0.5f);
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
            WaitForTheLevel();
            WinTheLevel();
            Assert.False(gift.IsWindowVisible());
        }

        [Fact]
        public void OneReelShow_TheLevelCompleteWindowsContinueSpinsTheReel_ThenTheGardenLoads()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel();
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
            WaitForTheLevel();
            WinTheLevel();
            // LastLevelGift still at 0 after a main level's win shows the Christmas gift was never
            // given.
            Assert.Equal(0, Event<SpecialEventItem>("christmas").GetPart<RewardPart>().LastLevelGift); // no Christmas gift window

            UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete").ButtonContinueAction();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("OneReelCompletePart"));
            Assert.True(Dialogs.IsDialogueOpened("OneReelCompletePart"));
            // The reel dialog opens while the match-3 scene is still active: the garden waits
            // until the dialog is closed.
            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);

            // Then the level's end goes on: the booster unlocked at level 3, then the garden.
            Dialogs.GetDialogByName<OneReelShowDialog>("OneReelCompletePart").Close();
            var booster = UIMainController.Instance.GetWindow<UIBoosterUnlockedWindow>("BoosterUnlocked");
            RunFramesUntil(() => booster.IsWindowVisible());
            // Only after the booster window's continue does the garden scene load.
            booster.OnContinueButtonClick();
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene");
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
        }
    }
}
