// The match-3 board's rules and its elements, through the game's own classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The match-3 board's rules through the game's own classes: a swap that makes a match removes the chips,
    // takes a move and counts towards the goal; lines of three or more match, others don't; chips fall into
    // the empty slots below them and new ones fill the board from the top.
    public class BoardTests : IDisposable
    {
        public BoardTests()
        {
            EngineHost.Reset();
            SessionAssistant.logic = null;
        }

        public void Dispose()
        {
            EngineHost.Reset();
            SessionAssistant.logic = null;
        }

        // Rows from the top down; a digit is a chip of that colour, '.' an empty slot, '#' a hole.
        private static FieldAssistant MakeBoard(params string[] rows)
        {
            int height = rows.Length;
            int width = rows[0].Length;
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(width, height, (x, y) => rows[height - 1 - y][x] != '#');
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    char c = rows[height - 1 - y][x];
                    if (char.IsDigit(c))
                    {
                        field.GetNewSimpleChip(field.GetSlot(x, y), c - '0');
                    }
                }
            }
            return field;
        }

        // The board as rows from the top down, as MakeBoard takes them.
        private static string[] Rows(FieldAssistant field)
        {
            var rows = new List<string>();
            for (int y = field.Height - 1; y >= 0; y--)
            {
                var row = new char[field.Width];
                for (int x = 0; x < field.Width; x++)
                {
                    Slot slot = field.GetSlot(x, y);
                    Chip chip = slot == null ? null : slot.GetChip();
                    row[x] = slot == null ? '#' : chip == null ? '.' : (char)('0' + chip.id);
                }
                rows.Add(new string(row));
            }
            return rows.ToArray();
        }

        // The board of the swap tests, with a session of 10 moves for the goals: the bottom row's 2 swapped
        // right makes three 1s.
        private static FieldAssistant StartSwapBoard(params CollectLevelLogic.CollectingProgressData[] goals)
        {
            FieldAssistant field = MakeBoard(
                "4343",
                "3434",
                "1121");
            SessionAssistant.Instance.StartSession(new CollectLevelLogic(10, goals));
            return field;
        }

        [Fact]
        public void ASwapThatMakesAMatchRemovesTheChipsAndCountsTowardsTheGoal()
        {
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 5 };
            FieldAssistant field = StartSwapBoard(goal);

            // The player swipes the chip of colour 2 to the right, as the input hands it on.
            field.GetSlot(2, 0).HandleSwap(DefaultHandlerVisitor.GetInstance(), Side.Right);

            Assert.Equal(new[] { "...3", "4344", "3432" }, Rows(field));
            Assert.Equal(3, goal.collected);
            Assert.Equal(9, SessionAssistant.Instance.MovesCount);
            Assert.Equal(9, field.allChips.Count);
            Assert.False(SessionAssistant.logic.IsComplete);
        }

        [Fact]
        public void ASwapThatMakesNoMatchGoesBackAndTakesNoMove()
        {
            FieldAssistant field = StartSwapBoard();
            bool failed = false;

            AnimationAssistant.Instance.SwapChipTo(field.GetSlot(0, 0).GetChip(), Side.Top, null, () => failed = true);

            Assert.True(failed);
            Assert.Equal(new[] { "4343", "3434", "1121" }, Rows(field));
            Assert.Equal(10, SessionAssistant.Instance.MovesCount);
        }

        [Fact]
        public void OnlyUnbrokenLinesOfThreeOrMoreOfOneColourMatch()
        {
            FieldAssistant field = MakeBoard(
                "2422",
                "1333",
                "1424",
                "1111");
            field.GetSlot(2, 2).GetChip().LockMatch = true;

            List<List<Chip>> lines = SessionAssistant.Instance.FindMatches();

            // The bottom row of four and the left column of three, sharing a chip; the locked 3
            // breaks the row of 3s.
            var found = lines.Select(l => string.Join(",", l.Select(c => c.parentSlot.x + ":" + c.parentSlot.y))).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "0:0,0:1,0:2", "0:0,1:0,2:0,3:0" }, found);
        }

        [Fact]
        public void ChipsFallIntoEmptySlotsAndNewOnesFillFromTheTop()
        {
            FieldAssistant field = MakeBoard(
                "1#2",
                "3.4",
                "..5",
                "6..");
            field.GetSlot(0, 2).GetChip().LockGravity = true;

            field.Gravity();

            // The gravity-locked 3 stays; nothing comes through the hole; the right column falls.
            Assert.Equal(new[] { "1#.", "3.2", "..4", "6.5" }, Rows(field));

            field.chipColors.Add(7);
            field.Fill();

            Assert.Equal(new[] { "1#7", "372", ".74", "675" }, Rows(field));
        }

        [Fact]
        public void ABlockOverAChipTakesTheMatchesHitsUntilItBreaks()
        {
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 5 };
            FieldAssistant field = StartSwapBoard(goal);
            Block block = field.GetNewElement<Block>("Block", field.GetSlot(0, 0).GetChip());
            block.sprites = new Sprite[2];
            block.Initialize(2);

            AnimationAssistant.Instance.SwapChipTo(field.GetSlot(2, 0).GetChip(), Side.Right, null, null);

            // The blocked 1 stays under the block, one hit lighter; the other two go.
            Assert.Equal(new[] { "4..3", "3344", "1432" }, Rows(field));
            Assert.Equal(1, block.Power);
            Assert.Equal(2, goal.collected);

            block.OnMatchNear(4);

            Assert.True(block.Parent == null);
            Assert.Null(field.GetSlot(0, 0).GetFirstAbility());
        }
    }

    // The board's fruits and the event chips that take their place, through the game's own classes: the
    // board's fruits are berries, counted towards a goal only while it wants their colour; an event's
    // reskinned berry and its event chip match as their colour and are reported to the colour-chip listeners
    // when crushed; a lifebuoy breaks under a match of its colour beside it and counts towards its goal; a
    // match beside ice reaches it only over the chips that let it; a digger loses a hit to each match beside
    // it and is reported when it has none left; an event's mechanics settings give the board's elements their
    // mechanic sets.
    public class BoardElementsTests : IDisposable, IMatch3ColorChipHandler
    {
        private readonly List<Chip> _reported = new List<Chip>();

        public BoardElementsTests()
        {
            EngineHost.Reset();
            SessionAssistant.logic = null;
            EventManager.Instance.AddHandler(this);
        }

        public void Dispose()
        {
            EventManager.Instance.RemoveHandler(this);
            EngineHost.Reset();
            SessionAssistant.logic = null;
        }

        public void OnColorChipCollect(Chip chip)
        {
            _reported.Add(chip);
        }

        // A row of two berries of colour 1 and a chip of that kind and colour on the right.
        private static T MakeRow<T>(string name) where T : Chip
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 1);
            field.GetNewSimpleChip(field.GetSlot(0, 0), 1);
            field.GetNewSimpleChip(field.GetSlot(1, 0), 1);
            T third = field.GetNewElement<T>(name, field.GetSlot(2, 0));
            third.Id = 1;
            return third;
        }

        // The session starts with the goal and resolves the board.
        private static void StartSession(CollectLevelLogic.CollectingProgressData goal)
        {
            SessionAssistant.Instance.StartSession(new CollectLevelLogic(10, new[] { goal }));
        }

        [Fact]
        public void TheBoardsFruitsAreBerriesCountedWhileAGoalWantsTheirColour()
        {
            var wanted = new CollectLevelLogic.CollectingProgressData { id = 1, need = 2 };
            MakeRow<Berry>(Constants.BERRY);
            FieldAssistant field = FieldAssistant.Instance;
            Assert.IsType<Berry>(field.GetSlot(0, 0).GetChip());

            StartSession(wanted);

            Assert.Equal(2, wanted.collected);
            Assert.Empty(field.allChips);
            Assert.Empty(_reported);
        }

        [Fact]
        public void EventChipsMatchAsTheirColourAndAreReportedToTheColourChipListeners()
        {
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };
            BerryReskin reskin = MakeRow<BerryReskin>(Constants.BERRY);

            StartSession(goal);

            Assert.Equal(new Chip[] { reskin }, _reported);
            Assert.Equal(3, goal.collected);

            // The event item is counted by its listener, not towards the level's goals.
            goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };
            HalloweenElement item = MakeRow<HalloweenElement>(Constants.HALLOWEEN_ELEMENT);
            FieldAssistant field = FieldAssistant.Instance;
            _reported.Clear();

            StartSession(goal);

            Assert.Equal(new Chip[] { item }, _reported);
            Assert.Equal(2, goal.collected);
            Assert.Null(field.GetSlot(2, 0).GetChip());
            Assert.DoesNotContain(item, field.allChips);
        }

        [Fact]
        public void ALifebuoyBreaksUnderAMatchOfItsColourBesideItAndCountsTowardsItsGoal()
        {
            // A row of three 0s under a chip of colour 5 that wears a lifebuoy of colour 0 with one
            // hit left, and a 2 beside it.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 0);
            Chip worn = field.GetNewSimpleChip(field.GetSlot(0, 1), 5);
            field.GetNewSimpleChip(field.GetSlot(1, 1), 2);
            Lifebuoy lifebuoy = field.GetNewElement<Lifebuoy>("Lifebuoy", worn);
            lifebuoy.Power = 1;
            var goal = new CollectLevelLogic.CollectingProgressData { id = (int)CollectItemId.Lifebuoy, need = 1 };

            Assert.False(lifebuoy.OnMatchNear(2));
            Assert.Equal(1, lifebuoy.Power);

            StartSession(goal);

            // The match took the 0s; the worn chip fell, its lifebuoy broken and collected.
            Assert.True(goal.IsReached);
            Assert.Same(worn, field.GetSlot(0, 0).GetChip());
            Assert.Null(worn.GetChild<Lifebuoy>());
            Assert.Empty(field.GetItems<Lifebuoy>());
        }

        [Fact]
        public void ADiggerLosesAHitToEachMatchBesideItAndIsReportedWhenItHasNoneLeft()
        {
            // A row of three 1s under a digger with one hit left.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 1);
            DiggerElement digger = field.GetNewElement<DiggerElement>(Constants.DIGGER_ELEMENT, field.GetSlot(0, 1));
            digger.Id = 9;
            digger.Power = 1;
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };

            StartSession(goal);

            Assert.Equal(new Chip[] { digger }, _reported);
            Assert.Equal(0, digger.Power);
            Assert.DoesNotContain(digger, field.allChips);
        }

        [Fact]
        public void AMatchBesideIceReachesItOnlyOverANutACapAnUmbrellaOrAShovel()
        {
            // A row of three 1s under a nut and a berry of colour 5, each under ice with two hits.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 1);
            Nut nut = field.GetNewElement<Nut>(Constants.NUT, field.GetSlot(0, 1));
            nut.Id = 9;
            Chip berry = field.GetNewSimpleChip(field.GetSlot(1, 1), 5);
            Ice nutIce = field.GetNewElement<Ice>(Constants.ICE_ABILITY, nut);
            Ice berryIce = field.GetNewElement<Ice>(Constants.ICE_ABILITY, berry);
            nutIce.sprites = berryIce.sprites = new Sprite[2];
            nutIce.Initialize(2);
            berryIce.Initialize(2);

            StartSession(new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 });

            Assert.Equal(1, nutIce.Power);
            Assert.Equal(2, berryIce.Power);
            Assert.Same(nutIce, field.GetSlot(0, 0).GetChip().GetChild<Ice>());
        }

        [Fact]
        public void AnEventsMechanicsSettingsGiveTheBoardsElementsTheirMechanicSets()
        {
            HalloweenElement item = new GameObject("HalloweenElement").AddComponent<HalloweenElement>();
            Assert.Null(item.MechSet);

            MechanicSet set = ScriptableObject.CreateInstance<MechanicSet>();
            set.name = "HalloweenElement";
            MechanicsSettings settings = ScriptableObject.CreateInstance<MechanicsSettings>();
            settings.mechanicSets.Add(set);
            GameManager.Match3Module.AddEventMechanicsSO(settings);

            Assert.Same(set, item.MechSet);
        }
    }

    // A won level raises the LevelCompleted game event, which an event's level part counts (its
    // progress moves on); a lost level raises none.
    public class BoardLevelCompletedTests : GameStartFixture
    {
        public BoardLevelCompletedTests() : base(match3Scene: true)
        {
        }

        [Fact]
        public void AWonLevelMovesAnEventsLevelProgressOnAndALostOneDoesNot()
        {
            StartGame();
            SpecialEventItem item = GameController.Instance.SpecialEvents.Items.OfType<SpecialEventItem>().First();
            LevelEventPart part = ScriptableObject.CreateInstance<LevelEventPart>();
            part.match3Data = new AdditionalMatch3Data { type = Match3Type.Default };
            item.parts.Add(part);
            try
            {
                GameManager.Match3Module.PrepareLevel(1, Match3Type.Default, null);
                SceneLoader.Instance.TryStartMatch3();
                for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
                EngineHost.Frame();

                LevelLoadController.Instance.OnLevelEnd(false);
                Assert.Equal(0, part.Progress);

                ReachTheGoals();
                EngineHost.Frame();

                Assert.Equal(1, part.Progress);
            }
            finally
            {
                item.parts.Remove(part);
            }
        }
    }
}
