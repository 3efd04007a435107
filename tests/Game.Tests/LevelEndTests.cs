// A level's end: the caller of a prepared level hears whether it was won, and a won level is recorded.
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // A level's end: a caller prepares a level (Match3Module.PrepareLevel), starts it once it is done
    // (Match3Module.TryStartMatch3); when the level's goals are reached the session ends and the caller hears
    // that the level was won; when the moves run out the out-of-moves window opens and the level is not won.
    public class LevelEndTests : GameStartFixture
    {
        public LevelEndTests() : base(match3Scene: true)
        {
        }

        private bool? _won;

        private void StartPreparedLevel()
        {
            StartGame();
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);

            bool closed = false;
            GameManager.Match3Module.PrepareLevel(1, Match3Type.Default, result => _won = result);
            GameManager.Match3Module.TryStartMatch3(() => closed = true, new WaitUntil(() => closed));
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);
            Assert.True(SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
        }

        [Fact]
        public void APreparedLevelWhoseGoalsAreReachedEndsWonAndTellsItsCaller()
        {
            StartPreparedLevel();
            Assert.Null(_won);
            ReachTheGoals();
            EngineHost.Frame();

            Assert.True(_won);
            Assert.False(SessionAssistant.Instance.IsActive);
            Assert.False(UIMainController.Instance.HasWindow("OutOfMoves"));
        }

        [Fact]
        public void WhenTheMovesRunOutTheOutOfMovesWindowOpensAndTheLevelIsNotWon()
        {
            StartPreparedLevel();

            SessionAssistant.Instance.MovesCount = 0;
            EngineHost.Frame();

            Assert.True(UIMainController.Instance.GetWindow("OutOfMoves").IsWindowVisible());
            Assert.Null(_won);
        }
    }

    // The level's end, played from the garden's start of a main level (the default type's manager): a won
    // level is recorded (its coins, a star, the next level) and kept for the next start.
    public class LevelRecordTests : GameStartFixture
    {
        public LevelRecordTests() : base(match3Scene: true)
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
