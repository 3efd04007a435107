// The board's pieces as a level's file sets them, from the game's start: ice and a block of two hits take a blast
// each and stay, a digger and a lifebuoy of two hits take a hit a blast, diggers in a line stand with their
// borders joined, hold their place over an emptied slot and break one by one, a locked chip neither swaps nor
// falls; the level's file picked through the levels' scheme for the player's A/B group, with its difficulty's
// fruit chances, a variant picked at random kept from the pre-level window to the level; an event's chips take the
// slots of the fruits they replace.
using System.IO;
using System.Linq;
using Match3Engine;
using Match3Engine.Abilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BoardMechanicsTests : GameStartFixture
    {
        public BoardMechanicsTests() : base(match3Scene: true)
        {
        }

        // Level 902 of the test's own, rows from the top: a lifebuoy of two hits over the top row's 1, a lock
        // over the middle row's 4, a digger of two hits beside it, ice and a block of two hits over the bottom
        // row's 3 and 4.
        private const string Field902 = @"{""LevelId"": ""st902"", ""LevelNumber"": 902, ""Match3Type"": ""Default"",
 ""fruits"": [{""num"": 1, ""probability"": 1}, {""num"": 2, ""probability"": 1}, {""num"": 3, ""probability"": 1}, {""num"": 4, ""probability"": 1}],
 ""goal1"": {""id"": 1, ""count"": 50},
 ""lines"": [{""cells"": [{""chip"": 3}, {""chip"": 4}, {""chip"": 4}, {""chip"": 1, ""ability"": ""Lifebuoy"", ""power"": 2}]},
  {""cells"": [{""chip"": 4, ""ability"": ""LockAbility"", ""power"": 1}, {""element"": ""DiggerElement"", ""power"": 2}, {""chip"": 2}, {""chip"": 3}]},
  {""cells"": [{""chip"": 1}, {""chip"": 3, ""ability"": ""Ice"", ""power"": 2}, {""chip"": 4, ""ability"": ""Block"", ""power"": 2}, {""chip"": 2}]}]}";

        // Level 903: three diggers in a line (powers 1, 3 and 2) over a row of fruits.
        private const string Field903 = @"{""LevelId"": ""st903"", ""LevelNumber"": 903, ""Match3Type"": ""Default"",
 ""fruits"": [{""num"": 1, ""probability"": 1}, {""num"": 2, ""probability"": 1}], ""goal1"": {""id"": 1, ""count"": 50},
 ""lines"": [{""cells"": [{""element"": ""DiggerElement"", ""power"": 1}, {""element"": ""DiggerElement"", ""power"": 3}, {""element"": ""DiggerElement"", ""power"": 2}]},
  {""cells"": [{""chip"": 1}, {""chip"": 2}, {""chip"": 1}]}]}";

        // A file put among the levels of the test's own resources, whose levels' folder is first made the
        // test's own (links to the game's levels), so the game's folder stays as it ships.
        private void ShipFile(string name, string text)
        {
            string levels = Path.Combine(OwnResources(), "Match3Module", "Levels");
            string shipped = new DirectoryInfo(levels).LinkTarget;
            if (shipped != null)
            {
                Directory.Delete(levels);
                foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
                {
                    string link = Path.Combine(levels, Path.GetRelativePath(shipped, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(link));
                    File.CreateSymbolicLink(link, file);
                }
            }
            File.Delete(Path.Combine(levels, name));
            File.WriteAllText(Path.Combine(levels, name), text);
        }

        private void ShipLevel(string name, string field, string dcs = null)
        {
            ShipFile("Default/" + name + ".json", "{\"fieldData\": \"Match3Module/Levels/Default/" + field + "\", \"steps\": 20"
                + (dcs == null ? "" : ", \"dcsData\": \"Match3Module/Levels/Default/" + name + "_dcs\"") + "}");
            if (dcs != null) ShipFile("Default/" + name + "_dcs.json", dcs);
        }

        private static FieldAssistant StartLevel(int level)
        {
            LevelLoadController.CurrentLevel = level;
            SceneLoader.Instance.TryStartMatch3();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.logic != null && SessionAssistant.Instance.CanIWait());
            return FieldAssistant.Instance;
        }

        private FieldAssistant StartLevel902()
        {
            ShipLevel("st902", "st902_field");
            ShipFile("Default/st902_field.json", Field902);
            StartGame();
            return StartLevel(902);
        }

        [Fact]
        public void IceAndABlockOfTwoHitsTakeABlastEachAndStay()
        {
            FieldAssistant field = StartLevel902();
            Ice ice = field.GetSlot(1, 0).GetChip().GetChild<Ice>();
            Block block = field.GetSlot(2, 0).GetChip().GetChild<Block>();

            Assert.True(BoostManager.Instance.ExplodeSlot(ice.GetSlot()));
            Assert.True(BoostManager.Instance.ExplodeSlot(block.GetSlot()));

            Assert.Equal(1, ice.Power);
            Assert.Equal(1, block.Power);
            Assert.Same(ice, field.GetSlot(1, 0).GetChip().GetChild<Ice>());
        }

        [Fact]
        public void ADiggerAndALifebuoyOfTwoHitsTakeAHitABlastAndTheDiggerBreaksAtTheSecond()
        {
            FieldAssistant field = StartLevel902();
            DiggerElement digger = field.GetSlot(1, 1).GetChip<DiggerElement>();
            Lifebuoy lifebuoy = field.GetSlot(3, 2).GetChip().GetChild<Lifebuoy>();
            Assert.Equal(1, lifebuoy.GetColorId());

            Assert.True(BoostManager.Instance.ExplodeSlot(digger.parentSlot));
            Assert.True(BoostManager.Instance.ExplodeSlot(lifebuoy.GetSlot()));
            Assert.Equal(1, digger.Power);
            Assert.Equal(1, lifebuoy.Power);

            Assert.True(BoostManager.Instance.ExplodeSlot(digger.parentSlot));
            Assert.DoesNotContain(digger, field.allChips);
        }

        [Fact]
        public void ThreeDiggersInALineJoinTheirBordersHoldTheirPlaceAndOneBreaksBesideTheOthers()
        {
            ShipLevel("st903", "st903_field");
            ShipFile("Default/st903_field.json", Field903);
            StartGame();
            FieldAssistant field = StartLevel(903);
            DiggerElement[] diggers = Enumerable.Range(0, 3).Select(x => field.GetSlot(x, 1).GetChip<DiggerElement>()).ToArray();
            Assert.DoesNotContain(null, diggers);
            // The middle one's tile: an edge (true) where no digger stands beside it, none between diggers.
            BorderedTile tile = diggers[1].GetComponentInChildren<BorderedTile>();
            Assert.Equal(new[] { false, true, false }, new[] { 0x10, 0x20, 0x40 }.Select(x => tile.Env[x]));

            Assert.True(BoostManager.Instance.ExplodeSlot(field.GetSlot(1, 0)));
            EngineHost.RunFor(0.5f);
            Assert.Same(diggers[1], field.GetSlot(1, 1).GetChip());

            Assert.True(BoostManager.Instance.ExplodeSlot(diggers[0].parentSlot));
            Assert.DoesNotContain(diggers[0], field.allChips);
            Assert.True(tile.Env[0x10]);
        }

        [Fact]
        public void ALockedChipNeitherSwapsNorFallsUntilItsLockBreaks()
        {
            FieldAssistant field = StartLevel902();
            Chip locked = field.GetSlot(0, 1).GetChip();
            Assert.NotNull(locked.GetChild<LockAbility>());

            // Swapped up, the 4 would make a line of three 4s; the 1 under it is blasted away.
            Swipe(0, 1, 0, 2);
            Assert.True(BoostManager.Instance.ExplodeSlot(field.GetSlot(0, 0)));
            EngineHost.RunFor(0.5f);

            Assert.Same(locked, field.GetSlot(0, 1).GetChip());
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
        }

        [Fact]
        public void ALevelsFileComesFromTheSchemeForThePlayersABGroupWithItsFruitChances()
        {
            // Level 1 is st001 for group A and st901 (st001's field, nearly all 2s to come) for group B.
            ShipFile("LevelsScheme.xml",
                "<root><LevelGroups><LevelGroup type=\"Default\" key=\"Default\"><ABGroups>"
                + "<ABGroup name=\"A\"><Levels><Level key=\"1\"><Variants><Variant filename=\"st001\" /></Variants></Level></Levels></ABGroup>"
                + "<ABGroup name=\"B\"><Levels><Level key=\"1\"><Variants><Variant filename=\"st901\" /></Variants></Level></Levels></ABGroup>"
                + "</ABGroups></LevelGroup></LevelGroups></root>");
            ShipLevel("st901", "st001_field", "{\"fruitChances\": {\"chances\": [{\"colorId\": 2, \"chance\": 100}]}}");
            StartGame();
            Assets.Scripts.Core.StorageController.Instance.SavesData.Match3Block.AbGroup = "B";

            FieldAssistant field = StartLevel(1);

            Assert.Equal("st901", LevelLoadController.Instance.currLevelData.name);
            Assert.Equal(100, field.chipColors.Count(c => c == 2));
            Assert.Equal(103, field.chipColors.Count);
        }

        [Fact]
        public void ALevelsVariantPickedAtRandomIsTheOneThePreLevelWindowShowedAndTheLevelPlays()
        {
            // Level 1 is st001 (its goal fruit 1) or st901 (level 3's field, its goal fruit 3), at random.
            ShipFile("LevelsScheme.xml", "<root><LevelGroups><LevelGroup type=\"Default\" key=\"Default\"><ABGroups><ABGroup name=\"A\"><Levels>"
                + "<Level key=\"1\"><Variants><Variant filename=\"st001\" /><Variant filename=\"st901\" /></Variants></Level>"
                + "</Levels></ABGroup></ABGroups></LevelGroup></LevelGroups></root>");
            ShipLevel("st901", "st003_field");
            StartInGarden();
            UIBaseWindow window = UIMainController.Instance.GetWindow("TasksForLevelAdvanced");
            window.OpenWindow();
            string shown = window.transform.Find("_levelTasksContainer").GetComponentInChildren<UICollectTaskInfo>().Label.text;

            StartLevel(1);

            Assert.Equal(LevelLoadController.Instance.currLevelData.name == "st001" ? "Collect 10 of fruit 1" : "Collect 10 of fruit 3", shown);
        }
    }

    // A Labor Day's chips stand in the slots of the fruits they replace, which leave the board.
    public class BoardMechanicsEventChipsTests : GameStartFixture
    {
        public BoardMechanicsEventChipsTests() : base(match3Scene: true)
        {
            StartGameServer();
        }

        // The event's level part listens on the static EventManager while its event runs.
        public override void Dispose()
        {
            if (GameController.Instance != null)
                EventManager.Instance.RemoveHandler(((LaborDay.LaborDayEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("labor_day")).GetPart<LaborDayMatch3TaskLogic>());
            base.Dispose();
        }

        [Fact]
        public void AnEventsChipsTakeTheSlotsOfTheFruitsTheyReplace()
        {
            StartWithEvents("LaborDayIcon(Clone)");
            SceneLoader.Instance.TryStartMatch3();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive && Object.FindObjectsOfType<BerryReskin>().Count(x => x.ContainsTag("labor_day")) == 3);

            // Labor Day's three and the battle pass's pieces, each in its own slot.
            foreach (BerryReskin berry in Object.FindObjectsOfType<BerryReskin>())
            {
                Assert.Same(berry, berry.parentSlot.GetChip());
            }
            Assert.All(FieldAssistant.Instance.allChips, c => Assert.True(c.gameObject.activeSelf));
            Assert.Equal(36, FieldAssistant.Instance.allChips.Count);
        }
    }
}
