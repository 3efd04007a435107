// A level's end: a caller prepares a level (Match3Module.PrepareLevel), starts it once it is done
// (Match3Module.TryStartMatch3); when the level's goals are reached the session ends and the
// caller hears that the level was won; when the moves run out the out-of-moves window opens and
// the level is not won.
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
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
}
