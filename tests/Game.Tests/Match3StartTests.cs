// A match-3 level started from the game: from the garden, SceneLoader.TryStartMatch3 loads the
// level's scene, whose root loads the level's asset, makes the board and starts the session; a
// swap that makes a match then removes the chips and counts towards the level's goal.
using System;
using System.IO;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class Match3StartTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "match3-tests-" + Guid.NewGuid().ToString("N"));

        public Match3StartTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            SessionAssistant.logic = null;
            LevelLoadController.Match3Type = Match3Type.Default;
            LevelLoadController.CurrentLevel = 1;
            EngineHost.SceneStarter = scene =>
            {
                if (scene == "GardenScene") new GameObject("GameController").AddComponent<GameController>();
                else if (scene == "Match3Scene") new GameObject("LevelLoadController").AddComponent<LevelLoadController>();
                else return false;
                return true;
            };
        }

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.SceneStarter = null;
            SessionAssistant.logic = null;
            MainBootstrapper.IsInitialized = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        [Fact]
        public void ALevelStartsFromTheGardenAndAMatchingSwapCountsTowardsItsGoal()
        {
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            for (int i = 0; i < 60 && !MainBootstrapper.IsInitialized; i++) EngineHost.Frame();
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);

            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();

            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);
            FieldAssistant field = FieldAssistant.Instance;
            Assert.Equal(36, field.allSlots.Count);
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Assert.Equal(1, SessionAssistant.Instance.TaskId);

            // The bottom row reads 1 1 2 1 3 4: the 2 swiped right makes three 1s.
            field.GetSlot(2, 0).HandleSwap(DefaultHandlerVisitor.GetInstance(), Side.Right);

            Assert.Equal(19, SessionAssistant.Instance.MovesCount);
            Assert.True(SessionAssistant.logic.Progress[0].collected >= 3);
            Assert.Equal(2, field.GetSlot(0, 0).GetChip().id);
            Assert.Equal(2, field.GetSlot(3, 0).GetChip().id);
            Assert.Equal(36, field.allSlots.FindAll(s => s.GetChip() != null).Count);
        }
    }
}
