// The garden from the player's start: its skins and plantation, its quests, its passers and animals.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using CharacterSystem;
using GameManager;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The garden's jobs from the player's start: a building's skin bought from its lot in the customisation
    // window (coins spent, the lot kept in the saves; too few coins open the bank), the plantation's plant
    // unlocked by its story action, watered and harvested, its timer kept across a restart.
    public class GardenSkinsAndPlantationTests : GameStartFixture
    {
        public GardenSkinsAndPlantationTests()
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
            // The reward cells' bundle (base_ui) listed among those that ship, so a reward window shows its cells.
            File.Delete(Path.Combine(resourcesDir, "StreamingAssetsBundleList.json"));
            File.WriteAllText(Path.Combine(resourcesDir, "StreamingAssetsBundleList.json"),
                "{ \"versions\": [ { \"name\": \"events_ui\", \"version\": 1 }, { \"name\": \"calendar\", \"version\": 1 }, { \"name\": \"base_ui\", \"version\": 1 } ] }");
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
                EngineHost.RunFor(EngineHost.FrameTime);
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

        // The plantation's crafted boosters window, closed and opened again with new rewards (the window is
        // kept), shows only the new reward's cell.
        [Fact]
        public void TheCraftedBoostersWindowOpenedAgainShowsOnlyItsNewRewards()
        {
            var popup = UIMainController.Instance.GetWindow<UICraftedBoostersPopUp>(UIConstants.POPUP_CRAFTED_BOSTERS);
            popup.SetData(new List<BaseReward> { BaseReward.CreateRewardByType(RewardType.Coins, 10) });
            popup.OpenWindow();
            EngineHost.RunFor(1f);
            Assert.Equal(1, popup.rewardsRoot.childCount);
            popup.CloseWindow();
            EngineHost.RunFor(1f);

            popup.SetData(new List<BaseReward> { BaseReward.CreateRewardByType(RewardType.Coins, 20) });
            popup.OpenWindow();
            EngineHost.RunFor(1f);
            Assert.True(popup.IsWindowVisible());
            Assert.Equal(1, popup.rewardsRoot.childCount);
        }
    }

    // The garden's story from the player's start: the garden's quest book (Resources/settings/quests.xml,
    // named by the scene's settings) gives a new player the first quest on the journal's quests page; the
    // stars won in a level pay for it; it plays its cutscene (a walk, the character dialog waiting for its
    // accept button, the fountain built) and its finish cutscene pays its reward mail; the next quest follows
    // and the progress is kept across a restart. Then the rule of a quest's price in stars.
    public class GardenQuestsTests : GameStartFixture
    {
        private readonly string _resourcesDir = Path.Combine(Path.GetTempPath(), "garden5-resources-" + Guid.NewGuid().ToString("N"));

        public GardenQuestsTests()
        {
            // The game's own resources, with a fountain for the first quest's cutscene to build.
            string resources = Path.Combine(FindTop(), "Resources");
            Directory.CreateDirectory(_resourcesDir);
            foreach (string entry in Directory.GetFileSystemEntries(resources))
            {
                string link = Path.Combine(_resourcesDir, Path.GetFileName(entry));
                if (Directory.Exists(entry)) Directory.CreateSymbolicLink(link, entry);
                else File.CreateSymbolicLink(link, entry);
            }
            Directory.CreateDirectory(Path.Combine(_resourcesDir, "Buildings"));
            File.WriteAllText(Path.Combine(_resourcesDir, "Buildings", "fountain.json"),
                "{ \"components\": { \"Building\": { \"buildingName\": \"fountain\", \"_saveId\": 3, \"_customizable\": true } }, " +
                "\"children\": { \"Object\": { \"components\": { \"BuildingGameObject\": { \"buildingName\": \"fountain\" } } } } }");
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", _resourcesDir);
            StartInGarden();
        }

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", null);
            if (Directory.Exists(_resourcesDir)) Directory.Delete(_resourcesDir, true);
        }

        private static string FindTop()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
            }
            throw new InvalidOperationException("Game.csproj not found");
        }

        private static void WinLevelForStars(int stars)
        {
            IMatch3Manager manager = Match3Module.CurrentMatch3Getter;
            manager.CompleteMatch3Level(new LevelFinishData(manager.GetMatch3Level(), 0, 0, 0, 0, 0) { addKeys = stars });
        }

        // The journal opened from the garden's main window: its quests page.
        private static UIQuestElement[] OpenQuestsPage()
        {
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
            EngineHost.RunFor(0.5f);
            return ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL)
                .questsContainer.GetAllAvailableQuests().ToArray();
        }

        private static void ClickStart(UIQuestElement element)
        {
            element.transform.Find("_startButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
            UIMainController.Instance.GetWindow<ConfirmUnlockQuestByKeysPopup>("ConfirmUnlockQuestByKeysPopup").OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
        }

        [Fact]
        public void TheFirstQuestIsPaidWithStarsPlaysItsCutscenePaysItsRewardAndTheNextFollowsAfterARestart()
        {
            Building fountain = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Buildings/fountain")).GetComponent<Building>();
            UIQuestElement first = Assert.Single(OpenQuestsPage());
            Assert.Equal("q_fountain", first.GetQuest().Id);

            WinLevelForStars(1);
            int coins = GameController.Instance.GetCoins();
            ClickStart(first);

            Assert.Equal(0, GameController.Instance.GetStars());
            var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>(UIConstants.DIALOG_CHARACTER_DIALOGUE);
            Assert.True(dialog.goSkipButton.activeSelf);
            Assert.NotEqual("built", fountain.CurrentSkin);
            dialog.OnAcceptedButtonClick();
            EngineHost.RunFor(1f);

            Assert.Equal("built", fountain.CurrentSkin);
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.Equal(Quest.State.Complete, MonoSingleton<QuestSystem>.Instance.GetQuestByName("q_fountain").Status);

            EngineHost.Reset();
            StartInGarden();
            Assert.True(MonoSingleton<QuestSystem>.Instance.IsQuestComplete("q_fountain"));
            Assert.Equal("q_bench", Assert.Single(OpenQuestsPage()).GetQuest().Id);
        }

        [Fact]
        public void AQuestCostsItsPriceInStarsAndTooFewStarsTakeNothing()
        {
            WinLevelForStars(1);
            ClickStart(Assert.Single(OpenQuestsPage()));
            UIQuestElement bench = Assert.Single(OpenQuestsPage());
            Assert.Equal(2, bench.GetQuest().PriceStars);

            WinLevelForStars(1);
            ClickStart(bench);
            Assert.Equal(1, GameController.Instance.GetStars());
            Assert.Equal(Quest.State.Available, bench.GetQuest().Status);

            WinLevelForStars(2);
            ClickStart(bench);
            Assert.Equal(1, GameController.Instance.GetStars());
            Assert.Equal(Quest.State.Complete, bench.GetQuest().Status);
        }
    }

    // The town's life from the player's start: as the garden loads, the passers' controller reads the scene's
    // passer database (Resources/settings/Passers.json) and sends its passer out at its spawn point; the
    // passer's idle (Resources/settings/GardenerWalk.json, a GoToSlowDownAndDeleteAction) walks it over the
    // zone's waypoints (Resources/settings/WaypointPathfinderData.json, found by A*) to the exit, where it
    // leaves, and the controller sends it out again. A quest's button asks to confirm its unlock with keys
    // (ConfirmUnlockQuestByKeysPopup): declined, it takes nothing; accepted, it costs the quest's keys (the
    // stars; too few refuse, see GardenQuestsTests).
    public class GardenPassersTests : GameStartFixture
    {
        public GardenPassersTests()
        {
            StartInGarden();
        }

        private static BaseCharacter Gardener()
        {
            return GameController.Instance.Characters.GetCharacterByName("Gardener");
        }

        [Fact]
        public void APasserWalksTheWaypointsToTheExitLeavesAndIsSentOutAgain()
        {
            // The garden's zone, as the scene places it: its waypoints are the shipped data.
            new GameObject("GardenZone").AddComponent<WaypointPathfinder>();

            RunFramesUntil(() => Gardener() != null);
            BaseCharacter passer = Gardener();
            Assert.NotNull(passer);
            Assert.True(passer.CharacterAI.isOutsideCharacter);
            Assert.Equal(0f, Vector3.Distance(Vector3.zero, passer.transform.position), 2);

            // Its way goes by the fountain's waypoint (5, 0, 4), not straight along z = 0, and ends at the exit.
            float farthestZ = 0f;
            Vector3 last = passer.transform.position;
            RunFramesUntil(() =>
            {
                if (passer == null) return true;
                last = passer.transform.position;
                farthestZ = Mathf.Max(farthestZ, last.z);
                return false;
            });
            Assert.True(passer == null);
            Assert.InRange(farthestZ, 3.9f, 4.1f);
            Assert.Equal(0f, Vector3.Distance(new Vector3(10f, 0f, 0f), last), 1);

            RunFramesUntil(() => Gardener() != null);
            Assert.NotNull(Gardener());
        }
    
        [Fact]
        public void AQuestsButtonAsksToUnlockItWithKeysDeclinedItTakesNothingAcceptedItCostsTheKeys()
        {
            IMatch3Manager manager = Match3Module.CurrentMatch3Getter;
            manager.CompleteMatch3Level(new LevelFinishData(manager.GetMatch3Level(), 0, 0, 0, 0, 0) { addKeys = 2 });
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
            EngineHost.RunFor(0.5f);
            UIQuestElement element = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL)
                .questsContainer.GetAllAvailableQuests().First();
            Quest quest = element.GetQuest();
            var popup = UIMainController.Instance.GetWindow<ConfirmUnlockQuestByKeysPopup>("ConfirmUnlockQuestByKeysPopup");

            element.OnStartButtonClick();
            EngineHost.Frame();
            Assert.True(popup.gameObject.activeSelf);
            popup.OnDeclineButtonClick();
            EngineHost.Frame();
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(2, GameController.Instance.GetStars());
            Assert.Equal(Quest.State.Available, quest.Status);

            element.OnStartButtonClick();
            EngineHost.Frame();
            popup.OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
            Assert.Equal(2 - quest.PriceStars, GameController.Instance.GetStars());
            Assert.NotEqual(Quest.State.Available, quest.Status);
        }
    }

    // The town's animals from the player's start: as the garden loads, the animals' controller sends the
    // scene's animals (Resources/Scenes/GardenScene.json) out on their ways: the hedgehog walks from its
    // start point over its waypoints, pausing where its waypoint says, and leaves at the last; the controller
    // sends it out again. A pet got (a reward that gives it) shows its reward icon over it on the garden's
    // main window; the icon clicked pays the pet's coins once, in the pet reward popup, and goes. The story's
    // idle lines show in the bubble over their character, one after the other, and a location's shadow is
    // hidden and shown again. A pet's active skin is the one shown: with none shown, it names none.
    public class GardenAnimalsTests : GameStartFixture
    {
        public GardenAnimalsTests()
        {
            StartInGarden();
        }

        private static WaypointsMovementAI Hedgehog()
        {
            foreach (WaypointsMovementAI animal in Object.FindObjectsOfType<WaypointsMovementAI>())
            {
                if (animal.animalName == "Hedgehog") return animal;
            }
            return null;
        }

        [Fact]
        public void AnAnimalWalksBetweenItsWaypointsPausesLeavesAtTheLastAndIsSentOutAgain()
        {
            RunFramesUntil(() => Hedgehog() != null);
            WaypointsMovementAI hedgehog = Hedgehog();
            Assert.NotNull(hedgehog);
            Assert.Equal("Hedgehog", hedgehog.transform.parent.name);
            Assert.Equal(0f, Vector3.Distance(new Vector3(2f, 0f, -3f), hedgehog.transform.position), 1);

            // It reaches the first waypoint (5, 0, 2), stays there for its pause, then goes on to (8, 0, -3).
            RunFramesUntil(() => Vector3.Distance(new Vector3(5f, 0f, 2f), hedgehog.transform.position) < 0.2f);
            float pauseStart = Time.time;
            RunFramesUntil(() => Vector3.Distance(new Vector3(5f, 0f, 2f), hedgehog.transform.position) > 0.3f);
            Assert.True(Time.time - pauseStart >= 0.9f);
            Vector3 last = hedgehog.transform.position;
            RunFramesUntil(() =>
            {
                if (hedgehog == null) return true;
                last = hedgehog.transform.position;
                return false;
            });
            Assert.True(hedgehog == null);
            Assert.True(Vector3.Distance(new Vector3(8f, 0f, -3f), last) < 0.5f);

            RunFramesUntil(() => Hedgehog() != null);
            Assert.NotNull(Hedgehog());
        }
    
        [Fact]
        public void APetsRewardIconPaysItsCoinsOnceAndGoes()
        {
            new SimpleAnimalReward("Puppy").ReceiveReward();
            EngineHost.Frame();
            Transform icons = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").charactersIconsContainer.iconsRoot;
            Assert.Equal(1, icons.childCount);
            UICharacterIconGetRewardState icon = icons.GetChild(0).GetComponent<UICharacterIconGetRewardState>();
            Assert.Same(GameController.Instance.Characters.GetCharacterByName("Puppy").transform, icon.Target);
            int coins = GameController.Instance.GetCoins();

            icon.GetComponent<Button>().onClick.Invoke();
            EngineHost.Frame();
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.True(UIMainController.Instance.GetWindow<UIPetRewardPopup>(UIConstants.WINDOW_PET_REWARD).gameObject.activeSelf);
            Assert.True(icon == null);
            Assert.Equal(0, icons.childCount);
        }
    
        [Fact]
        public void APetsActiveSkinIsTheOneShown_WithNoneShownItNamesNone()
        {
            new SimpleAnimalReward("Puppy").ReceiveReward();
            BaseCharacter puppy = GameController.Instance.Characters.GetCharacterByName("Puppy");
            puppy.Skins = new List<GameObject>();
            foreach (string name in new[] { "Collar", "Bow" })
            {
                var skin = new GameObject(name);
                skin.AddComponent<SkinnedMeshRenderer>();
                skin.transform.SetParent(puppy.transform, false);
                puppy.Skins.Add(skin);
            }
            puppy.SetCharacterSkin("Collar");
            Assert.Equal("Collar", puppy.GetActiveSkinName());
            puppy.Skins[0].SetActive(false);
            Assert.Equal(string.Empty, puppy.GetActiveSkinName());
        }

        [Fact]
        public void TheStorysIdleLinesShowInTheCharactersBubbleAndALocationsShadowIsHiddenAndShown()
        {
            new SimpleAnimalReward("Puppy").ReceiveReward();
            var idle = ScriptableObject.CreateInstance<Assets.Scripts.Actions.ShowIdleTextAction>();
            idle.characterName = "Puppy";
            idle.bubble.bubbleTexts = new System.Collections.Generic.List<Assets.Scripts.Actions.BubbleStructContent>
            {
                new Assets.Scripts.Actions.BubbleStructContent { key = "Woof", duration = 1f },
                new Assets.Scripts.Actions.BubbleStructContent { key = "Wag", duration = 1f }
            };
            UIDialogueBubble bubble = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").dialogueBubble;
            idle.Start();
            Assert.Equal("Woof", bubble.transform.Find("_text").GetComponent<TMPro.TMP_Text>().text);
            Assert.Same(GameController.Instance.Characters.GetCharacterByName("Puppy"), bubble.AttachedCharacter);
            RunFramesUntil(() => { idle.Update(); return idle.CurrentState == ScActionBase.State.Completed; });
            Assert.Equal("Wag", bubble.transform.Find("_text").GetComponent<TMPro.TMP_Text>().text);

            var shadow = new GameObject("Location2Shadow");
            var action = ScriptableObject.CreateInstance<Assets.Scripts.Actions.LocationShadowAction>();
            action.locationName = "Location2Shadow";
            action.Start();
            Assert.False(shadow.activeSelf);
            action.side = true;
            action.Start();
            Assert.True(shadow.activeSelf);
        }
    }
}
