// Level 1's shipped tutorial and the board's obstacles, through the game's own classes: the level
// started from the garden plays its tutorial's step (the hint, only the shown swap open) and, once
// done, not again.
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.Abilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FueBoard4Tests : GameStartFixture
    {
        public FueBoard4Tests() : base(match3Scene: true)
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
        public void LevelOnesTutorialPlaysItsStepAndNotAgainOnceDone()
        {
            StartGame();
            StartLevel();

            FUEController fue = FUEController.fueInProgress;
            Assert.NotNull(fue);
            Assert.Equal("Swap the two fruits to make a row of three!", fue.popup.textElement.text);

            // Another matching swap takes no input while the step waits; the shown one ends it.
            Swipe(3, 2, 4, 2);
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Swipe(2, 0, 3, 0);
            for (int i = 0; i < 10; i++) EngineHost.Frame();
            Assert.Null(FUEController.fueInProgress);
            Assert.Contains("first_swap", StorageController.Instance.Progress.FUEMechanics);

            // The level played again starts without it.
            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60; i++) EngineHost.Frame();
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Assert.Null(FUEController.fueInProgress);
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
