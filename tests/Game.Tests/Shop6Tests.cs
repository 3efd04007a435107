// The shop's trigger offers as the player's start joins them (with the game server's stand-in, which
// lists the no-lives offer): a level quit on the last heart opens the no-lives offer, which sells
// unlimited lives through the store; then the rules they rest on (the trigger, the countdown).
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using Match3Engine;
using TriggerOffers;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Shop6Tests : GameStartFixture
    {
        private const string NoLivesPack = "NoLivesOfferPopupno_lives";

        public Shop6Tests() : base(match3Scene: true)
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

        // Job 3: a level quit on the last heart, with no boosters, is the no-lives offer's trigger: back in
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
}
