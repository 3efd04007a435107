// The game's start as the first scene runs it: MainBootstrapper loads the saves, runs the load
// operations and the last scene loads (the garden for a new player), whose root brings up GameController.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            EngineHost.SceneStarter = scene =>
            {
                if (scene != "GardenScene") return false;
                new GameObject("GameController").AddComponent<GameController>();
                return true;
            };
        }

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.SceneStarter = null;
            MainBootstrapper.IsInitialized = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        [Fact]
        public void ANewPlayerStartsInTheGarden()
        {
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            for (int i = 0; i < 60 && !MainBootstrapper.IsInitialized; i++) EngineHost.Frame();

            Assert.True(MainBootstrapper.IsInitialized);
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
            Assert.True(GameController.HasInstance);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<MainBootstrapper>());
        }
    }
}
