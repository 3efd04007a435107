// The garden's story from the player's start: the garden's quest book (Resources/settings/quests.xml, named
// by the scene's settings) gives a new player the first quest on the journal's quests page; the stars won
// in a level pay for it; it plays its cutscene (a walk, the character dialog waiting for its accept button,
// the fountain built) and its finish cutscene pays its reward mail; the next quest follows and the progress
// is kept across a restart. Then the rule of a quest's price in stars.
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using GameManager;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Garden5Tests : GameStartFixture
    {
        private readonly string _resourcesDir = Path.Combine(Path.GetTempPath(), "garden5-resources-" + Guid.NewGuid().ToString("N"));

        public Garden5Tests()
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
}
