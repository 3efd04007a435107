// The shop: rewards and purchases, the bank and the game server's offers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using Match3Engine;
using SimpleJSON;
using TriggerOffers;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Rewards and purchases: a reward given through the game's own classes lands in the saves; a purchase
    // gives nothing until the store reports it paid, and then its pack's rewards once; the rules that the
    // rewards and the purchases rest on.
    public class ShopTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));

        public ShopTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            GameStartFixture.ForgetStore();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        // A start of the game: the engine's objects go, and the saves are read from the disk.
        private static ProgressData Restart()
        {
            EngineHost.Reset();
            return MonoSingleton<StorageController>.Instance.Progress;
        }

        [Fact]
        public void ACoinsRewardAddsCoinsToTheSavedBalance()
        {
            MonoSingleton<GameController>.Instance.AddCoins(20);
            var rewards = new RewardsList(JSON.Parse("[{\"id\":\"coins\",\"amount\":150},{\"id\":\"BoosterBroom\",\"amount\":2}]").AsArray);

            rewards.ReceiveAllRewards();

            Assert.Equal(170, Restart().Coins);
            Assert.Equal(2, MonoSingleton<StorageController>.Instance.SavesData.GetBoosterCount(BoosterType.Broom));
        }

        [Fact]
        public void RewardsAreMadeByTheirType()
        {
            Assert.IsType<CoinsReward>(BaseReward.CreateRewardByRewardData(new RewardData { type = RewardType.Coins, amount = 5 }));
            var booster = Assert.IsType<BoosterReward>(BaseReward.CreateRewardByType(RewardType.BoosterTripleAndDouble, 1));
            Assert.Equal(BoosterType.TripleAndDouble, booster.GetBoosterType());
            Assert.IsType<InfiniteLivesReward>(BaseReward.CreateRewardByType(RewardType.InfiniteLives, 3600));
            // A type with no reward of its own gives none.
            Assert.Null(BaseReward.CreateRewardByType(RewardType.Undefined, 1));
        }

        [Fact]
        public void UnlimitedHeartsAddToThoseThatStillLast()
        {
            var game = MonoSingleton<GameController>.Instance;
            new InfiniteLivesReward(600).ReceiveReward();
            new InfiniteLivesReward(600).ReceiveReward();

            Assert.InRange(game.GetTimeLeftNotLoseHearts(), 1190, 1200);
            Assert.False(game.CanSubstractHeart());
        }

        [Fact]
        public void OnlyCoinsCountAsReceivedCoinsButBoostersHaveACoinsValue()
        {
            var rewards = new RewardsList(new[]
            {
                new RewardData { type = RewardType.Coins, amount = 100 },
                new RewardData { type = RewardType.BoosterBroom, amount = 2 },
            });
            int broomPrice = ResourceManager.GetGameSettings().GetBoosterPrice(BoosterType.Broom);

            Assert.Equal(100, rewards.GetReceivedCoinsValue());
            Assert.Equal(100, rewards.GetCoinsValue());
            Assert.Equal(100 + 2 * broomPrice, rewards.GetTotalCoinsValue());
        }
    
        // An offer's pack from the game server, with its product as the store would sell it.
        private static ServerPackDto Pack(out IIapProduct product)
        {
            ManagerLocator.RegisterManager<IDialogManager>(new DialogManager(new GameObject("Dialogs").transform));
            var pack = new ServerPackDto
            {
                key = "coins_pack_1",
                rewards = new[] { new RewardDataOldFormat { id = RewardType.Coins, amount = 500 } },
                segmentsIds = new string[0]
            };
            product = new IAPMobileProduct(new ProductDto { key = "coins_pack_1", android = "com.game.coins1", androidPrice = 0.99f });
            product.SetHandler(pack);
            return pack;
        }

        [Fact]
        public void APurchaseWithNoStoreGivesNothing()
        {
            Pack(out var product);
            var results = new List<TXN_RESULT>();

            MonoSingleton<IapController>.Instance.BuyProductID(product, (p, result) => results.Add(result));

            Assert.Equal(new[] { TXN_RESULT.UninitializedStore }, results);
            Assert.Equal(0, MonoSingleton<GameController>.Instance.GetCoins());
            Assert.False(MonoSingleton<StorageController>.Instance.IAPHistory.IsProductPurchased(product));
        }

        [Fact]
        public void APaidPurchaseGivesItsPackAndIsRecorded()
        {
            Pack(out var product);
            var iap = MonoSingleton<IapController>.Instance;
            iap.SetSourceParams(new SourceParameters { sourceId = "bank" });

            // What the payment system reports for a purchase that the store took the money for and
            // the game server validated.
            iap.OnProductPurchased(product);

            var history = MonoSingleton<StorageController>.Instance.IAPHistory;
            Assert.Equal(1, history.GetPurchaseCount(product));
            Assert.Equal(0.99f, history.LastDepositValue);
            Assert.Equal(500, Restart().Coins);
        }

        [Fact]
        public void BuyingNoProductAnswersThatItDoesNotExist()
        {
            TXN_RESULT? answer = null;
            MonoSingleton<IapController>.Instance.BuyProductID(null, (p, result) => answer = result);
            Assert.Equal(TXN_RESULT.OfferProductNotExist, answer);
        }
    
        [Fact]
        public void AServerSpecialOfferIsMadeByItsTypeAndRunsOutOnce()
        {
            var json = JSON.Parse("{\"id\":\"so1\",\"type\":\"store\",\"priority\":3,\"locations\":[\"bank\",\"game\"]," +
                "\"endTime\":1000,\"rewards\":[{\"id\":\"coins\",\"amount\":900}]," +
                "\"productKey\":{\"key\":\"offer_1\",\"android\":\"com.game.offer1\",\"$android\":\"4.99\"},\"previousProductKey\":{\"key\":\"coins_pack_1\"}}");

            var offer = Assert.IsType<StoreSpecialOffer>(SpecialOffer.CreateSpecialOfferByJSON(json));
            Assert.Equal(SpecialOfferLocation.Bank | SpecialOfferLocation.Game, offer.LocationFlags);
            Assert.Equal(900, offer.RewardsList.GetCoinsValue());
            Assert.Equal("offer_1", offer.GetProductKey());
            Assert.True(offer.IsTimedOffer());
            Assert.True(offer.CheckExpiredNow());
            Assert.False(offer.CheckExpiredNow());
            Assert.True(offer.Expired);
            Assert.Null(SpecialOffer.CreateSpecialOfferByJSON(JSON.Parse("{\"id\":\"x\",\"type\":\"unknown\"}")));
        }
    
        [Fact]
        public void FlyingRewardsReportTheAmountLandedAndEndOnceUnlessKilled()
        {
            var anim = MonoSingleton<RewardAnimController>.Instance;
            var landed = new List<int>();
            int finished = 0;
            var flight = anim.GetBezierTemplateFlyingParams(new CoinsReward(25), Vector3.zero, Vector3.one, "none");
            flight.onElementFlyingFinished = landed.Add;
            flight.onFlyingFinished = () => finished++;

            anim.PlayRewardAnimation(flight);
            for (int i = 0; i < 60; i++) EngineHost.Frame();

            // At most ten elements fly; the last one brings the whole amount.
            Assert.Equal(10, landed.Count);
            Assert.Equal(25, landed[landed.Count - 1]);
            Assert.Equal(1, finished);

            var killed = anim.GetBezierTemplateFlyingParams(new CoinsReward(3), Vector3.zero, Vector3.one, "none");
            killed.onFlyingFinished = () => finished++;
            anim.PlayRewardAnimation(killed);
            anim.KillRewardAnimation();
            for (int i = 0; i < 90; i++) EngineHost.Frame();
            Assert.Equal(1, finished);
        }
    }

    // The shop as the player's start joins it: the bank (window BankPopup) lists the coin packs of
    // Resources/IAPSettings and sells them through the store, the special offers come from the game server's
    // stand-in; then the rules they rest on (a purchase given once, an offer's end, ...).
    public class BankAndOffersTests : GameStartFixture
    {
        public BankAndOffersTests()
        {
            StartGameServer();
        }

        public override void Dispose()
        {
            StandInStore.Paid = null;
            base.Dispose();
        }


        private static IAPHistory History => MonoSingleton<StorageController>.Instance.IAPHistory;

        // The start, until the offers are in and the store has started; then the bank, as a lot's
        // purchase short of coins opens it.
        private static UIBankPopup StartAndOpenBank()
        {
            StartInGarden();
            RunFramesUntil(() => IapController.Instance.GetAvaliableProducts().Count > 0 && GameController.Instance.SpecialOffers.IsOffersReceived());
            GameController.Instance.MyShop.ShowBankOffersPopUp(null, true);
            return UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
        }

        private static UIProductBase Pack(UIBankPopup bank, string key)
        {
            return bank.GetComponentsInChildren<UIProductBase>().Single(x => x.Origin.Key == key);
        }

        [Fact]
        public void TheBankListsTheCoinPacks_AndAnUnpaidPurchaseGivesNothing()
        {
            UIBankPopup bank = StartAndOpenBank();
            Assert.True(bank.IsWindowVisible());
            Assert.Equal(new[] { "500", "3 000", "7 000" }, bank.GetComponentsInChildren<UIProductBase>().Select(x => x.coinsTextElement.text));
            int coins = GameController.Instance.GetCoins();

            UIProductBase pack = Pack(bank, "coins_small");
            pack.GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFor(0.5f);

            Assert.Equal(coins, GameController.Instance.GetCoins());
            Assert.False(History.IsProductPurchased(pack.Origin));
        }

        // Paid, the pack's coins are given once, the purchase is kept and tracked; the store's report of the same
        // purchase again gives nothing, and the next start finds the purchase in the saves.
        [Fact]
        public void APaidPurchase_IsGivenOnce_AndKeptInTheHistory()
        {
            StandInStore.Paid = id => true;
            UIBankPopup bank = StartAndOpenBank();
            int coins = GameController.Instance.GetCoins();

            IAPMobileProduct product = (IAPMobileProduct)Pack(bank, "coins_medium").Origin;
            var log = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (condition, stack, type) => { lock (log) log.Add(condition); };
            Application.logMessageReceived += onLog;
            Pack(bank, "coins_medium").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => GameController.Instance.GetCoins() != coins);
            Application.logMessageReceived -= onLog;
            Assert.Equal(coins + 3000, GameController.Instance.GetCoins());
            Assert.Equal(1, History.GetPurchaseCount(product));
            // The purchase's handlers hear of it: the marketing tracker reports the new depositor.
            Assert.Contains("Adjust: event become_depositor", log);

            var again = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { product.MobileProductData }, null);
            ((IStoreListener)IapController.Instance.PaymentSystem).ProcessPurchase(again);
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 3000, GameController.Instance.GetCoins());

            EngineHost.Reset();
            Assert.Equal(1, History.GetPurchaseCount(product));
        }
   
        // The game server lists a special offer: its popup opens in the garden's queue and the main
        // window's sale notification shows it; buying it asks the store, which answers unpaid.
        [Fact]
        public void TheServersOfferOpensItsPopup_AndTheSaleNotificationShowsIt()
        {
            StartInGarden();
            var game = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            RunFramesUntil(() => UIMainController.Instance.HasWindow("CoinsSaleOfferPopupcoins_sale") && UIMainController.Instance.GetWindow("CoinsSaleOfferPopupcoins_sale").IsWindowVisible());
            var popup = UIMainController.Instance.GetWindow<UISpecialOfferPopup>("CoinsSaleOfferPopupcoins_sale");
            Assert.True(popup.IsWindowVisible());
            Assert.NotNull(game.notificationsPanel.saleNotificationContainer.GetComponentInChildren<UISaleNotificationElement>());
            Assert.True(History.IsOfferViewed(GameController.Instance.SpecialOffers.GetByKey("coins_sale")));

            int coins = GameController.Instance.GetCoins();
            popup.transform.Find("BuyButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins, GameController.Instance.GetCoins());
        }
   
        // A one-time offer paid: its coins are given once, and it is sold no more where it showed.
        [Fact]
        public void AOneTimeOfferPaid_IsGivenOnce_AndNoLongerOffered()
        {
            StandInStore.Paid = id => true;
            StartInGarden();
            RunFramesUntil(() => UIMainController.Instance.HasWindow("CoinsSaleOfferPopupcoins_sale"));
            SpecialOffer offer = GameController.Instance.SpecialOffers.GetByKey("coins_sale");
            Assert.True(offer.IsAvailableOnLocation(SpecialOfferLocation.Game));
            int coins = GameController.Instance.GetCoins();

            offer.Use();
            RunFramesUntil(() => GameController.Instance.GetCoins() != coins);
            EngineHost.RunFor(0.5f);

            Assert.Equal(coins + 6000, GameController.Instance.GetCoins());
            Assert.False(offer.IsAvailableOnLocation(SpecialOfferLocation.Game));
            Assert.Equal(1, History.Purchases.Single(x => x.ProductKey == "offer_coins_sale").OfferVersion);
        }

        // An offer lasts until its end time: then it is expired, once, and shown nowhere.
        [Fact]
        public void AnOfferEndsAtItsTime()
        {
            int now = DateTimeUtils.GetCurrentTime();
            SpecialOffer lasting = SpecialOffer.CreateSpecialOfferByJSON(SimpleJSON.JSONNode.Parse("{\"id\":\"a\",\"type\":\"store\",\"locations\":[\"Game\"],\"endTime\":" + (now + 3600) + "}"));
            SpecialOffer ended = SpecialOffer.CreateSpecialOfferByJSON(SimpleJSON.JSONNode.Parse("{\"id\":\"b\",\"type\":\"store\",\"locations\":[\"Game\"],\"endTime\":" + (now - 1) + "}"));

            Assert.False(lasting.CheckExpiredNow());
            Assert.InRange(lasting.GetSecondsLeft(), 3590, 3600);
            Assert.Equal(0, ended.GetSecondsLeft());
            Assert.True(ended.CheckExpiredNow());
            Assert.False(ended.CheckExpiredNow());
            Assert.True(ended.Expired);
        }
    }

    // The shop's trigger offers as the player's start joins them (with the game server's stand-in, which
    // lists the no-lives offer): a level quit on the last heart opens the no-lives offer, which sells
    // unlimited lives through the store; then the rules they rest on (the trigger, the countdown).
    public class TriggerOffersTests : GameStartFixture
    {
        private const string NoLivesPack = "NoLivesOfferPopupno_lives";

        public TriggerOffersTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        public override void Dispose()
        {
            StandInStore.Paid = null;
            base.Dispose();
        }

        // The start, until the offers are in, the store has started and the day's bonus has opened; the
        // start's dialogs closed; then a level, played with `hearts` hearts, quit from its quit window (as
        // the level's settings panel opens it).
        private static void QuitALevelWith(int hearts)
        {
            StartInGarden();
            RunFramesUntil(() => IapController.Instance.IsInitialized() && GameController.Instance.SpecialOffers.IsOffersReceived()
                && Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            foreach (BaseDialog dialog in Object.FindObjectsOfType<BaseDialog>().Where(x => x.IsOpened)) dialog.Close();
            GameController.Instance.AddHearts(hearts - GameController.Instance.GetHearts());
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            var quit = UIMainController.Instance.GetWindow<UIQuitMatch3Window>("QuitMatch3Window");
            quit.OpenWindow();
            quit.ButtonCloseAction();
        }

        // A level quit on the last heart, with no boosters, is the no-lives offer's trigger: back in
        // the garden the bank opens with the server's no-lives offer among its packs; bought (the store
        // paid), it gives an hour of unlimited lives, whose end the saves keep, and the trigger offers'
        // condition on unlimited lives turns.
        [Fact]
        public void ALevelQuitOnTheLastHeart_OpensTheNoLivesOffer_AndItsUnlimitedLivesCountDown()
        {
            StandInStore.Paid = id => true;
            QuitALevelWith(1);
            RunFramesUntil(() => UIMainController.Instance.GetWindow("BankPopup").IsWindowVisible() && UIMainController.Instance.HasWindow(NoLivesPack));
            Assert.Equal(0, GameController.Instance.GetHearts());
            var noLives = Json.Deserialize<ICondition>("{\"_type\":\"infLivesActive\",\"isActive\":0}");
            Assert.True(noLives.Valid());

            int boughtAt = DateTimeUtils.GetCurrentTime();
            UIMainController.Instance.GetWindow(NoLivesPack).transform.Find("BuyButton").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => GameController.Instance.GetTimeLeftNotLoseHearts() > 0);

            int end = MonoSingleton<StorageController>.Instance.Progress.InfiniteHeartsEndTime;
            int left = GameController.Instance.GetTimeLeftNotLoseHearts();
            int now = DateTimeUtils.GetCurrentTime();
            Assert.InRange(end, boughtAt + 3600, now + 3600);
            Assert.InRange(left, end - now, end - now + 1);
            Assert.False(GameController.Instance.CanSubstractHeart());
            Assert.False(noLives.Valid());
            Assert.Contains(MonoSingleton<StorageController>.Instance.IAPHistory.Purchases, x => x.ProductKey == "offer_no_lives");
        }

        // The trigger: a level quit with a heart left asks to try again, and no offer opens.
        [Fact]
        public void ALevelQuitWithAHeartLeft_OpensNoOffer()
        {
            QuitALevelWith(2);
            RunFramesUntil(() => UIMainController.Instance.HasWindow("TryLevelAgain") && UIMainController.Instance.GetWindow("TryLevelAgain").IsWindowVisible());
            EngineHost.RunFor(1f);
            Assert.Equal(1, GameController.Instance.GetHearts());
            Assert.False(UIMainController.Instance.GetWindow("BankPopup").IsWindowVisible());
        }
    }

    // The last chance offer (a special event of the game server's stand-in, from level 2), as the player's
    // start joins it: its start opens its dialog in the dialogs' queue, after the other events' of level 2,
    // with its product's coin price; too few coins open the bank, enough buy it: its coins taken once, its
    // lot (the puppy) unlocked, the offer ended and its dialog closed.
    public class LastChanceOfferTests : GameStartFixture
    {
        public LastChanceOfferTests()
        {
            StartGameServer();
        }

        [Fact]
        public void TheLastChanceOfferOpensFromLevel2_TooFewCoinsOpenTheBank_EnoughPayItsPrice()
        {
            StartWithEvents("DorberoIdIcon(Clone)");
            EventItem lastChance = GameController.Instance.SpecialEvents.GetSpecialItemById("last_chance");
            Assert.False(lastChance.Started);

            StorageController.Instance.Progress.Match3Level = 2;
            GameController.Instance.SpecialEvents.UpdateEvents();
            RunFramesUntil(() =>
            {
                foreach (BaseDialog other in Dialogs.GetDialogs().Where(x => x.nameId != "LastChanceOfferDialog")) other.Close();
                return Dialogs.IsDialogueOpened("LastChanceOfferDialog");
            });
            var dialog = Dialogs.GetDialogByName<BaseDialog>("LastChanceOfferDialog");
            Button buy = dialog.GetComponentInChildren<SpecialEvents.LastChance.LastChanceViewPurchace>().GetComponent<Button>();
            Assert.Equal("150", buy.transform.Find("Price").GetComponent<TMPro.TMP_Text>().text);

            int coins = GameController.Instance.GetCoins();
            Assert.True(coins < 150);
            buy.onClick.Invoke();
            RunFramesUntil(() => UIMainController.Instance.HasWindow("BankPopup") && UIMainController.Instance.GetWindow("BankPopup").IsWindowVisible());
            Assert.Equal(coins, GameController.Instance.GetCoins());

            // Enough coins buy it once: its price taken, its lot unlocked, the offer ended.
            ShopElement puppy = GameController.Instance.MagicBox.GetShopElementById("puppy");
            Assert.True(puppy.Locked);
            GameController.Instance.AddCoins(200);
            var log = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (condition, stack, type) => { lock (log) log.Add(condition); };
            Application.logMessageReceived += onLog;
            buy.onClick.Invoke();
            RunFramesUntil(() => !Dialogs.IsDialogueOpened("LastChanceOfferDialog"));
            Application.logMessageReceived -= onLog;
            buy.onClick.Invoke();
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.False(puppy.Locked);
            Assert.False(lastChance.IsAvailable());
            // Its analytics' handler sends the purchase.
            Assert.Contains(log, x => x.StartsWith("DevToDev: event ValentLastChancePurchase"));
        }
    }
}
