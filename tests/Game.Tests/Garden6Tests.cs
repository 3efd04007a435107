// The town's life from the player's start: as the garden loads, the passers' controller reads the scene's
// passer database (Resources/settings/Passers.json) and sends its passer out at its spawn point; the passer's
// idle (Resources/settings/GardenerWalk.json, a GoToSlowDownAndDeleteAction) walks it over the zone's
// waypoints (Resources/settings/WaypointPathfinderData.json, found by A*) to the exit, where it leaves, and
// the controller sends it out again. A quest's button asks to confirm its unlock with keys
// (ConfirmUnlockQuestByKeysPopup): declined, it takes nothing; accepted, it costs the quest's keys (the
// stars; too few refuse, see Garden5Tests).
using System.Linq;
using Assets.Scripts.Quests;
using CharacterSystem;
using GameManager;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Garden6Tests : GameStartFixture
    {
        public Garden6Tests()
        {
            StartInGarden();
        }

        private static BaseCharacter Gardener()
        {
            return GameController.Instance.Characters.GetCharacterByName("Gardener");
        }

        [Fact]
        public void APasserWalksTheWaypointsToTheExitLeavesAndIsSentOutAgain()
        {
            // The garden's zone, as the scene places it: its waypoints are the shipped data.
            new GameObject("GardenZone").AddComponent<WaypointPathfinder>();

            RunFramesUntil(() => Gardener() != null);
            BaseCharacter passer = Gardener();
            Assert.NotNull(passer);
            Assert.True(passer.CharacterAI.isOutsideCharacter);
            Assert.Equal(0f, Vector3.Distance(Vector3.zero, passer.transform.position), 2);

            // Its way goes by the fountain's waypoint (5, 0, 4), not straight along z = 0, and ends at the exit.
            float farthestZ = 0f;
            Vector3 last = passer.transform.position;
            RunFramesUntil(() =>
            {
                if (passer == null) return true;
                last = passer.transform.position;
                farthestZ = Mathf.Max(farthestZ, last.z);
                return false;
            });
            Assert.True(passer == null);
            Assert.InRange(farthestZ, 3.9f, 4.1f);
            Assert.Equal(0f, Vector3.Distance(new Vector3(10f, 0f, 0f), last), 1);

            RunFramesUntil(() => Gardener() != null);
            Assert.NotNull(Gardener());
        }
    
        [Fact]
        public void AQuestsButtonAsksToUnlockItWithKeysDeclinedItTakesNothingAcceptedItCostsTheKeys()
        {
            IMatch3Manager manager = Match3Module.CurrentMatch3Getter;
            manager.CompleteMatch3Level(new LevelFinishData(manager.GetMatch3Level(), 0, 0, 0, 0, 0) { addKeys = 2 });
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
            EngineHost.RunFor(0.5f);
            UIQuestElement element = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL)
                .questsContainer.GetAllAvailableQuests().First();
            Quest quest = element.GetQuest();
            var popup = UIMainController.Instance.GetWindow<ConfirmUnlockQuestByKeysPopup>("ConfirmUnlockQuestByKeysPopup");

            element.OnStartButtonClick();
            EngineHost.Frame();
            Assert.True(popup.gameObject.activeSelf);
            popup.OnDeclineButtonClick();
            EngineHost.Frame();
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(2, GameController.Instance.GetStars());
            Assert.Equal(Quest.State.Available, quest.Status);

            element.OnStartButtonClick();
            EngineHost.Frame();
            popup.OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
            Assert.Equal(2 - quest.PriceStars, GameController.Instance.GetStars());
            Assert.NotEqual(Quest.State.Available, quest.Status);
        }
    }
}
