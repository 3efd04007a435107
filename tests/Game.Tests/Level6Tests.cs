// A level as a player meets it, from the garden's play button: the HUD's progress panel shows the level's
// moves left and what its goal still wants, and they change as the player swaps; a hammer's button then a
// slot breaks its piece and takes one hammer; the swap booster's button lets the next swap through without
// a match, at no move.
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Level6Tests : GameStartFixture
    {
        public Level6Tests() : base(match3Scene: true)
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
            Assert.Equal("1", Text("ProgressPanel/LevelNumLabel"));
            Assert.Equal("20", Text("ProgressPanel/MovesCountLabel"));
            Assert.Equal("10", Text("ProgressPanel/CollectSlotsContainer/CollectSlot(Clone)/Label"));

            Swipe(2, 0, 3, 0);
            EngineHost.RunFor(1f);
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
            Assert.Null(ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>());

            GameController.Instance.AddBooster(BoosterType.Hammer, 1);
            Click(HUD, "Boosters/Hammer");
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<HammerHandlerVisitor>());
            Slot slot = FieldAssistant.Instance.GetSlot(0, 5);
            Chip piece = slot.GetChip();
            int moves = SessionAssistant.Instance.MovesCount;
            Vector3 point = FieldCamera.WorldToScreenPoint(slot.transform.position);
            Drag(point, point);
            EngineHost.RunFor(1f);

            Assert.True(piece == null || piece.parentSlot != slot);
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
            Assert.Equal(moves, SessionAssistant.Instance.MovesCount);
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<DefaultHandlerVisitor>());
        }

        [Fact]
        public void TheSwapBoostersButtonLetsTheNextSwapThroughWithoutAMatchAtNoMove()
        {
            PlayFromTheGardenPastTheTutorial();
            GameController.Instance.AddBooster(BoosterType.Swap, 1);
            Click(HUD, "Boosters/Swap");
            int[] pair = SwapWithoutAMatch();
            Chip a = FieldAssistant.Instance.GetSlot(pair[0], pair[1]).GetChip();
            Chip b = FieldAssistant.Instance.GetSlot(pair[2], pair[3]).GetChip();
            int moves = SessionAssistant.Instance.MovesCount;
            Swipe(pair[0], pair[1], pair[2], pair[3]);
            RunFramesUntil(() => GameController.Instance.GetBoosterCount(BoosterType.Swap) == 0);
            EngineHost.Frame();

            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Swap));
            Assert.Same(b, FieldAssistant.Instance.GetSlot(pair[0], pair[1]).GetChip());
            Assert.Same(a, FieldAssistant.Instance.GetSlot(pair[2], pair[3]).GetChip());
            Assert.Equal(moves, SessionAssistant.Instance.MovesCount);
            Assert.False(HUD.GetComponent<BoosterSwap>().enabled);
        }

        // Two pieces side by side whose swap lines up no three of a kind: x1, y1, x2, y2.
        private static int[] SwapWithoutAMatch()
        {
            FieldAssistant field = FieldAssistant.Instance;
            var ids = new Dictionary<(int, int), int>();
            foreach (Slot s in field.allSlots)
            {
                ids[(s.x, s.y)] = s.GetChip() != null ? s.GetChip().id : -1;
            }
            foreach (Slot s in field.allSlots)
            {
                (int, int) a = (s.x, s.y), b = (s.x + 1, s.y);
                if (!ids.ContainsKey(b) || ids[a] < 0 || ids[b] < 0 || ids[a] == ids[b]) continue;
                var swapped = new Dictionary<(int, int), int>(ids) { [a] = ids[b], [b] = ids[a] };
                if (!Lined(swapped, a) && !Lined(swapped, b)) return new[] { a.Item1, a.Item2, b.Item1, b.Item2 };
            }
            throw new Xunit.Sdk.XunitException("no swap without a match on the board");
        }

        private static bool Lined(Dictionary<(int, int), int> ids, (int x, int y) at)
        {
            foreach ((int dx, int dy) in new[] { (1, 0), (0, 1) })
            {
                int run = 1;
                for (int k = 1; ids.TryGetValue((at.x + dx * k, at.y + dy * k), out int id) && id == ids[at]; k++) run++;
                for (int k = 1; ids.TryGetValue((at.x - dx * k, at.y - dy * k), out int id) && id == ids[at]; k++) run++;
                if (run >= 3) return true;
            }
            return false;
        }
    }
}
