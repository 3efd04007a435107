// A level as a player meets it from the garden: the pre-level window, the level's window and its HUD.
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // A level played from the garden's screen: the pre-level window (UIMatch3TaskAdvancedWindow, opened as
    // the garden's play handler opens it) shows the player's level and goals, sells boosters for coins and
    // starts the level, with an ice-cream box bought there on the board; in the level the swap booster and
    // the hammer work from the HUD's booster buttons.
    public class PreLevelWindowTests : GameStartFixture
    {
        public PreLevelWindowTests() : base(match3Scene: true)
        {
        }

        // As UIGameWindow.OnStartMatch3ButtonClick does: the player's level of the main levels, its window.
        private static UIMatch3TaskAdvancedWindow OpenPreLevelWindow()
        {
            StartInGarden();
            AdditionalMatch3Data data = GameController.Instance.GetMatch3Data(Match3Type.Default, null);
            // The level data for the main levels is copied into LevelLoadController's static
            // fields before OpenWindow, so the window, opened afterwards, finds the player's
            // level, here level 1 in a fresh game.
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
            // The onClick is invoked and one frame runs so the window can update before the next
            // check.
            window.transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static void Play(UIBaseWindow window)
        {
            Click(window, "PlayButton");
            // Waits up to 60 frames for the session to appear, then one more frame; if no session
            // comes, the asserts that follow fail.
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
            EngineHost.Frame();
        }

        [Fact]
        public void ThePreLevelWindowShowsThePlayersLevelAndGoalsAndItsPlayButtonStartsThatLevel()
        {
            UIMatch3TaskAdvancedWindow window = OpenPreLevelWindow();

            Assert.True(window.IsWindowVisible());
            // A fresh game's first level has a single collect goal: 10 of fruit id 1, with 20
            // moves.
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
            // Adding 200 coins makes the hammer's price affordable whatever the starting balance,
            // and the count saved next lets the assert check that exactly 100 were taken.
            GameController.Instance.AddCoins(200);
            int coins = GameController.Instance.GetCoins();

            Click(window, "Boosters/Hammer/_buyElement/_button");

            Assert.Equal(coins - 100, GameController.Instance.GetCoins());
            Assert.Equal(1, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
            Assert.True(GameController.Instance.IsBoosterSelected(BoosterType.Hammer));
            Assert.Equal("1", window.GetBoosterElement(BoosterType.Hammer).transform.Find("_countText").GetComponent<TMPro.TMP_Text>().text);

            // Coins short of the swap's price buy nothing.
            GameController.Instance.TrySpendCoins(GameController.Instance.GetCoins());
            // After every coin is spent, the swap's own button, not its _buyElement, is clicked:
            // with no coins it neither buys nor selects a swap.
            Click(window, "Boosters/Swap/_button");
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Swap));
            Assert.False(GameController.Instance.IsBoosterSelected(BoosterType.Swap));

            Play(window);
            // Starting the level leaves the chosen hammer's count at 1.
            Assert.Equal(1, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
        }

        [Fact]
        public void AnIcecreamBoxBoughtInThePreLevelWindowStandsOnTheBoardAtTheStartAndGoesOffTwice()
        {
            UIMatch3TaskAdvancedWindow window = OpenPreLevelWindow();
            GameController.Instance.AddCoins(200);
            // The IcecreamBox bought here is placed on the board as a single DoubleBomb when the
            // level starts, and its booster count drops to 0.
            Click(window, "Boosters/IcecreamBox/_buyElement/_button");
            Play(window);

            DoubleBomb box = Assert.Single(FieldAssistant.Instance.GetChips<DoubleBomb>());
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.IcecreamBox));
            for (int charge = 1; charge <= 2; charge++)
            {
                // Before each click it waits up to 300 frames for the board to be still; the
                // charge goes to 1, then to 2, and after the second the box is gone and moves have
                // gone from 20 to 18, one move for each charge.
                for (int i = 0; i < 300 && !SessionAssistant.Instance.CanIWait(); i++) EngineHost.Frame();
                box.OnDefaultClick(null);
                Assert.Equal(charge, box.Charge);
            }
            for (int i = 0; i < 300 && !SessionAssistant.Instance.CanIWait(); i++) EngineHost.Frame();
            Assert.Empty(FieldAssistant.Instance.GetChips<DoubleBomb>());
            Assert.Equal(18, SessionAssistant.Instance.MovesCount);
        }
    }

    // A level as a player meets it, from the garden's play button: the level's window (Match3Window) and its
    // HUD come with the board; a swap by the pointer at the slots' screen points takes a move; a won level's
    // window goes back to the garden, and the next level's booster buttons respond; the level window's quit
    // button asks first, and quitting costs a heart.
    public class LevelWindowTests : GameStartFixture
    {
        public LevelWindowTests() : base(match3Scene: true)
        {
        }

        private static void Click(string window, string path)
        {
            // Window returns the window's transform, so the path is looked up under the window's
            // root.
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
            // Waits until the session exists and is active, then runs one frame before the test
            // acts.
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

            // In level 1, a swipe from slot (2,0) to (3,0) followed by one second of engine time
            // takes the moves from 20 to 19.
            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
            Assert.Equal(19, SessionAssistant.Instance.MovesCount);

            ReachTheGoals();
            EngineHost.RunFor(1f);
            Transform complete = Window("LevelComplete");
            Assert.True(complete.GetComponent<UIBaseWindow>().IsWindowVisible());
            // "+ 10" matches the 10 coins that a won first level gives, as LevelRecordTests also
            // checks.
            Assert.Equal("+ 10", complete.Find("CoinsCount").GetComponent<TMPro.TMP_Text>().text);

            Click("LevelComplete", "ContinueButton");
            BackInTheGarden();
            Assert.Equal(2, GameController.Instance.GetMatch3Level());
        }

        [Fact]
        public void AfterAWonLevelTheNextLevelsHammerButtonTakesUpAHammer()
        {
            PlayFromTheGarden();
            ReachTheGoals();
            RunFramesUntil(() => UIMainController.Instance.GetWindow("LevelComplete").IsWindowVisible());
            Click("LevelComplete", "ContinueButton");
            BackInTheGarden();
            EngineHost.RunFor(1f);
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            // After a second in the garden, LoadCurrentLevel starts the player's level directly,
            // and the wait ends only once level 2's session is active.
            RunFramesUntil(() => LevelLoadController.CurrentLevel == 2 && SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            // The hammer is added after level 2 has started, so the button has one to take up.
            GameController.Instance.AddBooster(BoosterType.Hammer, 1);

            // As the player's click, which a button that doesn't respond lets pass.
            HUDController.Instance.transform.Find("Boosters/Hammer").GetComponent<UnityEngine.UI.Button>()
                .OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left });

            // A current HammerHandlerVisitor shows that the button took the click and switched
            // input to the hammer.
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>());
        }

        [Fact]
        public void TheQuitButtonAsksFirstAndQuittingCostsAHeartAndGoesBackToTheGarden()
        {
            PlayFromTheGarden();
            int hearts = GameController.Instance.GetHearts();

            Click("Match3Window", "SettingsPanel/QuitButton");
            Assert.True(UIMainController.Instance.GetWindow("QuitMatch3Window").IsWindowVisible());
            // Opening the confirm window costs nothing: hearts are unchanged while
            // QuitMatch3Window shows.
            Assert.Equal(hearts, GameController.Instance.GetHearts());

            Click("QuitMatch3Window", "QuitButton");
            RunFramesUntil(() => UIMainController.Instance.GetWindow("TryLevelAgain").IsWindowVisible());
            // Only the confirmation costs a heart, and closing the try-again window that follows
            // leaves the count at hearts - 1.
            Assert.Equal(hearts - 1, GameController.Instance.GetHearts());

            Click("TryLevelAgain", "CloseButton");
            BackInTheGarden();
            Assert.Equal(hearts - 1, GameController.Instance.GetHearts());
        }
    }

    // A level as a player meets it, from the garden's play button: the HUD's progress panel shows the level's
    // moves left and what its goal still wants, and they change as the player swaps; a hammer's button then a
    // slot breaks its piece and takes one hammer; the swap booster's button lets the next swap through
    // without a match, at no move.
    public class LevelHudTests : GameStartFixture
    {
        public LevelHudTests() : base(match3Scene: true)
        {
        }

        private static void Click(Transform root, string path)
        {
            root.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
        }

        private static Transform HUD
        {
            get { return HUDController.Instance.transform; }
        }

        private static string Text(string path)
        {
            // Reads the TMP text at a path under the HUD's root.
            return HUD.Find(path).GetComponent<TMPro.TMP_Text>().text;
        }

        // The garden's play button, the pre-level window's, then the tutorial's swap, until the board is still.
        private static void PlayFromTheGardenPastTheTutorial()
        {
            StartInGarden();
            Click(UIMainController.Instance.GetWindow("GameUI").transform, "_playButton");
            Click(UIMainController.Instance.GetWindow("TasksForLevelAdvanced").transform, "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
            // Waits for the board to be still, so the booster steps that follow start from a
            // settled field.
            RunFramesUntil(() => SessionAssistant.Instance.CanIWait());
        }

        [Fact]
        public void TheProgressPanelShowsTheMovesAndTheGoalAndCountsThemAsThePlayerSwaps()
        {
            StartInGarden();
            Click(UIMainController.Instance.GetWindow("GameUI").transform, "_playButton");
            Click(UIMainController.Instance.GetWindow("TasksForLevelAdvanced").transform, "PlayButton");
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            EngineHost.Frame();
            // Level 1's panel starts at level "1", 20 moves, and 10 of its one goal left.
            Assert.Equal("1", Text("ProgressPanel/LevelNumLabel"));
            Assert.Equal("20", Text("ProgressPanel/MovesCountLabel"));
            Assert.Equal("10", Text("ProgressPanel/CollectSlotsContainer/CollectSlot(Clone)/Label"));

            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
            // The goal's label shows need - collected, so if 3 of 10 were collected by the swipe
            // it reads "7".
            CollectLevelLogic.CollectingProgressData goal = SessionAssistant.logic.Progress[0];
            Assert.True(goal.collected > 0);
            Assert.Equal("19", Text("ProgressPanel/MovesCountLabel"));
            Assert.Equal((goal.need - goal.collected).ToString(), Text("ProgressPanel/CollectSlotsContainer/CollectSlot(Clone)/Label"));
        }

        [Fact]
        public void TheHammersButtonThenASlotBreaksItsPieceOnceAndWithNoneTheButtonTakesNothingUp()
        {
            PlayFromTheGardenPastTheTutorial();
            Click(HUD, "Boosters/Hammer");
            // With no hammers, the click takes up no hammer visitor.
            Assert.Null(ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>());

            GameController.Instance.AddBooster(BoosterType.Hammer, 1);
            Click(HUD, "Boosters/Hammer");
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>());
            Slot slot = FieldAssistant.Instance.GetSlot(0, 5);
            Chip piece = slot.GetChip();
            int moves = SessionAssistant.Instance.MovesCount;
            // The slot's world position is turned into a screen point, and a drag that starts and
            // ends at the same point acts as a tap on that slot.
            Vector3 point = FieldCamera.WorldToScreenPoint(slot.transform.position);
            Drag(point, point);
            EngineHost.RunFor(1f);

            // The piece counts as broken if it was destroyed, which Unity's overloaded == reports
            // as null, or if it is no longer in that slot.
            Assert.True(piece == null || piece.parentSlot != slot);
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
            // The hammer takes no move, and control goes back to the default visitor.
            Assert.Equal(moves, SessionAssistant.Instance.MovesCount);
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<DefaultHandlerVisitor>());
        }

        [Fact]
        public void TheSwapBoostersButtonLetsTheNextSwapThroughWithoutAMatchAtNoMove()
        {
            PlayFromTheGardenPastTheTutorial();
            GameController.Instance.AddBooster(BoosterType.Swap, 1);
            Click(HUD, "Boosters/Swap");
            // The pair is chosen so that the plain swap would make no match; the booster is what
            // lets the swap go through.
            int[] pair = SwapWithoutAMatch();
            Chip a = FieldAssistant.Instance.GetSlot(pair[0], pair[1]).GetChip();
            Chip b = FieldAssistant.Instance.GetSlot(pair[2], pair[3]).GetChip();
            int moves = SessionAssistant.Instance.MovesCount;
            Swipe(pair[0], pair[1], pair[2], pair[3]);
            // The booster count reaching 0 marks the swap as used; one more frame then lets the
            // board settle before the checks.
            RunFramesUntil(() => GameController.Instance.GetBoosterCount(BoosterType.Swap) == 0);
            EngineHost.Frame();

            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Swap));
            // The two chips have traded places and stay there, though no line was made.
            Assert.Same(b, FieldAssistant.Instance.GetSlot(pair[0], pair[1]).GetChip());
            Assert.Same(a, FieldAssistant.Instance.GetSlot(pair[2], pair[3]).GetChip());
            Assert.Equal(moves, SessionAssistant.Instance.MovesCount);
            // The BoosterSwap component on the HUD is disabled once its swap is used.
            Assert.False(HUD.GetComponent<BoosterSwap>().enabled);
        }

        // Two pieces side by side whose swap lines up no three of a kind: x1, y1, x2, y2.
        private static int[] SwapWithoutAMatch()
        {
            FieldAssistant field = FieldAssistant.Instance;
            var ids = new Dictionary<(int, int), int>();
            foreach (Slot s in field.allSlots)
            {
                // A snapshot of the board's chip ids by (x, y), with -1 for a slot that has no
                // chip, so the search below can treat it as empty.
                ids[(s.x, s.y)] = s.GetChip() != null ? s.GetChip().id : -1;
            }
            foreach (Slot s in field.allSlots)
            {
                (int, int) a = (s.x, s.y), b = (s.x + 1, s.y);
                // Only a slot and its right-hand neighbour are tried; pairs that run off the
                // board, include an empty slot, or hold the same id are skipped, since swapping
                // the same id changes nothing.
                if (!ids.ContainsKey(b) || ids[a] < 0 || ids[b] < 0 || ids[a] == ids[b]) continue;
                // The swap is tried on a copy, so ids keeps the real board for the next pair.
                var swapped = new Dictionary<(int, int), int>(ids) { [a] = ids[b], [b] = ids[a] };
                // Only a and b change id, so only lines through them can be new; the first pair
                // where neither lines up is returned as x1, y1, x2, y2.
                if (!Lined(swapped, a) && !Lined(swapped, b)) return new[] { a.Item1, a.Item2, b.Item1, b.Item2 };
            }
            // The search throws if every pair makes a match, so the test stops here rather than
            // running with no usable pair.
            throw new Xunit.Sdk.XunitException("no swap without a match on the board");
        }

        private static bool Lined(Dictionary<(int, int), int> ids, (int x, int y) at)
        {
            // Counts the run of equal ids through `at`, first along the row, then along the
            // column.
            foreach ((int dx, int dy) in new[] { (1, 0), (0, 1) })
            {
                int run = 1;
                // The run extends on each side until a cell is missing or holds another id; for
                // example, ids 5, 5, [5], 7 along a row give a run of 3, so the check returns
                // true.
                for (int k = 1; ids.TryGetValue((at.x + dx * k, at.y + dy * k), out int id) && id == ids[at]; k++) run++;
                for (int k = 1; ids.TryGetValue((at.x - dx * k, at.y - dy * k), out int id) && id == ids[at]; k++) run++;
                if (run >= 3) return true;
            }
            return false;
        }
    }
}
