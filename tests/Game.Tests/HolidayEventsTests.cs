// The holidays' special events and the one reel show, as the player's start joins them.
using System.Linq;
using Assets.Scripts.Core;
using LaborDay;
using Match3Engine;
using PatrickEvent;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VD2020;
using Xunit;

namespace Game.Tests
{
    // The Valentine's Day, Patrick's, Christmas and one reel show events: each one's icon opens its start
    // dialog and, once started, its dialog (Patrick's from the second level); a level played through it
    // counts (Valentine's Day's hearts, Patrick's level); a goal gives its reward once; the state is kept
    // across a restart; Patrick, accepted, stays available when the events' update inits it again.
    public class HolidayEventsTests : GameStartFixture
    {
        public HolidayEventsTests()
        {
            StartGameServer();
        }

        // A button of the scene (an icon) or of an open dialog ("Dialog/Button").
        private static void Click(string path)
        {
            string[] parts = path.Split('/');
            GameObject button = parts.Length == 1 ? GameObject.Find(path)
                : Dialogs.GetDialogByName<BaseDialog>(parts[0]).transform.Find(parts[1]).gameObject;
            button.GetComponent<Button>().onClick.Invoke();
        }

        private static void ClickAndWait(string button, string dialog)
        {
            Click(button);
            RunFramesUntil(() => Dialogs.IsDialogueOpened(dialog));
            Assert.True(Dialogs.IsDialogueOpened(dialog));
        }

        private static void Restart(string icon)
        {
            GameController.Instance.SpecialEvents.UpdateEvents();
            StorageController.Instance.SaveAll();
            EngineHost.Reset();
            StartWithEvents(icon);
        }

        private static T Event<T>(string id) where T : SpecialEventItem =>
            (T)GameController.Instance.SpecialEvents.GetSpecialItemById(id);

        [Fact]
        public void ValentinesDay_ItsIconStartsIt_ALevelsHeartsCount_ALotOfItsTrackIsTakenOnce()
        {
            StartWithEvents("VDIcon(Clone)");
            ClickAndWait("VDIcon(Clone)", "VDStartDialog");
            var log = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (condition, stack, type) => { lock (log) log.Add(condition); };
            Application.logMessageReceived += onLog;
            ClickAndWait("VDStartDialog/AcceptButton", "VDDialog");
            Application.logMessageReceived -= onLog;
            var vd = Event<VDEventItem>("vd2020");
            Assert.True(vd.IsUserStartEvent());
            // Its analytics' handler, registered by the analytics hub, sends the start to DevToDev.
            Assert.Contains(log, x => x.StartsWith("DevToDev: event ValentineStart"));

            // A level played through the event: its match-3 part counts the hearts collected and adds them at the end.
            var level = vd.GetPart<VDMatch3TaskLogic>();
            for (int i = 0; i < 5; i++)
            {
                level.OnColorChipCollect(new GameObject("heart").AddComponent<VDBerryWS>());
            }
            level.OnLevelWasFinished(new LevelFinishData(1, 0, 0, 0, 0, 0));
            Assert.Equal(5, vd.GetCollectedPointsFromSave());

            // The track's first lot (5 hearts) is open; taking it gives its coins once.
            Dialogs.GetDialogByName<VDDialog>("VDDialog").Close();
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("VDDialog"));
            Dialogs.Open<BaseDialog>("VDDialog", null, vd);
            RunFramesUntil(() => Dialogs.IsDialogueOpened("VDDialog"));
            Transform track = Dialogs.GetDialogByName<VDDialog>("VDDialog").transform.Find("Items/Lots");
            var lots = track.GetComponentsInChildren<UIVDShopElement>().Skip(track.childCount - 2).ToArray();
            GameObject claim = lots[0].transform.Find("ClaimDefault").gameObject;
            Assert.True(claim.activeSelf);
            Assert.False(lots[1].transform.Find("ClaimDefault").gameObject.activeSelf);
            int coins = GameController.Instance.GetCoins();
            claim.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.False(claim.activeSelf);
            // Its reward popup shows the lot's coins; its accept plays the gift's opening, and then closes it.
            RunFramesUntil(() => Dialogs.IsDialogueOpened("VDRewardDialog"));
            Assert.Equal("50", Dialogs.GetDialogByName<VDRewardDialog>("VDRewardDialog").transform.Find("Rewards").GetComponentInChildren<TMPro.TMP_Text>().text);
            Click("VDRewardDialog/AcceptButton");
            EngineHost.RunFor(3f);
            Click("VDRewardDialog/AcceptButton");
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("VDRewardDialog"));
            Assert.False(Dialogs.IsDialogueOpened("VDRewardDialog"));
            Assert.Equal(UIVDElementState.Received, vd.SaveItem.GetDefaultElementStatusByIndex(5));

