// The shop as the player's start joins it: the bank (window BankPopup) lists the coin packs of
// Resources/IAPSettings and sells them through the store, the special offers come from the game
// server's stand-in; then the rules they rest on (a purchase given once, an offer's end, ...).
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Shop4Tests : GameStartFixture
    {
        public Shop4Tests()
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
}
