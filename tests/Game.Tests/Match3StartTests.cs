// A match-3 level started from the game: from the garden, SceneLoader.TryStartMatch3 loads the
// level's scene, whose root loads the level's asset, makes the board and starts the session; the
// player's swipe that makes a match then removes the chips and counts towards the level's goal.
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class Match3StartTests : GameStartFixture
    {
        public Match3StartTests() : base(match3Scene: true)
        {
        }

        private static void StartLevel(bool tutorialDone = false)
        {
            StartGame();
            if (tutorialDone) Assets.Scripts.Core.StorageController.Instance.Progress.FUEMechanics.Add("first_swap");
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);

            SceneLoader.Instance.TryStartMatch3();
            for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
        }


        [Fact]
        public void ALevelStartsFromTheGardenAndAMatchingSwapCountsTowardsItsGoal()
        {
            StartLevel();

            Assert.Equal("Match3Scene", SceneManager.GetActiveScene().name);
            FieldAssistant field = FieldAssistant.Instance;
            Assert.Equal(36, field.allSlots.Count);
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Assert.Equal(1, SessionAssistant.logic.GetNeedCollectList(false)[0]);

            // The bottom row reads 1 1 2 1 3 4: the player swipes the 2 right, which makes three 1s.
            Vector3 from = FieldCamera.WorldToScreenPoint(field.GetSlot(2, 0).transform.position);
            Vector3 to = FieldCamera.WorldToScreenPoint(field.GetSlot(3, 0).transform.position);
            Drag(from, to);

            Assert.Equal(19, SessionAssistant.Instance.MovesCount);
            Assert.True(SessionAssistant.logic.Progress[0].collected >= 3);
            Assert.Equal(2, field.GetSlot(0, 0).GetChip().id);
            Assert.Equal(2, field.GetSlot(3, 0).GetChip().id);
            Assert.Equal(36, field.allSlots.FindAll(s => s.GetChip() != null).Count);
        }

        [Fact]
        public void TheHammerBreaksTheTappedChipAndIsSpent()
        {
            // A player past level 1's tutorial (which leaves only its own swap open).
            StartLevel(tutorialDone: true);
            FieldAssistant field = FieldAssistant.Instance;
            GameController.Instance.AddBooster(BoosterType.Hammer, 1);
            ControlAssistant.Instance.SetVisitor(HammerHandlerVisitor.GetInstance());
            Chip hit = field.GetSlot(5, 5).GetChip();

            Vector3 at = FieldCamera.WorldToScreenPoint(hit.parentSlot.transform.position);
            Drag(at, at);

            Assert.True(hit == null);
            Assert.NotNull(field.GetSlot(5, 5).GetChip());
            Assert.Equal(0, GameController.Instance.GetBoosterCount(BoosterType.Hammer));
            Assert.Equal(20, SessionAssistant.Instance.MovesCount);
            Assert.NotNull(ControlAssistant.Instance.GetCurrentVisitor<DefaultHandlerVisitor>());
        }
    }
}
