// Level 1's shipped tutorial and the board's obstacles, through the game's own classes: the level
// started from the garden plays its tutorial's step (the hint, only the shown swap open) and, once
// done, not again.
using Assets.Scripts.Core;
using Match3Engine;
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
    }
}
