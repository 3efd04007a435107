// The special events of issue 15 (Halloween) as the player's start joins them: the event's icon opens its
// start dialog, the character chosen plays a level whose Halloween items count as points, the points buy
// the event shop's lots once each and the state is kept across a restart; then the rule the shop rests on
// (the last lot gives the main prize, once).
using System.Linq;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Events6Tests : GameStartFixture
    {
        public Events6Tests() : base(match3Scene: true)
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
}
