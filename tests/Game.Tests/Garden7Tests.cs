// The town's animals from the player's start: as the garden loads, the animals' controller sends the scene's
// animals (Resources/Scenes/GardenScene.json) out on their ways: the hedgehog walks from its start point over
// its waypoints, pausing where its waypoint says, and leaves at the last; the controller sends it out again.
// A pet got (a reward that gives it) shows its reward icon over it on the garden's main window; the icon
// clicked pays the pet's coins once, in the pet reward popup, and goes. The story's idle lines show in the
// bubble over their character, one after the other, and a location's shadow is hidden and shown again.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Garden7Tests : GameStartFixture
    {
        public Garden7Tests()
        {
            StartInGarden();
        }

        private static WaypointsMovementAI Hedgehog()
        {
            foreach (WaypointsMovementAI animal in Object.FindObjectsOfType<WaypointsMovementAI>())
            {
                if (animal.animalName == "Hedgehog") return animal;
            }
            return null;
        }

        [Fact]
        public void AnAnimalWalksBetweenItsWaypointsPausesLeavesAtTheLastAndIsSentOutAgain()
        {
            RunFramesUntil(() => Hedgehog() != null);
            WaypointsMovementAI hedgehog = Hedgehog();
            Assert.NotNull(hedgehog);
            Assert.Equal("Hedgehog", hedgehog.transform.parent.name);
            Assert.Equal(0f, Vector3.Distance(new Vector3(2f, 0f, -3f), hedgehog.transform.position), 1);

            // It reaches the first waypoint (5, 0, 2), stays there for its pause, then goes on to (8, 0, -3).
            RunFramesUntil(() => Vector3.Distance(new Vector3(5f, 0f, 2f), hedgehog.transform.position) < 0.2f);
            float pauseStart = Time.time;
            RunFramesUntil(() => Vector3.Distance(new Vector3(5f, 0f, 2f), hedgehog.transform.position) > 0.3f);
            Assert.True(Time.time - pauseStart >= 0.9f);
            Vector3 last = hedgehog.transform.position;
            RunFramesUntil(() =>
            {
                if (hedgehog == null) return true;
                last = hedgehog.transform.position;
                return false;
            });
            Assert.True(hedgehog == null);
            Assert.True(Vector3.Distance(new Vector3(8f, 0f, -3f), last) < 0.5f);

            RunFramesUntil(() => Hedgehog() != null);
            Assert.NotNull(Hedgehog());
        }
    
        [Fact]
        public void APetsRewardIconPaysItsCoinsOnceAndGoes()
        {
            new SimpleAnimalReward("Puppy").ReceiveReward();
            EngineHost.Frame();
            Transform icons = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").charactersIconsContainer.iconsRoot;
            Assert.Equal(1, icons.childCount);
            UICharacterIconGetRewardState icon = icons.GetChild(0).GetComponent<UICharacterIconGetRewardState>();
            Assert.Same(GameController.Instance.Characters.GetCharacterByName("Puppy").transform, icon.Target);
            int coins = GameController.Instance.GetCoins();

            icon.GetComponent<Button>().onClick.Invoke();
            EngineHost.Frame();
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.True(UIMainController.Instance.GetWindow<UIPetRewardPopup>(UIConstants.WINDOW_PET_REWARD).gameObject.activeSelf);
            Assert.True(icon == null);
            Assert.Equal(0, icons.childCount);
        }
    
        [Fact]
        public void TheStorysIdleLinesShowInTheCharactersBubbleAndALocationsShadowIsHiddenAndShown()
        {
            new SimpleAnimalReward("Puppy").ReceiveReward();
            var idle = ScriptableObject.CreateInstance<Assets.Scripts.Actions.ShowIdleTextAction>();
            idle.characterName = "Puppy";
            idle.bubble.bubbleTexts = new System.Collections.Generic.List<Assets.Scripts.Actions.BubbleStructContent>
            {
                new Assets.Scripts.Actions.BubbleStructContent { key = "Woof", duration = 1f },
                new Assets.Scripts.Actions.BubbleStructContent { key = "Wag", duration = 1f }
            };
            UIDialogueBubble bubble = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").dialogueBubble;
            idle.Start();
            Assert.Equal("Woof", bubble.transform.Find("_text").GetComponent<TMPro.TMP_Text>().text);
            Assert.Same(GameController.Instance.Characters.GetCharacterByName("Puppy"), bubble.AttachedCharacter);
            RunFramesUntil(() => { idle.Update(); return idle.CurrentState == ScActionBase.State.Completed; });
            Assert.Equal("Wag", bubble.transform.Find("_text").GetComponent<TMPro.TMP_Text>().text);

            var shadow = new GameObject("Location2Shadow");
            var action = ScriptableObject.CreateInstance<Assets.Scripts.Actions.LocationShadowAction>();
            action.locationName = "Location2Shadow";
            action.Start();
            Assert.False(shadow.activeSelf);
            action.side = true;
            action.Start();
            Assert.True(shadow.activeSelf);
        }
    }
}
