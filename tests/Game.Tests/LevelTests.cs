// A level played from the garden's screen: the pre-level window (UIMatch3TaskAdvancedWindow, opened as
// the garden's play handler opens it) shows the player's level and goals, sells boosters for coins and
// starts the level, with an ice-cream box bought there on the board; in the level the swap booster and the hammer work from the HUD's booster buttons.
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class Level4Tests : GameStartFixture
    {
        public Level4Tests() : base(match3Scene: true)
        {
        }

        // As UIGameWindow.OnStartMatch3ButtonClick does: the player's level of the main levels, its window.
        private static UIMatch3TaskAdvancedWindow OpenPreLevelWindow()
        {
            StartInGarden();
            AdditionalMatch3Data data = GameController.Instance.GetMatch3Data(Match3Type.Default, null);
            LevelLoadController.Match3Type = data.type;
            LevelLoadController.PromoType = data.promoType;
            LevelLoadController.CurrentLevel = data.level;
            UIMatch3TaskAdvancedWindow window = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>("TasksForLevelAdvanced");
            window.OpenWindow();
            EngineHost.Frame();
            return window;
        }

        private static void Click(UIBaseWindow window, string path)
        {
            window.transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static void Play(UIBaseWindow window)
        {
            Click(window, "PlayButton");
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            EngineHost.Frame();
        }

        [Fact]
        public void ThePreLevelWindowShowsThePlayersLevelAndGoalsAndItsPlayButtonStartsThatLevel()
        {
            UIMatch3TaskAdvancedWindow window = OpenPreLevelWindow();

            Assert.True(window.IsWindowVisible());
            Assert.Equal("Level 1", window.transform.Find("_titleTextElement").GetComponent<TMPro.TMP_Text>().text);
            UICollectTaskInfo[] tasks = window.transform.Find("_levelTasksContainer").GetComponentsInChildren<UICollectTaskInfo>();
            Assert.Single(tasks);
            Assert.Equal(1, tasks[0].Id);
            Assert.Equal("Collect 10 of fruit 1", tasks[0].Label.text);

            Play(window);

            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);
            Assert.Equal(1, LevelLoadController.CurrentLevel);
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
        }

        [Fact]
        public void ABoosterBoughtForCoinsInThePreLevelWindowIsThePlayersAndChosenAtTheLevelsStart()
        {
            UIMatch3TaskAdvancedWindow window = OpenPreLevelWindow();
            GameController.Instance.AddCoins(200);
            int coins = GameController.Instance.GetCoins();

            Click(window, "Boosters/Hammer/_buyElement/_button");

            Assert.Equal(coins - 100, GameController.Instance.GetCoins());
            Assert.Equal(1, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
            Assert.True(GameController.Instance.IsBoosterSelected(BoosterType.Hammer));
            Assert.Equal("1", window.GetBoosterElement(BoosterType.Hammer).transform.Find("_countText").GetComponent<TMPro.TMP_Text>().text);

            // Coins short of the swap's price buy nothing.
            GameController.Instance.TrySpendCoins(GameController.Instance.GetCoins());
            Click(window, "Boosters/Swap/_button");
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Swap));
            Assert.False(GameController.Instance.IsBoosterSelected(BoosterType.Swap));

            Play(window);
            Assert.Equal(1, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
        }

        [Fact]
        public void AnIcecreamBoxBoughtInThePreLevelWindowStandsOnTheBoardAtTheStartAndGoesOffTwice()
        {
            UIMatch3TaskAdvancedWindow window = OpenPreLevelWindow();
            GameController.Instance.AddCoins(200);
            Click(window, "Boosters/IcecreamBox/_buyElement/_button");
            Play(window);

            DoubleBomb box = Assert.Single(FieldAssistant.Instance.GetChips<DoubleBomb>());
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.IcecreamBox));
            for (int charge = 1; charge <= 2; charge++)
            {
                for (int i = 0; i < 300 && !SessionAssistant.Instance.CanIWait(); i++) EngineHost.Frame();
                box.OnDefaultClick(null);
                Assert.Equal(charge, box.Charge);
            }
            for (int i = 0; i < 300 && !SessionAssistant.Instance.CanIWait(); i++) EngineHost.Frame();
            Assert.Empty(FieldAssistant.Instance.GetChips<DoubleBomb>());
            Assert.Equal(18, SessionAssistant.Instance.MovesCount);
        }
    }
}
