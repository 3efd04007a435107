// The game's start: a Facebook player's start logs in to the game server and compares the progress
// before the garden loads; what the game saved through GameController (coins, the match-3 level,
// boosters) is there when the game starts again on the same data folder.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : GameStartFixture
    {
        // A start of the game as after a restart: the engine's objects gone, the saves in the data folder kept.
        private static GameController StartAfresh()
        {
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartGame(120);
            Assert.True(MainBootstrapper.IsInitialized);
            return GameController.Instance;
        }

        [Fact]
        public void AFacebookPlayersStartLogsInToTheGameServerBeforeTheGarden()
        {
            var server = new GameServerStandIn.StandInGameServer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            try
            {
                bool fbLoggedIn = false;
                Facebook.Unity.FB.LogInWithReadPermissions(null, result => fbLoggedIn = true);
                for (int i = 0; i < 10 && !fbLoggedIn; i++) EngineHost.Frame();
                Assert.True(Facebook.Unity.FB.IsLoggedIn);

                MainBootstrapper.IsInitialized = false;
                new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (!MainBootstrapper.IsInitialized && watch.Elapsed.TotalSeconds < 30)
                {
                    EngineHost.RunFor(EngineHost.FrameTime);
                    System.Threading.Thread.Sleep(5);
                }

                Assert.True(MainBootstrapper.IsInitialized);
                Assert.True(GameServer.Instance.IsOnline());
                Assert.False(string.IsNullOrEmpty(GameServer.Instance.Account.UserId));
                Assert.Equal(ResolveStatus.Resolved, GameServer.Instance.conflictResolver.CurrentResolveStatus);
                Assert.Equal("GardenScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
            finally
            {
                Facebook.Unity.FB.LogOut();
                server.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            }
        }

        [Fact]
        public void WhatTheGameSavedIsThereAtTheNextStart()
        {
            GameController game = StartAfresh();
            int coins = game.GetCoins();
            int bombs = game.GetBoosterCount(BoosterType.Bomb);

            game.GetProgress().Match3Level = 9;
            game.AddBooster(BoosterType.Bomb, 2);
            game.AddCoins(150);

            game = StartAfresh();
            Assert.Equal(coins + 150, game.GetCoins());
            Assert.Equal(9, game.GetMatch3Level());
            Assert.Equal(bombs + 2, game.GetBoosterCount(BoosterType.Bomb));
            Assert.Equal("GardenScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
