// The first level's tutorial: from its settings, and as the game ships it and starts it from the garden.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.Abilities;
using Match3Engine.FUE;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The first level's tutorial: at the level's start its step shows the hint and leaves only the shown swap
    // open; the swap ends the step, and the mechanic is saved as done and not played again.
    public class FueTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "fue-tests-" + Guid.NewGuid().ToString("N"));

        public FueTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            SessionAssistant.logic = null;
            LevelLoadController.Match3Type = Match3Type.Default;
            LevelLoadController.CurrentLevel = 1;
            // The dialogs' manager, as the first scene registers it (the level makes its HUD through it).
            ManagerLocator.RegisterManager<IDialogManager>(new DialogManager(new GameObject("Dialogs").transform));
        }

        public void Dispose()
        {
            EngineHost.Reset();
            SessionAssistant.logic = null;
            FUEController.Settings = null;
            FUEController.fueInProgress = null;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        private static void Set(Type type, object target, string field, object value)
        {
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        // The tutorial of level 1: one mechanic whose step shows the swap of slots (2,0) and (3,0).
        private static void FirstLevelTutorial()
        {
            var data = new FUESlotStepData { centerSlot = new Vector2(2, 0), nearSlot = new Vector2(3, 0), availSlots = new List<Vector2>() };
            data.popupShownPositions.Add(Vector3.zero);
            data.popupTextKey = "fue_first_swap";
            var step = ScriptableObject.CreateInstance<FUEMatchSlotsAction>();
            Set(typeof(FUEBaseSlotAction), step, "data", data);
            Set(typeof(FUEMatchSlotsAction), step, "condition", new FUEWaitUntilMoveCondition());
            var mechanic = ScriptableObject.CreateInstance<FUEMechanic>();
            mechanic.key = "first_swap";
            mechanic.actions.Add(step);
            var item = ScriptableObject.CreateInstance<FUESettingsItem>();
            item.mechanic.Add(mechanic);
            item.conditions.Add(new LevelCondition { match3Type = Match3Type.Default, match3Level = 1, match3TypeKey = string.Empty });
            var settings = ScriptableObject.CreateInstance<FUESettings>();
            settings.settings.Add(item);
            FUEController.Settings = settings;
        }


        [Fact]
        public void TheFirstLevelsStepShowsItsHintWaitsForTheShownSwapAndIsSavedAsDone()
        {
            FirstLevelTutorial();
            new GameObject("LevelLoadController").AddComponent<LevelLoadController>();
            EngineHost.Frame();
            EngineHost.Frame();

            FUEController fue = FUEController.fueInProgress;
            Assert.NotNull(fue);
            Assert.True(fue.popup.textPanel.gameObject.activeSelf);
            // Another matching swap (the 4 and the 1 of the third row) takes no input while the step waits.
            GameStartFixture.Swipe(3, 2, 4, 2);
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Assert.Same(fue, FUEController.fueInProgress);

            // The shown swap (the bottom row reads 1 1 2 1: the 2 goes right) ends the step.
            GameStartFixture.Swipe(2, 0, 3, 0);
            for (int i = 0; i < 10; i++) EngineHost.Frame();

            Assert.Equal(19, SessionAssistant.Instance.MovesCount);
            Assert.Null(FUEController.fueInProgress);
            Assert.False(fue.popup.textPanel.gameObject.activeSelf);
            Assert.Contains("first_swap", StorageController.Instance.Progress.FUEMechanics);
            Assert.False(FUEController.TryStart(1, Match3Type.Default, string.Empty));
        }
    }

    // Level 1's shipped tutorial, the level started from the garden: it plays its step (the hint, only the
    // shown swap open) and, once done, not again.
    public class LevelOneTutorialTests : GameStartFixture
    {
        public LevelOneTutorialTests() : base(match3Scene: true)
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
    }
}
