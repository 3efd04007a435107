// The game's start and its saves together: what the game saved through GameController (coins, the
// match-3 level, boosters) is there when the game starts again on the same data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));

        public CoreTests()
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

        // A start of the game as the player makes it: the first scene's object, then frames until
        // the load operations are done.
        private static GameController StartGame()
        {
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            for (int i = 0; i < 120 && !MainBootstrapper.IsInitialized; i++) EngineHost.Frame();
            Assert.True(MainBootstrapper.IsInitialized);
            return GameController.Instance;
        }

        [Fact]
        public void WhatTheGameSavedIsThereAtTheNextStart()
        {
            GameController game = StartGame();
            int coins = game.GetCoins();
            int bombs = game.GetBoosterCount(BoosterType.Bomb);

            game.GetProgress().Match3Level = 9;
            game.AddBooster(BoosterType.Bomb, 2);
            game.AddCoins(150);

            game = StartGame();
            Assert.Equal(coins + 150, game.GetCoins());
            Assert.Equal(9, game.GetMatch3Level());
            Assert.Equal(bombs + 2, game.GetBoosterCount(BoosterType.Bomb));
            Assert.Equal("GardenScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
