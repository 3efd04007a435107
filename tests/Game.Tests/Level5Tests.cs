// A level as a player meets it, from the garden's play button: the level's window (Match3Window) and its
// HUD come with the board; a swap by the pointer at the slots' screen points takes a move; a won level's
// window goes back to the garden; the level window's quit button asks first, and quitting costs a heart.
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class Level5Tests : GameStartFixture
    {
        public Level5Tests() : base(match3Scene: true)
        {
        }

        private static void Click(string window, string path)
        {
            Window(window).Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static Transform Window(string name)
        {
            return UIMainController.Instance.GetWindow(name).transform;
        }

        // The garden's play button, then the pre-level window's.
        private static void PlayFromTheGarden()
        {
            StartInGarden();
            Click("GameUI", "_playButton");
            Click("TasksForLevelAdvanced", "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
        }

        private static void BackInTheGarden()
        {
            RunFramesUntil(() => SceneManager.GetActiveScene().name == "GardenScene" && UIMainController.Instance.MainUIDialog.IsWindowVisible());
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheLevelsWindowComesWithTheBoardASwapTakesAMoveAndTheWonLevelsWindowGoesBackToTheGarden()
        {
            PlayFromTheGarden();
            Assert.True(UIMainController.Instance.GetWindow("Match3Window").IsWindowVisible());
            Assert.True(HUDController.HasInstance);

            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
            Assert.Equal(19, SessionAssistant.Instance.MovesCount);

            ReachTheGoals();
            EngineHost.RunFor(1f);
            Transform complete = Window("LevelComplete");
            Assert.True(complete.GetComponent<UIBaseWindow>().IsWindowVisible());
            Assert.Equal("+ 10", complete.Find("CoinsCount").GetComponent<TMPro.TMP_Text>().text);

            Click("LevelComplete", "ContinueButton");
            BackInTheGarden();
            Assert.Equal(2, GameController.Instance.GetMatch3Level());
        }

        [Fact]
        public void TheQuitButtonAsksFirstAndQuittingCostsAHeartAndGoesBackToTheGarden()
        {
            PlayFromTheGarden();
            int hearts = GameController.Instance.GetHearts();

            Click("Match3Window", "SettingsPanel/QuitButton");
            Assert.True(UIMainController.Instance.GetWindow("QuitMatch3Window").IsWindowVisible());
            Assert.Equal(hearts, GameController.Instance.GetHearts());

            Click("QuitMatch3Window", "QuitButton");
            RunFramesUntil(() => UIMainController.Instance.GetWindow("TryLevelAgain").IsWindowVisible());
            Assert.Equal(hearts - 1, GameController.Instance.GetHearts());

            Click("TryLevelAgain", "CloseButton");
            BackInTheGarden();
            Assert.Equal(hearts - 1, GameController.Instance.GetHearts());
        }
    }
}
