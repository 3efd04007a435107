// The pieces that the board brings in among the level's fruits, through the game's own classes: on
// level 5 the dishes and on level 6 the roaches come in by their chance until the board has brought
// in as many as the level's goal asks (the mini logics' spawn restriction), a blast takes one off and
// counts it, and the refill brings in no more. On level 7 a match takes the yogurt off its chip, which
// stays, and digs up the shovel beside it, which counts.
using System.Linq;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Board5Tests : GameStartFixture
    {
        public Board5Tests() : base(match3Scene: true)
        {
        }

        [Theory]
        [InlineData(5, typeof(Dish), 61)]
        [InlineData(6, typeof(Roach), 62)]
        public void TheBoardBringsInThePiecesOfTheGoalAndNoMore(int level, System.Type piece, int id)
        {
            StartGame();
            LevelLoadController.CurrentLevel = level;
            SceneLoader.Instance.TryStartMatch3();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.logic != null && SessionAssistant.Instance.CanIWait());
            FieldAssistant field = FieldAssistant.Instance;
            Chip[] pieces = field.allChips.Where(c => c.GetType() == piece).ToArray();
            Assert.Equal(2, pieces.Length);
            Assert.All(pieces, c => Assert.Equal(id, c.id));

            Assert.True(BoostManager.Instance.ExplodeSlot(pieces[0].parentSlot));
            RunFramesUntil(() => field.allSlots.All(s => s.GetChip() != null));

            Assert.Equal(1, SessionAssistant.logic.Progress[0].collected);
            Assert.Equal(36, field.allSlots.Count(s => s.GetChip() != null));
            Assert.Same(pieces[1], Assert.Single(field.allChips, c => c.GetType() == piece));
        }

        [Fact]
        public void AMatchTakesTheYogurtOffItsChipAndDigsUpTheShovelBesideIt()
        {
            StartGame();
            LevelLoadController.CurrentLevel = 7;
            SceneLoader.Instance.TryStartMatch3();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.logic != null && SessionAssistant.Instance.CanIWait());
            FieldAssistant field = FieldAssistant.Instance;
            Chip underYogurt = field.GetSlot(0, 0).GetChip();
            Yogurt yogurt = underYogurt.GetChild<Yogurt>();
            Shovel shovel = field.GetSlot(0, 1).GetChip<Shovel>();
            Assert.NotNull(yogurt);
            Assert.NotNull(shovel);

            // The bottom row reads 1 1 2 1 3 4: the swipe of the 2 right makes three 1s.
            Swipe(2, 0, 3, 0);
            EngineHost.Frame();

            Assert.Equal(19, SessionAssistant.Instance.MovesCount);
            Assert.True(yogurt == null);
            Assert.Same(underYogurt, field.GetSlot(0, 0).GetChip());
            Assert.True(shovel == null);
            Assert.Equal(1, SessionAssistant.logic.Progress[0].collected);
        }
    }
}
