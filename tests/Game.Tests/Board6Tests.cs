// The board's remaining pieces on level 8, through the game's own classes: the coffee tray over four
// slots gives one of its eight items to each blast and goes at the last, freeing its slots; the moss
// loses a level to a blast, grows back after a move that misses it and goes at none left; a blast
// crushes the posy; a match of the butterfly's chip collects the butterfly. Then the reshuffle: a
// board where no swap makes a match trades its fruits until one does.
using System.Linq;
using Match3Engine;
using Match3Engine.Abilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Board6Tests : GameStartFixture
    {
        public Board6Tests() : base(match3Scene: true)
        {
        }

        private static FieldAssistant StartLevel8()
        {
            StartGame();
            LevelLoadController.CurrentLevel = 8;
            SceneLoader.Instance.TryStartMatch3();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.logic != null && SessionAssistant.Instance.CanIWait());
            return FieldAssistant.Instance;
        }

        [Fact]
        public void TheCoffeeTrayGivesAnItemToEachBlastAndGoesAtTheLast()
        {
            FieldAssistant field = StartLevel8();
            CoffeeTray tray = field.GetSlot(4, 4).GetChip<CoffeeTray>();
            Assert.True(field.GetSlot(5, 5).locked);

            for (int i = 0; i < 8; i++)
            {
                Assert.True(BoostManager.Instance.ExplodeSlot(tray.parentSlot));
            }
            RunFramesUntil(() => tray == null && field.allSlots.All(s => s.GetChip() != null));

            Assert.Equal(8, SessionAssistant.logic.Progress[0].collected);
            Assert.False(field.GetSlot(5, 5).locked);
        }

        [Fact]
        public void TheMossGrowsBackAfterAMoveThatMissesItAndGoesAtNoLevelLeft()
        {
            FieldAssistant field = StartLevel8();
            Moss moss = field.GetSlot(5, 0).GetChip<Moss>();
            BoostManager.Instance.ExplodeSlot(moss.parentSlot);

            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
            BoostManager.Instance.ExplodeSlot(moss.parentSlot);
            EngineHost.Frame();
            Assert.True(moss != null);

            BoostManager.Instance.ExplodeSlot(moss.parentSlot);
            EngineHost.Frame();
            Assert.True(moss == null);
        }

        [Fact]
        public void ABlastCrushesThePosy()
        {
            FieldAssistant field = StartLevel8();
            Posy posy = field.GetSlot(0, 5).GetChip<Posy>();
            Assert.Same(posy, Assert.Single(field.GetItems<Posy>()));

            Assert.True(BoostManager.Instance.ExplodeSlot(posy.parentSlot));
            RunFramesUntil(() => posy == null);

            Assert.Empty(field.GetItems<Posy>());
        }

        [Fact]
        public void AMatchOfTheButterflysChipCollectsIt()
        {
            FieldAssistant field = StartLevel8();
            Chip chip = field.GetSlot(0, 0).GetChip();
            ButterflyAbility butterfly = chip.GetChild<ButterflyAbility>();
            Assert.NotNull(butterfly);

            // The bottom row reads 1 1 2 1: the swipe of the 2 right makes three 1s.
            Swipe(2, 0, 3, 0);
            EngineHost.Frame();

            Assert.True(butterfly == null);
            Assert.Equal(1, SessionAssistant.logic.Progress[1].collected);
            Assert.Same(chip, field.GetSlot(0, 0).GetChip());
        }

        // A 4 x 4 board of four colours where no swap makes a match.
        [Fact]
        public void ABoardWithNoMoveReshufflesUntilASwapCanMatch()
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(4, 4);
            foreach (Slot slot in field.allSlots)
            {
                field.GetNewSimpleChip(slot, (slot.x + 2 * slot.y) % 4 + 1);
            }
            SessionAssistant session = SessionAssistant.Instance;
            session.StartSession(new CollectLevelLogic(10, new[] { new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 } }));
            Assert.False(session.HasPossibleMove());

            EngineHost.Frame();

            Assert.True(session.HasPossibleMove());
            Assert.Empty(session.FindMatches());
            Assert.Equal(16, field.allSlots.Count(s => s.GetChip() != null));
        }
    }
}
