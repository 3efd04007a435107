// The board's special pieces, through the game's own classes: on level 3 a swap that makes a line of
// four collapses it into a rocket bomb, which a tap sets off (a move): it blows up the slots beside it
// and sends its rocket at a fruit of the level's goal, which counts. Then the rules they rest on: a
// line of five makes a bomb of two rockets, which does not go off in the move that made it; its blast
// takes the grass under it, and both rockets strike. Level 4's chest stands over four slots, and four
// hits break it into its items round it; an item that comes down onto a collector is collected.
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Board4Tests : GameStartFixture
    {
        public Board4Tests() : base(match3Scene: true)
        {
        }

        private static Vector3 ScreenPoint(int x, int y)
        {
            return FieldCamera.WorldToScreenPoint(FieldAssistant.Instance.GetSlot(x, y).transform.position);
        }

        private static void Pointer(Input.PointerAction action, Vector3 at)
        {
            Input.HostPointer(action, at.x, at.y);
            EngineHost.Frame();
        }

        [Fact]
        public void ALineOfFourMakesARocketBombThatATapSetsOffAtTheGoal()
        {
            StartGame();
            LevelLoadController.CurrentLevel = 3;
            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            EngineHost.Frame();
            FieldAssistant field = FieldAssistant.Instance;
            CollectLevelLogic.CollectingProgressData goal = SessionAssistant.logic.Progress[0];
            Dish dish = field.GetSlot(0, 5).GetChip<Dish>();
            Assert.Same(dish, Assert.Single(field.GetItems<Dish>()));

            // The bottom row reads 1 1 2 1 3 4 under a 1: the swipe up makes four 1s.
            Pointer(Input.PointerAction.Down, ScreenPoint(2, 0));
            Pointer(Input.PointerAction.Move, ScreenPoint(2, 1));
            Pointer(Input.PointerAction.Up, ScreenPoint(2, 1));
            BombRocket bomb = field.GetSlot(0, 0).GetChip<BombRocket>();
            Assert.NotNull(bomb);
            Assert.Equal(1, bomb.rocketCount);
            Assert.Equal(19, SessionAssistant.Instance.MovesCount);
            Chip above = field.GetSlot(0, 1).GetChip();
            int collected = goal.collected;

            Pointer(Input.PointerAction.Down, ScreenPoint(0, 0));
            Pointer(Input.PointerAction.Up, ScreenPoint(0, 0));
            EngineHost.RunFor(1.5f);

            Assert.Equal(18, SessionAssistant.Instance.MovesCount);
            Assert.True(bomb == null);
            Assert.True(above == null);
            Assert.True(goal.collected > collected);
            Assert.Empty(Object.FindObjectsOfType<Rocket>());
        }
    
        // A dish blown up leaves the board and the field's cache, and the board's movement id moves on.
        [Fact]
        public void ABlastTakesADishOffTheBoard()
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(1, 1);
            Dish dish = field.GetNewElement<Dish>(Constants.JAM, field.GetSlot(0, 0));
            SessionAssistant.Instance.StartSession(new CollectLevelLogic(10, new CollectLevelLogic.CollectingProgressData[0]));

            Assert.True(BoostManager.Instance.ExplodeSlot(field.GetSlot(0, 0)));
            EngineHost.Frame();

            Assert.True(dish == null);
            Assert.Empty(field.GetItems<Dish>());
            Assert.Equal(1, SessionAssistant.logic.MovementID);
        }

        [Fact]
        public void ALineOfFiveMakesTwoRocketsNotSetOffInItsOwnMoveAndTheBlastTakesTheGrass()
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(5, 2);
            int[] top = { 2, 3, 4, 2, 3 };
            for (int x = 0; x < 5; x++)
            {
                field.GetNewSimpleChip(field.GetSlot(x, 0), 1);
                field.GetNewSimpleChip(field.GetSlot(x, 1), top[x]);
            }
            field.GetNewElement<Grass>(Constants.GRASS, field.GetSlot(0, 0));
            var fruits = new CollectLevelLogic.CollectingProgressData { id = 2, need = 5 };
            var grass = new CollectLevelLogic.CollectingProgressData { id = (int)SessionAssistant.TaskId.GRASS, need = 1 };
            SessionAssistant session = SessionAssistant.Instance;
            session.StartSession(new CollectLevelLogic(10, new[] { fruits, grass }));

            BombRocket bomb = field.GetSlot(0, 0).GetChip<BombRocket>();
            Assert.Equal(2, bomb.rocketCount);
            Assert.False(bomb.OnExplode());

            session.EventCount++;
            Assert.True(bomb.OnExplode());
            EngineHost.RunFor(1.5f);

            Assert.True(bomb == null);
            Assert.Equal(1, grass.collected);
            Assert.Equal(2, fruits.collected);
            Assert.Empty(Object.FindObjectsOfType<Rocket>());
            Assert.DoesNotContain(field.allSlots, s => s.locked || s.waitChip);
        }
    
        [Fact]
        public void LevelFoursChestBreaksUnderFourHitsIntoItsItemsRoundIt()
        {
            StartGame();
            LevelLoadController.CurrentLevel = 4;
            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            EngineHost.Frame();
            FieldAssistant field = FieldAssistant.Instance;
            CraigsChest chest = field.GetSlot(0, 4).GetChip<CraigsChest>();
            Assert.True(field.GetSlot(1, 5).locked && field.GetSlot(0, 5).GetChip() == null);

            for (int hit = 0; hit < 4; hit++)
            {
                Assert.True(BoostManager.Instance.ExplodeSlot(field.GetSlot(0, 4)));
                EngineHost.RunFor(0.3f);
            }
            EngineHost.RunFor(1f);

            Assert.True(chest == null);
            Assert.False(field.GetSlot(1, 5).locked);
            Assert.Equal(4, field.GetChips<CraigsChestItem>().Count + SessionAssistant.logic.Progress[0].collected);
        }

        [Fact]
        public void ACollectorTakesTheItemThatComesDownOntoIt()
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(1, 2);
            field.GetNewElement<Collector>(Constants.COLLECTOR, field.GetSlot(0, 0));
            field.GetNewElement<CraigsChestItem>(Constants.CRAIGs_CHEST_ITEM, field.GetSlot(0, 1));
            var goal = new CollectLevelLogic.CollectingProgressData { id = 304, need = 1 };

            SessionAssistant.Instance.StartSession(new CollectLevelLogic(10, new[] { goal }));

            Assert.Equal(1, goal.collected);
            Assert.Empty(field.GetChips<CraigsChestItem>());
        }
    }
}
