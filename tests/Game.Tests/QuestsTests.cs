// The quests' unlock condition on a lot of the garden's shop catalogue, as the game joins it: the
// condition read from its XML finds the lot in GameController.MagicBox (its data asset under
// Resources/MagicBox) and holds once the player owns the lot. A level won, through the current match-3
// type's manager, moves the player's level on and pays its coins, saved.
using System;
using System.IO;
using System.Xml;
using Assets.Scripts.Core;
using GameManager;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestsTests : GameStartFixture
    {
        public QuestsTests()
        {
            // One catalogue lot beside the game's resources.
            string resourcesDir = OwnResources();
            Directory.CreateDirectory(Path.Combine(resourcesDir, "MagicBox"));
            File.WriteAllText(Path.Combine(resourcesDir, "MagicBox", "fountain_gold.json"),
                "{ \"id\": \"fountain_gold\", \"SaveId\": 7, \"prices\": [ { \"currencyType\": 0, \"value\": 300 } ] }");
            StartInGarden();
        }


        private static UnlockQuestCondition Condition(string elementId)
        {
            var condition = new UnlockQuestCondition();
            using (XmlReader reader = XmlReader.Create(new StringReader("<condition elementId=\"" + elementId + "\" />")))
            {
                reader.Read();
                Assert.True(condition.ReadXml(reader));
            }
            return condition;
        }

        [Fact]
        public void AQuestUnlockedByALotWaitsUntilThePlayerOwnsIt()
        {
            UnlockQuestCondition condition = Condition("fountain_gold");
            Assert.False(condition.IsFullfilled());

            ShopElement lot = GameController.Instance.MagicBox.GetShopElementById("fountain_gold");
            Assert.NotNull(lot);
            Assert.Equal(300, lot.CostCoins);
            GameController.Instance.MyShop.UnlockElement(lot);

            Assert.True(condition.IsFullfilled());
            // A lot that the catalogue does not hold never unlocks the quest.
            Assert.False(Condition("no_such_lot").IsFullfilled());
        }

        [Fact]
        public void ALevelWonMovesThePlayerOnAndPaysItsCoinsButAReplayMovesNoFurther()
        {
            IMatch3Manager manager = Match3Module.CurrentMatch3Getter;
            int level = manager.GetMatch3Level();
            int coins = GameController.Instance.GetCoins();
            manager.Match3LevelStarted(true);

            manager.CompleteMatch3Level(new LevelFinishData(level, 0, 0, 0, 0, 40));

            Assert.Equal(level + 1, manager.GetMatch3Level());
            Assert.Equal(coins + 40, GameController.Instance.GetCoins());
            Assert.False(manager.IsMatch3LevelWasStarted());

            // A past level played again pays but does not move the player on.
            manager.CompleteMatch3Level(new LevelFinishData(level - 1, 0, 0, 0, 0, 10));
            Assert.Equal(level + 1, manager.GetMatch3Level());
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());

            // The progress is in the saves: the next start reads it.
            EngineHost.Reset();
            Assert.Equal(level + 1, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
        }
    }
}
