// The pieces that the board brings in among the level's fruits, through the game's own classes: on
// level 5 the dishes and on level 6 the roaches come in by their chance until the board has brought
// in as many as the level's goal asks (the mini logics' spawn restriction), a blast takes one off and
// counts it, and the refill brings in no more.
using System.Linq;
using Match3Engine;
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
    }
}
