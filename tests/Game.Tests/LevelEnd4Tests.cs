// The level's end, played from the garden's start of a main level (the default type's manager): a won
// level is recorded (its coins, a star, the next level) and kept for the next start.
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class LevelEnd4Tests : GameStartFixture
    {
        public LevelEnd4Tests() : base(match3Scene: true)
        {
        }

        private static ProgressData Progress
        {
            get { return MonoSingleton<StorageController>.Instance.Progress; }
        }

        // The garden's start of the level the player is on.
        private static void StartCurrentLevel()
        {
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);
            EngineHost.Frame();
        }

        [Fact]
        public void AWonLevelGivesItsCoinsAndAStarAndTheNextStartOffersTheNextLevel()
        {
            StartInGarden();
            StartCurrentLevel();
            Assert.Equal(1, LevelLoadController.CurrentLevel);

            ReachTheGoals();
            EngineHost.Frame();

            Assert.False(SessionAssistant.Instance.IsActive);
            Assert.Equal(2, Progress.Match3Level);
            Assert.Equal(10, Progress.Coins);
            Assert.Equal(1, Progress.Stars);

            // The next start reads the saves.
            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartInGarden();
            Assert.Equal(10, GameController.Instance.GetCoins());
            Assert.Equal(1, GameController.Instance.GetStars());
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            Assert.Equal(2, LevelLoadController.CurrentLevel);
        }
    }
}
