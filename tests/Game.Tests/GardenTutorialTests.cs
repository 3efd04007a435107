// The garden's tutorial of the pre-level window: from level 2 on, the garden's play button shows it in the
// game's FUE window once; its popup closes it, and the next play shows the pre-level window alone.
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GardenTutorialTests : GameStartFixture
    {
        private static void Click(string window, string path)
        {
            UIMainController.Instance.GetWindow(window).transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static bool TutorialShown => UIMainController.Instance.HasWindow("GameFUE") && UIMainController.Instance.GetWindow("GameFUE").IsWindowVisible();

        [Fact]
        public void ThePlayButtonsTutorialShowsOnceFromLevelTwo()
        {
            StartInGarden();
            StorageController.Instance.Progress.Match3Level = 2;

            Click("GameUI", "_playButton");
            Assert.True(TutorialShown);
            Assert.NotNull(UIMainController.Instance.GetWindow("GameFUE").transform.Find("fueObjectsRoot/dc_levelStar(Clone)"));
            Click("GameFUE", "PopupButton");
            EngineHost.RunFor(1f);
            Assert.False(TutorialShown);

            Click("TasksForLevelAdvanced", "CloseButton");
            EngineHost.RunFor(1f);
            Click("GameUI", "_playButton");
            Assert.True(UIMainController.Instance.GetWindow("TasksForLevelAdvanced").IsWindowVisible());
            Assert.False(TutorialShown);
        }
    }
}