            Restart("VDIcon(Clone)");
            vd = Event<VDEventItem>("vd2020");
            Assert.True(vd.IsUserStartEvent());
            Assert.Equal(5, vd.GetCollectedPointsFromSave());
            Assert.Equal(UIVDElementState.Received, vd.SaveItem.GetDefaultElementStatusByIndex(5));
        }

        [Fact]
        public void Patrick_ItStartsFromLevelTwo_AWonLevelOfItsOwnCounts_ALevelsGiftIsGivenOnce_ItsIconOpensItsDialog()
        {
            StartWithEvents("VDIcon(Clone)");
            var patrick = Event<PatrickEventItem>("patrick");
            Assert.False(patrick.IsAvailable());

            // The first level won: the event starts and shows its start dialog, whose accept opens its dialog.
            WinTheFirstLevelUntilPatricksStart();
            ClickAndWait("PatrickStartDialog/AcceptButton", "PatrickDialog");
            Assert.True(patrick.SaveItem.isStarted);
            Assert.Equal(Match3Type.Event, LevelLoadController.Match3Type);

            // A won level of the event's own type moves its levels on.
            GameController.Instance.RaiseEvent(new LevelCompletedEventArgs
            {
                eventType = GameEventType.LevelCompleted, id = 1, isCompleted = true,
                type = new Match3LevelType { match3Type = Match3Type.Event }
            });
            Assert.Equal(1, patrick.GetPart<LevelEventPart>().Progress);

            // The won level's gift (level 1: 30 coins) is given once.
            var gifts = patrick.GetPart<RewardPart>();
            int coins = GameController.Instance.GetCoins();
            gifts.ApplyRewardForCurrentLevel(1);
            gifts.ApplyRewardForCurrentLevel(1);
            Assert.Equal(coins + 30, GameController.Instance.GetCoins());
            Assert.False(gifts.IsCompleted());

            Restart("PatrickIcon(Clone)");
            patrick = Event<PatrickEventItem>("patrick");
            Assert.Equal(1, patrick.GetPart<LevelEventPart>().Progress);
            Assert.Equal(1, patrick.GetPart<RewardPart>().LastLevelGift);
            ClickAndWait("PatrickIcon(Clone)", "PatrickDialog");
        }

        [Fact]
        public void Patrick_Accepted_ItStaysAvailableWhenTheEventsUpdateInitsItAgain()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevelUntilPatricksStart();
            ClickAndWait("PatrickStartDialog/AcceptButton", "PatrickDialog");
            GameController.Instance.SpecialEvents.UpdateEvents();
            Assert.True(Event<PatrickEventItem>("patrick").IsAvailable());
        }

        // The first level won: the events from level 2 start; the daily tasks' dialog, first in the queue,
        // is declined, and Patrick's start dialog comes next.
        private static void WinTheFirstLevelUntilPatricksStart()
        {
            IMatch3Manager levels = GameManager.Match3Module.CurrentMatch3Getter;
            levels.CompleteMatch3Level(new LevelFinishData(levels.GetMatch3Level(), 0, 0, 0, 0, 0));
            GameController.Instance.SpecialEvents.UpdateEvents();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("DailyTaskDialogWithReward"));
            Dialogs.GetDialogByName<BaseDialog>("DailyTaskDialogWithReward").OnDeclineButtonClick();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("PatrickStartDialog"));
        }

        // The first level won: the events from level 2 start; the dialogs they queue are declined.
        private static void WinTheFirstLevel()
        {
            WinTheFirstLevelUntilPatricksStart();
            Dialogs.GetDialogByName<BaseDialog>("PatrickStartDialog").OnDeclineButtonClick();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("LastChanceOfferDialog"));
            Dialogs.GetDialogByName<BaseDialog>("LastChanceOfferDialog").Close();
            Object.FindObjectOfType<UISpecialEventPlacements>().UpdateIcons();
        }

        [Fact]
        public void Christmas_FromLevelTwo_ItsIconOpensItsChallenge_AWonLevelOfItsOwnCounts_AGiftIsGivenOnce()
        {
            StartWithEvents("VDIcon(Clone)");
            var christmas = Event<SpecialEventItem>("christmas");
            Assert.False(christmas.IsAvailable());
            WinTheFirstLevel();

            // Its icon opens its challenge: the event's level readied, its gifts' levels shown.
            ClickAndWait("ChristmasIcon(Clone)", "ChallengeDialog");
            Assert.Equal(Match3Type.Event, LevelLoadController.Match3Type);
            Transform gifts = Dialogs.GetDialogByName<ChallengeDialog>("ChallengeDialog").transform.Find("Challenge/Gifts");
            Assert.Equal("2", gifts.Find("Gift2/Level").GetComponent<TMPro.TMP_Text>().text);

            GameController.Instance.RaiseEvent(new LevelCompletedEventArgs
            {
                eventType = GameEventType.LevelCompleted, id = 1, isCompleted = true,
                type = new Match3LevelType { match3Type = Match3Type.Event }
            });
            Assert.Equal(1, christmas.GetPart<LevelEventPart>().Progress);
            int coins = GameController.Instance.GetCoins();
            christmas.GetPart<RewardPart>().ApplyRewardForCurrentLevel(1);
            christmas.GetPart<RewardPart>().ApplyRewardForCurrentLevel(1);
            Assert.Equal(coins + 30, GameController.Instance.GetCoins());
        }

        [Fact]
        public void OneReelShow_FromLevelTwo_ItsIconOpensItsReel_AWonLevelEndsWithASpin_TheThirdKeyWinsAChestOnce()
        {
            StartWithEvents("VDIcon(Clone)");
            WinTheFirstLevel();
            var show = Event<OneReelShowEventItem>("OneReelShow");
            ClickAndWait("OneReelShowIcon(Clone)", "OneReelCompletePart");
            var reel = Dialogs.GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
            Assert.Equal("0/3", reel.transform.Find("Keys").GetComponent<TMPro.TMP_Text>().text);
            reel.Close();
            RunFramesUntil(() => Dialogs.GetDialogByName<OneReelShowDialog>("OneReelCompletePart") == null);

            // The reel made to draw a chest key: a won level's end spins it and waits until it is closed.
            WeightedRewardPack keys = show.GetRewardPart<PercentageRewardPack>().GetPack<PercentageRewardPack>().GetPack(3);
            int chance = keys.Chance;
            keys.Chance = 1000000;
            try
            {
                bool done = false;
                EventManager.Instance.CallSequence<IMatch3TaskLogicHandler>(x => x.FinishLevel(), () => done = true);
                RunFramesUntil(() => Dialogs.IsDialogueOpened("OneReelCompletePart"));
                reel = Dialogs.GetDialogByName<OneReelShowDialog>("OneReelCompletePart");
                Assert.Equal("1/3", reel.transform.Find("Keys").GetComponent<TMPro.TMP_Text>().text);
                EngineHost.RunFor(0.5f);
                Assert.False(done);
                int coins = GameController.Instance.GetCoins();
                reel.SpinReelMachine();
                reel.SpinReelMachine();
                Assert.Equal(coins + 100, GameController.Instance.GetCoins());
                Assert.Equal(1, show.GetSaveItem().chestWinCount);
                Assert.Equal("0/3", reel.transform.Find("Keys").GetComponent<TMPro.TMP_Text>().text);
                reel.Close();
                RunFramesUntil(() => done);
                Assert.True(done);
            }
            finally
            {
                keys.Chance = chance;
            }
        }
    }

    // Halloween: the event's icon opens its start dialog, the character chosen plays a level whose Halloween
    // items count as points, the points buy the event shop's lots once each and the state is kept across a
    // restart; then the rule the shop rests on (the last lot gives the main prize, once).
    public class HalloweenTests : GameStartFixture
    {
        public HalloweenTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        // The mechanics that the event's level added stay with the match-3 module (a static) for the process's
        // life; each test is a new start of the game, which has none.
        public override void Dispose()
        {
            base.Dispose();
            var added = (System.Collections.IList)typeof(GameManager.Match3Module)
                .GetField("_eventMechanics", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            added.Clear();
        }

        private static HalloweenEventItem Halloween =>
            (HalloweenEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("halloween");

        private static void Click(Transform button)
        {
            button.GetComponent<Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static void OpenFromIcon(string dialog)
        {
            Click(GameObject.Find("HalloweenIcon(Clone)").transform);
            RunFramesUntil(() => Dialogs.IsDialogueOpened(dialog));
            Assert.True(Dialogs.IsDialogueOpened(dialog));
        }

        [Fact]
        public void Halloween_ItsIconOpensItsStartDialog_ALevelCountsItsItems_TheShopSellsALotOnceForThePoints()
        {
            StartWithEvents("HalloweenIcon(Clone)");
            OpenFromIcon("HalloweenStartDialog");
            Transform start = Dialogs.GetDialogByName<HalloweenStartDialog>("HalloweenStartDialog").transform;
            Click(start.Find("pumpkin/ChooseButton"));
            Click(start.Find("pumpkin/PlayButton"));
            RunFramesUntil(() => SessionAssistant.HasInstance && Object.FindObjectsOfType<HalloweenElement>().Length == 3);
            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);

            // Two of the items collected, then the level won: its points go to the event's save.
            foreach (HalloweenElement item in Object.FindObjectsOfType<HalloweenElement>().Take(2)) item.TryCrush();
            ReachTheGoals();
            RunFramesUntil(() => !SessionAssistant.Instance.IsActive);
            Assert.Equal(2, Halloween.GetCollectedPointsFromSave());

            // Kept across a restart: the character chosen and the points; the icon opens the shop then.
            GameController.Instance.SpecialEvents.UpdateEvents();
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartWithEvents("HalloweenIcon(Clone)");
            Assert.Equal(2, Halloween.goalId);
            OpenFromIcon("HalloweenDialog");
            UIHalloweenShopElement pumpkin = Dialogs.GetDialogByName<HalloweenDialog>("HalloweenDialog")
                .GetComponentsInChildren<UIHalloweenShopElement>().First(x => x.Origin.Id == "halloween_pumpkin");
            Click(pumpkin.transform.Find("BuyButton"));
            Assert.Equal(0, Halloween.GetCollectedPointsFromSave());

            // Bought once: the lot shows bought, and a second purchase takes nothing.
            Halloween.AddCollectedPointsToSave(2);
            OpenFromIcon("HalloweenDialog");
            pumpkin = Dialogs.GetDialogByName<HalloweenDialog>("HalloweenDialog")
                .GetComponentsInChildren<UIHalloweenShopElement>().First(x => x.Origin.Id == "halloween_pumpkin");
            Assert.True(pumpkin.CastOrigin<ShopElement>().IsPurchased());
            pumpkin.PurchaseElement();
            Assert.Equal(2, Halloween.GetCollectedPointsFromSave());
        }

        [Fact]
        public void Halloween_TheLastLotBoughtGivesTheMainPrizeOnce()
        {
            StartWithEvents("HalloweenIcon(Clone)");
            Halloween.goalId = 1;
            Halloween.AddCollectedPointsToSave(4);
            OpenFromIcon("HalloweenDialog");
            UIHalloweenShopElement[] lots = Dialogs.GetDialogByName<HalloweenDialog>("HalloweenDialog").GetComponentsInChildren<UIHalloweenShopElement>();

            // The lantern waits on the pumpkin, the lot before it: locked, it sells nothing and says so.
            lots.Single(x => x.Origin.Id == "halloween_lantern").PurchaseElement();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("HalloweenPurchaseInfoDialog"));
            Assert.True(Dialogs.IsDialogueOpened("HalloweenPurchaseInfoDialog"));
            Assert.Equal(4, Halloween.GetCollectedPointsFromSave());
            lots.Single(x => x.Origin.Id == "halloween_pumpkin").PurchaseElement();
            Halloween.AddCollectedPointsToSave(2);
            OpenFromIcon("HalloweenDialog");
            Dialogs.GetDialogByName<HalloweenDialog>("HalloweenDialog").GetComponentsInChildren<UIHalloweenShopElement>()
                .Single(x => x.Origin.Id == "halloween_lantern").PurchaseElement();
            GameController.Instance.SpecialEvents.UpdateEvents();

            Assert.Equal(0, Halloween.GetCollectedPointsFromSave());
            Assert.Equal(new[] { 9101, 9102, 9103 }, Halloween.SaveItem.ShopItems.Select(x => x.SaveId).OrderBy(x => x));
        }
    }

    // Labor Day: its icon opens its main dialog, a goal's reward is taken once, and the dialog's play button
    // starts a level whose Labor Day berries count as points.
    public class LaborDayTests : GameStartFixture
    {
        public LaborDayTests() : base(match3Scene: true)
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
