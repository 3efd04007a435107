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

        private static void Swipe(int x1, int y1, int x2, int y2)
        {
            FieldAssistant field = FieldAssistant.Instance;
            Vector3 from = FieldCamera.WorldToScreenPoint(field.GetSlot(x1, y1).transform.position);
            Vector3 to = FieldCamera.WorldToScreenPoint(field.GetSlot(x2, y2).transform.position);
            Input.HostPointer(Input.PointerAction.Down, from.x, from.y);
            EngineHost.Frame();
            Input.HostPointer(Input.PointerAction.Move, to.x, to.y);
            EngineHost.Frame();
            Input.HostPointer(Input.PointerAction.Up, to.x, to.y);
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

            // The bottom row reads 1 1 2 1 3 4: the swap matches the locked 1, which loses its lock and stays.
            Swipe(2, 0, 3, 0);
            for (int i = 0; i < 10; i++) EngineHost.Frame();

            Assert.True(lockOverFruit == null);
            Assert.Same(locked, field.GetSlot(0, 0).GetChip());
            Assert.Equal(1, lockOverNut.Power);
            Assert.Same(nut, field.GetSlot(1, 0).GetChip());
        }
    }
}
