// The game's start as the first scene runs it: MainBootstrapper loads the saves, runs the load
// operations and the last scene loads (the garden for a new player), whose root brings up GameController.
// At the end, as on a device, the game goes to the background and the local notifications are scheduled;
// what changed just before (an event's state, the level rating's day) is there at the next start.
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameStartFixture
    {
        [Fact]
        public void ANewPlayerStartsInTheGarden()
        {
            StartGame();

            Assert.True(MainBootstrapper.IsInitialized);
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
            Assert.True(GameController.HasInstance);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<MainBootstrapper>());
        }

        // A start's bundle that fails to load (bundles on, the bundle not listed) completes its load step all the same.
        [Fact]
        public void ABundleThatFailsToLoadDoesNotHoldTheStartBack()
        {
            StartGame();
            GeneralSettings settings = ResourceManager.GetGeneralSettings();
            settings.DisableBundles = false;
            try
            {
                var load = new LoadInitialBundleOperation("uibundle");
                load.Do();
                Assert.True(load.isDone);
            }
            finally { settings.DisableBundles = true; }
        }

        [Fact]
        public void AtTheEndTheLocalNotificationsAreScheduled()
        {
            StartInGarden();
            var logs = new List<string>();
            Application.LogCallback onLog = (text, trace, type) => logs.Add(text);
            Application.logMessageReceived += onLog;
            try { EngineHost.PauseAndQuit(); }
            finally { Application.logMessageReceived -= onLog; }

            Assert.Contains(logs, l => l.Contains("scheduleNotification") && l.Contains("The garden misses you"));
        }

        [Fact]
        public void WhatChangedJustBeforeTheEndIsKeptAtTheNextStart()
        {
            StartGameServer();
            StartWithEvents("HalloweenIcon(Clone)");
            ((HalloweenEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("halloween")).goalId = 2;
            MonoSingleton<StorageController>.Instance.SavesData.UF.lastLevelFeedbackTime = 1234;
            EngineHost.PauseAndQuit();
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartInGarden();

            Assert.Equal(2, ((HalloweenEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("halloween")).goalId);
            Assert.Equal(1234, MonoSingleton<StorageController>.Instance.SavesData.UF.lastLevelFeedbackTime);
        }
    }
}
