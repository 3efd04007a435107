// The last chance offer (a special event of the game server's stand-in, from level 2), as the player's start
// joins it: its start opens its dialog in the dialogs' queue, after the other events' of level 2, with its
// product's coin price; too few coins open the bank, enough buy it: its coins taken once, its lot (the
// puppy) unlocked, the offer ended and its dialog closed.
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Shop7Tests : GameStartFixture
    {
        public Shop7Tests()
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
