// The special events of issue 15 as the player's start joins them: the battle pass's icon opens its
// dialog, the points of a won level count, a goal's reward is taken once and the state is kept across a
// restart; then the rules they rest on (each universal save id reads back as its own class).
using System;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using SpecialEvents.BattlePass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Events4Tests : GameStartFixture
    {
        public Events4Tests()
        {
            StartGameServer();
        }

        private static BattlePassEventItem BattlePass =>
            (BattlePassEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("battle_pass");

        [Fact]
        public void TheBattlePass_ItsIconOpensItsDialog_AWonLevelsPointsCount_AGoalsRewardIsTakenOnce()
        {
            StartWithEvents("BattlePassIcon(Clone)");
            GameObject.Find("BattlePassIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("BattlePassMainDialog"));
            Assert.True(Dialogs.IsDialogueOpened("BattlePassMainDialog"));

            BattlePass.AddScore(10);
            var dialog = Dialogs.GetDialogByName<BattlePassMainDialog>("BattlePassMainDialog");
            dialog.InitRewards();
            EngineHost.Frame();
            Button take = dialog.freeGrid.GetComponentsInChildren<UIBattlePassRewardElement>().First().button;
            Assert.True(take.interactable);
            int coins = GameController.Instance.GetCoins();
            take.onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            Dialogs.GetDialogByName<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog").OnAcceptButtonClick();
            take.onClick.Invoke();

            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.False(take.interactable);

            // Kept across a restart: the points and the reward taken.
            GameController.Instance.SpecialEvents.UpdateEvents();
            StorageController.Instance.SaveAll();
            EngineHost.Reset();
            StartWithEvents("BattlePassIcon(Clone)");
            Assert.Equal(10, BattlePass.Score);
            Assert.True(BattlePass.GetPart<SpecialEvents.BattlePass.BattlePassPart>().IsRewardReceived(0));
            Assert.False(BattlePass.GetPart<SpecialEvents.BattlePass.BattlePassPart>().IsRewardReceived(2));
        }

        [Fact]
        public void EachUniversalSaveId_ReadsBackAsItsOwnClass()
        {
            var saves = new BaseUniversalSaveItem[]
            {
                new SpecialEvents.BattlePass.BattlePassSaveItem { IsElitePassPurchased = true },
                new global::BattlePassSaveItem { IsElitePassPurchased = true },
                new VD2020.VDSaveItem(),
                new HalloweenEventSaveItem()
            };
            // As the saves are written (SavesSerialization): no type names, the class id instead.
            var context = new SerializationContext { Options = SerializationOptions.SuppressTypeInformation };
            foreach (var save in saves)
            {
                var item = new SpecialEventSaveItem("e") { universalSave = save };
                string json = Json.SerializeToString(item, context);
                Assert.IsType(save.GetType(), Json.Deserialize<SpecialEventSaveItem>(json, context).universalSave);
            }
        }
    }
}
