// The shop's piggy bank and subscriptions as the player's start joins them (with the game server's stand-in,
// which lists the piggy bank's event); then the rules they rest on (a purchase given once, the piggy bank's
// fill).
using System;
using System.Linq;
using Assets.Scripts.Core;
using Core.GameSubscription;
using Match3Engine;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PiggyBankAndSubscriptionsTests : GameStartFixture
    {
        public PiggyBankAndSubscriptionsTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        public override void Dispose()
        {
            StandInStore.Paid = null;
            base.Dispose();
        }


        // The start, until the piggy bank's event runs, the store has started and the day's bonus has opened;
        // the start's dialogs closed.
        private static PiggyBankEventItem StartWithPiggyBank()
        {
            StartInGarden();
            RunFramesUntil(() => GameController.Instance.SpecialEvents.GetFirstItem<PiggyBankEventItem>()?.Started == true && IapController.Instance.IsInitialized()
                && Dialogs.IsDialogueOpened(UIConstants.DIALOG_DAILY_BONUS));
            foreach (BaseDialog dialog in UnityEngine.Object.FindObjectsOfType<BaseDialog>().Where(x => x.IsOpened)) dialog.Close();
            EngineHost.RunFor(0.5f);
            return GameController.Instance.SpecialEvents.GetFirstItem<PiggyBankEventItem>();
        }

        private static void WinCurrentLevel()
        {
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            ReachTheGoals();
            EngineHost.Frame();
            SceneManager.LoadScene("GardenScene");
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && UIMainController.Instance.HasWindow("GameUI"));
            EngineHost.RunFor(0.5f);
        }

        private static UIPiggyBankPopup OpenPiggyBank()
        {
            UnityEngine.Object.FindObjectOfType<UIPiggyBankSpecialEventIcon>().GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.GetDialogByName<UIPiggyBankPopup>(UIConstants.POPUP_PIGGY_BANK)?.IsOpened == true);
            return Dialogs.GetDialogByName<UIPiggyBankPopup>(UIConstants.POPUP_PIGGY_BANK);
        }

        // A level won puts its coins into the piggy bank; its icon in the garden opens its popup,
        // which shows them; breaking it asks the store, which answers unpaid: nothing is given.
        [Fact]
        public void AWonLevelFillsThePiggyBank_AndItsIconOpensItsPopup()
        {
            PiggyBankEventItem piggyBank = StartWithPiggyBank();
            Assert.Equal(0, piggyBank.Balance);

            WinCurrentLevel();

            Assert.Equal(200, piggyBank.Balance);
            Assert.Equal("200", UnityEngine.Object.FindObjectOfType<UIPiggyBankSpecialEventIcon>().coinsInfo.text);
            UIPiggyBankPopup popup = OpenPiggyBank();
            Assert.Equal("200", popup.coinsText.text);
            Assert.False(popup.buyButton.interactable);

            piggyBank.Balance = 1000;
            popup.UpdateElements();
            int coins = GameController.Instance.GetCoins();
            popup.BuyButtonClick();
            UIMainController.Instance.GetWindow<UIPiggyBankConfirmPopup>(UIConstants.POPUP_PIGGY_BANK_CONFIRM).OnConfirmButtonAction();
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins, GameController.Instance.GetCoins());
            Assert.Equal(1000, piggyBank.Balance);
        }

        // Paid, breaking the piggy bank gives its coins once, keeps the purchase and empties it; the store's
        // report of the same purchase again gives nothing.
        [Fact]
        public void ThePiggyBankBroken_GivesItsCoinsOnce_AndIsEmptied()
        {
            StandInStore.Paid = id => true;
            PiggyBankEventItem piggyBank = StartWithPiggyBank();
            piggyBank.Balance = 1200;
            int coins = GameController.Instance.GetCoins();

            PiggyBankBuyIapEventPart part = piggyBank.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
            TXN_RESULT result = TXN_RESULT.Pending;
            part.BuyIapProduct((p, r) => result = r);
            RunFramesUntil(() => result != TXN_RESULT.Pending);

            Assert.Equal(TXN_RESULT.Completed, result);
            Assert.Equal(coins + 1200, GameController.Instance.GetCoins());
            Assert.Equal(0, piggyBank.Balance);
            Assert.Equal(1, MonoSingleton<StorageController>.Instance.IAPHistory.GetPurchaseCount(part.IapProduct));

            var product = (IAPMobileProduct)part.IapProduct;
            var again = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { product.MobileProductData }, null);
            ((IStoreListener)IapController.Instance.PaymentSystem).ProcessPurchase(again);
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 1200, GameController.Instance.GetCoins());
            Assert.DoesNotContain(IapController.Instance.GetAvaliableProducts(), x => x.Key == "piggy_bank");
        }

        // The fill: a level's coins times the active buy part's multiplier, up to the top, only while the
        // event runs; kept in the event's save.
        [Fact]
        public void ThePiggyBankFills_UpToItsTop_WhileItRuns()
        {
            PiggyBankEventItem piggyBank = StartWithPiggyBank();
            var won = new LevelCompletedEventArgs { eventType = GameEventType.LevelCompleted, id = 1, isCompleted = true, type = new Match3LevelType { match3Type = Match3Type.Default } };
            piggyBank.Balance = 2900;
            Assert.False(piggyBank.IsFull);
            GameController.Instance.RaiseEvent(won);
            Assert.Equal(3000, piggyBank.Balance);
            Assert.True(piggyBank.IsFull);

            GameController.Instance.SpecialEvents.UpdateEvents();
            Assert.Equal(3000, MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents.GetOrCreateById("piggy_bank").progress);

            piggyBank.Balance = 0;
            piggyBank.EndEvent();
            GameController.Instance.RaiseEvent(won);
            Assert.Equal(0, piggyBank.Balance);
        }

        private static SubscriptionEvent Subscription => (SubscriptionEvent)GameController.Instance.SpecialEvents.GetSpecialItemById("subscription");

        private static SubscriptionRewardDialog OpenedSubscriptionReward()
        {
            RunFramesUntil(() => Dialogs.GetDialogByName<SubscriptionRewardDialog>("SubscriptionRewardDialog")?.IsOpened == true);
            return Dialogs.GetDialogByName<SubscriptionRewardDialog>("SubscriptionRewardDialog");
        }

        private static TXN_RESULT BuySubscription()
        {
            TXN_RESULT result = TXN_RESULT.Pending;
            IapController.Instance.BuyProductID(IapController.Instance.ProductsStorage.GetItemByProductKey("subscription_month"), (p, r) => result = r);
            RunFramesUntil(() => result != TXN_RESULT.Pending);
            return result;
        }

        // A subscription bought (the store paid) starts its event, whose reward dialog opens by
        // itself and gives its coins; the same day it gives nothing more.
        [Fact]
        public void AnActiveSubscription_GivesItsRewardOnceADay()
        {
            StandInStore.Paid = id => true;
            StartWithPiggyBank();
            Assert.False(Subscription.Started);

            Assert.Equal(TXN_RESULT.Completed, BuySubscription());
            int coins = GameController.Instance.GetCoins();
            GameController.Instance.SpecialEvents.UpdateEvents();
            Assert.True(Subscription.Started);
            OpenedSubscriptionReward().transform.Find("AcceptButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 300, GameController.Instance.GetCoins());
            Assert.NotEqual(true, Dialogs.GetDialogByName<SubscriptionRewardDialog>("SubscriptionRewardDialog")?.IsOpened);

            GameController.Instance.SpecialEvents.UpdateEvents();
            EngineHost.RunFor(0.5f);
            Assert.NotEqual(true, Dialogs.GetDialogByName<SubscriptionRewardDialog>("SubscriptionRewardDialog")?.IsOpened);
            Assert.Equal(coins + 300, GameController.Instance.GetCoins());
        }

        // Unpaid, the subscription is not active: its event does not run and gives nothing. Paid, each new
        // day (the saved day of the last reward is the day before) gives the reward again.
        [Fact]
        public void ASubscription_IsActiveOnlyPaid_AndRewardsEachNewDay()
        {
            StartWithPiggyBank();
            Assert.NotEqual(TXN_RESULT.Completed, BuySubscription());
            GameController.Instance.SpecialEvents.UpdateEvents();
            Assert.False(SubscriptionMainManager.Instance.SubscriptionPurchased());
            Assert.False(Subscription.Started);

            StandInStore.Paid = id => true;
            BuySubscription();
            int coins = GameController.Instance.GetCoins();
            GameController.Instance.SpecialEvents.UpdateEvents();
            OpenedSubscriptionReward().OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);

            SpecialEventSaveItem save = MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents.GetOrCreateById("subscription");
            save.progress -= 1;
            Subscription.ApplyData(save);
            GameController.Instance.SpecialEvents.UpdateEvents();
            OpenedSubscriptionReward().OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
            Assert.Equal(coins + 600, GameController.Instance.GetCoins());
        }

        // The subscription's promo opens beside the dialog its event names (the piggy bank's popup); its
        // accept opens the subscription's offer, whose buying asks the store.
        [Fact]
        public void TheSubscriptionsPromo_OpensItsOffer()
        {
            StartWithPiggyBank();
            OpenPiggyBank();
            RunFramesUntil(() => Dialogs.GetDialogByName<SubscriptionsPromoPart>("SubscriptionsPromoDialog")?.IsOpened == true);

            Dialogs.GetDialogByName<SubscriptionsPromoPart>("SubscriptionsPromoDialog").OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
            SubscriptionsDialog offer = Dialogs.GetDialogByName<SubscriptionsDialog>(UIConstants.DIALOG_SUBSCRIPTION_MAIN);
            Assert.True(offer.IsOpened);
            offer.OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
            Assert.True(offer.IsOpened);
            Assert.False(SubscriptionMainManager.Instance.SubscriptionPurchased());
        }
    }
}
