// The board's pieces and obstacles as the game's levels bring them, through the game's own classes.
using System.Linq;
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.Abilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // On level 3 a swap that makes a line of four collapses it into a rocket bomb, which a tap sets off (a
    // move): it blows up the slots beside it and sends its rocket at a fruit of the level's goal, which
    // counts; a blast takes a dish off the board. A line of five makes a bomb of two rockets, which does not
    // go off in the move that made it; its blast takes the grass under it, and both rockets strike. Level 4's
    // chest stands over four slots, and four hits break it into its items round it; an item that comes down
    // onto a collector is collected. On level 5 the dishes and on level 6 the roaches come in by their chance
    // until the board has brought in as many as the level's goal asks (the mini logics' spawn restriction), a
    // blast takes one off and counts it, and the refill brings in no more. On level 7 a match takes the
    // yogurt off its chip, which stays, and digs up the shovel beside it, which counts. On level 8 the coffee
    // tray over four slots gives one of its eight items to each blast and goes at the last, freeing its
    // slots; the moss loses a level to a blast, grows back after a move that misses it and goes at none left;
    // a blast crushes the posy; a match of the butterfly's chip collects the butterfly. A board where no swap
    // makes a match trades its fruits until one does.
    public class BoardPiecesTests : GameStartFixture
    {
        public BoardPiecesTests() : base(match3Scene: true)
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

    // Level 2's locks, the level started from the garden: a match of the locked chip takes its lock's hit,
    // and a match beside the nut one of the nut's; the snail idles, creeps onto a fruit beside it, hides from
    // a blast and is cleared by the next.
    public class LocksAndSnailTests : GameStartFixture
    {
        public LocksAndSnailTests() : base(match3Scene: true)
        {
        }

        public override void Dispose()
        {
            FUEController.fueInProgress = null;
            base.Dispose();
        }

        private static void StartLevel()
        {
            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            EngineHost.Frame();
        }

        [Fact]
        public void LevelTwosLocksTakeTheHitsOfAMatchOfTheirChipAndOfOneBesideANut()
        {
            StartGame();
            LevelLoadController.CurrentLevel = 2;
            StartLevel();
            FieldAssistant field = FieldAssistant.Instance;
            Chip locked = field.GetSlot(0, 0).GetChip();
            LockAbility lockOverFruit = locked.GetChild<LockAbility>();
            Nut nut = field.GetSlot(1, 1).GetChip<Nut>();
            LockAbility lockOverNut = nut.GetChild<LockAbility>();
            Assert.Equal(1, lockOverFruit.Power);
            Assert.Equal(2, lockOverNut.Power);
            Assert.NotNull(field.GetSlot(5, 5).GetChip<Roach>());
            Assert.NotNull(field.GetSlot(5, 0).GetChip().GetChild<Snail>());

            // The bottom row reads 1 1 2 1 3 4: the swap matches the locked 1, which loses its lock and stays.
            Swipe(2, 0, 3, 0);
            for (int i = 0; i < 10; i++) EngineHost.Frame();

            Assert.True(lockOverFruit == null);
            Assert.Same(locked, field.GetSlot(0, 0).GetChip());
            Assert.Equal(1, lockOverNut.Power);
            Assert.Same(nut, field.GetSlot(1, 1).GetChip());
        }

        // The snail shows, idles for its move, creeps onto a fruit beside it, hides from a blast
        // (its chip stays) and, blasted while it sleeps, is cleared and counted towards its goal.
        [Fact]
        public void TheSnailCreepsAfterItsIdleMovesHidesFromABlastAndIsClearedByTheNext()
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 1);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), x + 1);
            Snail snail = field.GetNewElement<Snail>(Constants.SNAIL_ABILITY, field.GetSlot(1, 0).GetChip());
            var goal = new CollectLevelLogic.CollectingProgressData { id = (int)CollectItemId.Snail, need = 1 };
            SessionAssistant session = SessionAssistant.Instance;
            session.StartSession(new CollectLevelLogic(10, new[] { goal }));
            EngineHost.RunFor(0.3f);
            Assert.IsType<Match3Engine.StatebleItem.SnailStates.IdleState>(snail.State);
            Assert.True(field.GetSlot(1, 0).GetChip().LockSwap);

            for (int move = 0; move < 2; move++)
            {
                session.EventCount++;
                EngineHost.RunFor(0.5f);
            }
            Assert.NotEqual(1, snail.GetSlot().x);
            Assert.False(field.GetSlot(1, 0).GetChip().LockSwap);

            Chip held = snail.Parent as Chip;
            Assert.True(snail.OnExplode());
            Assert.IsType<Match3Engine.StatebleItem.SnailStates.SleepingState>(snail.State);
            Assert.True(held != null && held.GetChild<Snail>() == snail);
            Assert.Equal(0, goal.collected);

            snail.OnExplode();
            EngineHost.Frame();
            Assert.True(snail == null);
            Assert.Equal(1, goal.collected);
        }
    }
}
