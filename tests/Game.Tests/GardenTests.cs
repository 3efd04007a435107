// The garden's jobs from the player's start: a building's skin bought from its lot in the customisation
// window (coins spent, the lot kept in the saves; too few coins open the bank), the plantation's plant
// unlocked by its story action, watered and harvested, its timer kept across a restart.
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Garden4Tests : GameStartFixture
    {
        public Garden4Tests()
        {
            // A building's skin lot and a fountain to wear it, beside the game's resources.
            string resourcesDir = OwnResources();
            Directory.CreateDirectory(Path.Combine(resourcesDir, "MagicBox"));
            File.WriteAllText(Path.Combine(resourcesDir, "MagicBox", "fountain_gold.json"),
                "{ \"id\": \"fountain_gold\", \"shopElementType\": 5, \"SaveId\": 7, \"elementName\": \"fountain\", \"SkinId\": \"gold\", \"prices\": [ { \"currencyType\": 0, \"value\": 300 } ] }");
            Directory.CreateDirectory(Path.Combine(resourcesDir, "Buildings"));
            File.WriteAllText(Path.Combine(resourcesDir, "Buildings", "fountain.json"),
                "{ \"components\": { \"Building\": { \"buildingName\": \"fountain\", \"_saveId\": 3, \"_customizable\": true, " +
                "\"_skinOptions\": [ { \"Id\": \"stone\", \"Name\": \"stone\", \"Purchased\": true }, { \"Id\": \"gold\", \"Name\": \"gold\" } ] } }, " +
                "\"children\": { \"Object\": { \"components\": { \"BuildingGameObject\": { \"buildingName\": \"fountain\" } } } } }");
            Directory.CreateDirectory(Path.Combine(resourcesDir, "Plantations"));
            File.WriteAllText(Path.Combine(resourcesDir, "Plantations", "FruitTree.json"),
                "{ \"components\": { \"Plantation\": { \"id\": \"FruitTree\", \"buildingName\": \"FruitTree\", \"plants\": [ \"Plant\" ] } }, " +
                "\"children\": { \"Plant\": { \"components\": { \"Plant\": { } } } } }");
            StartGameServer();
            StartInGarden();
            new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<CameraController>();
        }

        private static Building PlaceFountain()
        {
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Buildings/fountain"));
            return GameController.Instance.Locations.GetBuildingByName("fountain");
        }

        // The lot's icon clicked in the wardrobe: the camera goes to the building and the customisation
        // window opens on the skin for sale; accepting it buys it.
        private static UICustomizeBuildingWindow ClickLotAndAccept(ShopElement lot)
        {
            lot.OnIconSkinClick();
            EngineHost.RunFor(3f);
            UICustomizeBuildingWindow window = UIMainController.Instance.GetWindow<UICustomizeBuildingWindow>("CustomizeBuilding");
            Assert.True(window.IsWindowVisible());
            window.OnAcceptButtonClick();
            EngineHost.RunFor(1f);
            return window;
        }

        [Fact]
        public void ABuildingsSkinIsBoughtFromItsLotInTheCustomisationWindowAndKept()
        {
            Building fountain = PlaceFountain();
            ShopElement lot = GameController.Instance.MagicBox.GetShopElementById("fountain_gold");
            Assert.IsType<BuildingSkinCollectionElement>(lot);
            GameController.Instance.AddCoins(500);
            int coins = GameController.Instance.GetCoins();

            UICustomizeBuildingWindow window = ClickLotAndAccept(lot);

            Assert.False(window.IsWindowVisible());
            Assert.Equal(coins - 300, GameController.Instance.GetCoins());
            Assert.False(lot.Locked);
            Assert.Equal("gold", fountain.CurrentSkin);
            EngineHost.Reset();
            Assert.False(MonoSingleton<StorageController>.Instance.SavesData.CB.Items.Single(x => x.SaveId == 7).Locked);
        }

        [Fact]
        public void ALotIsBoughtOnceAndTooFewCoinsOpenTheBankInstead()
        {
            Building fountain = PlaceFountain();
            ShopElement lot = GameController.Instance.MagicBox.GetShopElementById("fountain_gold");
            GameController.Instance.TrySpendCoins(GameController.Instance.GetCoins());
            GameController.Instance.AddCoins(299);

            ClickLotAndAccept(lot);
            Assert.True(lot.Locked);
            Assert.Equal(299, GameController.Instance.GetCoins());
            Assert.True(UIMainController.Instance.GetWindow("BankPopup").IsWindowVisible());
            UIMainController.Instance.GetWindow("BankPopup").CloseWindow();

            GameController.Instance.AddCoins(301);
            ClickLotAndAccept(lot);
            Assert.Equal(300, GameController.Instance.GetCoins());
            // Owned, its icon shows it in the customisation window again, and wearing it costs nothing.
            fountain.TryUpdateCustomization(fountain.GetBuildingSkinOptionById("stone"));
            ClickLotAndAccept(lot);
            Assert.Equal(300, GameController.Instance.GetCoins());
            Assert.Equal("gold", fountain.CurrentSkin);
        }

        // The garden with its plantation as it loads.
        private static Plantation LoadPlantation()
        {
            ServerDay(0);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Plantations/FruitTree"));
            GameController.Instance.Plantation.Init();
            return GameController.Instance.Plantation.GetPlantationById("FruitTree");
        }

        // The server's clock moved on by some days: the plantation looks at its plants again.
        private static void ServerDay(int serverDays)
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", serverDays.ToString());
            GameServer.Instance.CheckServerForce();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            long day = DateTimeOffset.UtcNow.AddDays(serverDays).ToUnixTimeSeconds();
            while ((GameServer.Instance.GetServerTime().status != GameServerTimerStatus.Reliable || Math.Abs(GameServer.Instance.GetServerTime().value - day) > 60) && watch.Elapsed.TotalSeconds < 30)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(5);
            }
            GameController.Instance.Plantation.RefreshPlantations();
        }

        [Fact]
        public void APlantUnlockedByTheStoryIsWateredGrowsAndIsHarvestedForItsCoins()
        {
            Plantation plantation = LoadPlantation();
            PlantElement plant = GameController.Instance.MagicBox.GetPlantElementByName("FruitTree");
            Assert.True(plant.Locked);

            new Assets.Scripts.Actions.UnlockPlantationAction { plantationId = "FruitTree" }.Start();
            Assert.False(plant.Locked);
            Assert.Equal(PlantElement.PlantPourStatus.NeedWater, plant.currentPourState);

            GameController.Instance.Plantation.PourPlantation(plant, plantation);
            Assert.Equal(PlantElement.PlantPourStatus.BetweenPour, plant.currentPourState);
            EngineHost.RunFor(2f);
            Assert.Equal(Plantation.PlantationGrowingState.Growing, plantation.GrowingState);

            // Watered its count of times (an hour apart), it is harvested for its coins.
            ServerDay(1);
            Assert.Equal(PlantElement.PlantPourStatus.NeedWater, plant.currentPourState);
            GameController.Instance.Plantation.PourPlantation(plant, plantation);
            Assert.Equal(PlantElement.PlantPourStatus.GetReward, plant.currentPourState);
            int coins = GameController.Instance.GetCoins();
            GameController.Instance.Plantation.TakeReward(plant, plantation);
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
        }

        [Fact]
        public void APlantsTimerIsKeptAcrossARestart()
        {
            Plantation plantation = LoadPlantation();
            PlantElement plant = GameController.Instance.MagicBox.GetPlantElementByName("FruitTree");
            GameController.Instance.Plantation.UnlockPlantation(plant);
            GameController.Instance.Plantation.PourPlantation(plant, plantation);

            EngineHost.Reset();
            StartInGarden();
            LoadPlantation();
            plant = GameController.Instance.MagicBox.GetPlantElementByName("FruitTree");
            Assert.False(plant.Locked);
            Assert.Equal(1, plant.currentPourCount);
            Assert.Equal(PlantElement.PlantPourStatus.BetweenPour, plant.currentPourState);
            Assert.InRange(GameController.Instance.Plantation.GetRemainingTime(plant), 3500, 3600);

            ServerDay(1);
            Assert.Equal(PlantElement.PlantPourStatus.NeedWater, plant.currentPourState);
        }
    }
}
