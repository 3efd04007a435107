// The game's start as the first scene runs it: MainBootstrapper loads the saves, runs the load
// operations and the last scene loads (the garden for a new player), whose root brings up GameController.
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
    }
}
