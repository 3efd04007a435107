// The match-3 board's rules through the game's own classes: a swap that makes a match removes the
// chips, takes a move and counts towards the goal; lines of three or more match, others don't;
// chips fall into the empty slots below them and new ones fill the board from the top.
using System;
using System.Collections.Generic;
using System.Linq;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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
}
