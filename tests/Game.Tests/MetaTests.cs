// The garden's meta layer as the game joins it: the journal (GameController.Journal) takes the friends and
// story photos that the story's actions unlock, marks its page new, keeps them in the saves through a restart
// and shows the friends in its dialog; a cutscene's pause waits for the character dialog's accept button; the
// cutscenes' conditions on the match-3 scene, the player's level and the time of day; the game-updated popup
// pays its reward once.
using System;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts in the garden itself; Journal and Saves are looked up anew on each use, so
    /// they follow a restart or a swapped save.
    /// </summary>
    public class MetaTests : GameStartFixture
    {
        private static JournalController Journal
        {
            get { return MonoSingleton<GameController>.Instance.Journal; }
        }

        private static SavesData Saves
        {
            get { return MonoSingleton<StorageController>.Instance.SavesData; }
        }

        [Fact]
        public void AFriendMetInTheStoryIsInTheJournalMarkedNewAndStaysAfterARestart()
        {
            StartInGarden();
            // The NewFriend flag is off at first, so its being set later comes from the unlock
            // action.
            Assert.False(Saves.Progress.CheckUINotificationFlags(UINotificationsFlags.NewFriend));

            var action = new UnlockJournalFriendAction { friendId = "veronica" };
            // The action finishes within Start: its Completed state is checked without running any
            // frames.
            action.Start();

            Assert.Equal(ScActionBase.State.Completed, action.CurrentState);
            Assert.Equal(new[] { "veronica" }, Journal.GetAllJournalFriends().Select(x => x.Id));
            Assert.Equal(new[] { "veronica" }, Saves.JB.friends);
            Assert.True(Saves.Progress.CheckUINotificationFlags(UINotificationsFlags.NewFriend));

            // The photo is not checked before the restart; the check after Reset shows that both
            // the friend and the photo were saved.
            new UnlockStoryPhotoAction { photoId = "photo1" }.Start();
            EngineHost.Reset();
            StartInGarden();

            // After the restart only the unlocked friends are compared, so the check rests on what
            // the saves restored.
            Assert.Equal(new[] { "veronica" }, Journal.GetAllJournalFriends().Where(x => x.Unlocked).Select(x => x.Id));
            Assert.Equal(new[] { "photo1" }, Journal.GetUnlockedStoryPhotos().Select(x => x.Id));
        }

        [Fact]
        public void AFriendOrPhotoUnlockedTwiceIsHeldOnceAndAViewedMarkStaysViewed()
        {
            StartInGarden();
            Journal.UnlockJournalFriend("veronica");
            Journal.UnlockStoryPhoto("photo1");
            // Marking the friends' notifier as viewed clears NewFriend; the repeated unlocks below
            // must not set it again.
            MonoSingleton<GameController>.Instance.UINotifications.SetViewedNotifier(UIConstants.UI_NOTIFICATION_KEY_FRIENDS, true);

            // ForceFinish on an action for a friend already unlocked must not add a second entry.
            new UnlockJournalFriendAction { friendId = "veronica" }.ForceFinish();
            Journal.UnlockStoryPhoto("photo1");

            Assert.Single(Journal.GetAllJournalFriends());
            Assert.Single(Journal.GetUnlockedStoryPhotos());
            Assert.Single(Saves.JB.stories);
            Assert.False(Saves.Progress.CheckUINotificationFlags(UINotificationsFlags.NewFriend));
        }

        [Fact]
        public void TheJournalFollowsTheSavesWhenAnotherSaveIsTaken()
        {
            StartInGarden();
            Journal.UnlockJournalFriend("veronica");
            var other = new SavesData();
            other.JB.friends.Add("alice");

            // After the swap the journal reads the new saves: veronica, unlocked in the old ones,
            // is gone and only alice is listed.
            MonoSingleton<StorageController>.Instance.SetSavesData(other);

            Assert.Equal(new[] { "alice" }, Journal.GetAllJournalFriends().Select(x => x.Id));
            Journal.UnlockJournalFriend("veronica");
            // The unlock writes into the object now in use, appended after alice.
            Assert.Equal(new[] { "alice", "veronica" }, other.JB.friends);
        }

        [Fact]
        public void TheJournalOpenedFromTheGardenShowsTheFriendsMet()
        {
            StartInGarden();
            Journal.UnlockJournalFriend("veronica");
            Journal.UnlockJournalFriend("alice");

            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
            EngineHost.RunFor(0.5f);

            var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL);
            Assert.NotNull(dialog);
            Assert.True(dialog.IsOpened);
            var friends = dialog.GetComponentInChildren<UIJournalFriendsContainer>();
            // The keys are sorted because the container's own order is not what the test checks.
            Assert.Equal(new[] { "alice", "veronica" }, friends.GetAllItems().Keys.OrderBy(x => x));
            Assert.All(friends.GetAllItems().Values, x => Assert.True(x.gameObject.activeSelf));
        }

        [Fact]
        public void ACutscenesPauseOnAnyKeyWaitsForTheCharacterDialogsAcceptButton()
        {
            StartInGarden();
            var pause = new PauseAction { WaitForAnyKey = true };
            pause.Start();
            EngineHost.RunFor(1f);
            // A second of time and an Update leave the pause Running: with WaitForAnyKey, time
            // alone does not end it.
            pause.Update();
            Assert.Equal(ScActionBase.State.Running, pause.CurrentState);

            var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>(UIConstants.DIALOG_CHARACTER_DIALOGUE);
            Assert.True(dialog.goSkipButton.activeSelf);
            // The accept button ends the pause at once, with no frame run between the click and
            // the check.
            dialog.OnAcceptedButtonClick();

            Assert.Equal(ScActionBase.State.Completed, pause.CurrentState);
            var timed = new PauseAction { Duration = 0.5f };
            timed.Start();
            // 0.6 seconds run past the 0.5 duration, so the next Update completes the timed pause.
            EngineHost.RunFor(0.6f);
            timed.Update();
            Assert.Equal(ScActionBase.State.Completed, timed.CurrentState);
        }

        [Fact]
        public void TheCutscenesConditionsReadTheMatch3SceneTheLevelAndTheClock()
        {
            StartInGarden();
            Assert.False(GameManager.Match3Module.IsActive);
            var inGarden = new Match3ModuleConditionNode { isActive = false };
            inGarden.Update();
            // isActive = false matches the garden, where the match-3 module is inactive, so the
            // node's state holds.
            Assert.True(inGarden.GetState());

            int level = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            // With LevelCount equal to the player's level, Greater holds and Less does not; so at
            // equal values Greater is true, which the name atLeast reflects.
            var atLeast = new ConditionMatch3LevelAction { LevelCount = level, CompareType = CompareType.Greater };
            atLeast.Update();
            Assert.True(atLeast.GetState());
            var less = new ConditionMatch3LevelAction { LevelCount = level, CompareType = CompareType.Less };
            less.Update();
            Assert.False(less.GetState());

            int held = Enum.GetValues(typeof(TimeOfDay)).Cast<TimeOfDay>().Count(DateTimeUtils.IsTimeOfDay);
            // Exactly one TimeOfDay value holds at any moment, whatever the clock reads.
            Assert.Equal(1, held);
        }

        [Fact]
        public void TheGameUpdatedPopupPaysItsRewardOnce()
        {
            StartInGarden();
            GameSettings settings = ResourceManager.GetGameSettings();
            // The setting is changed on the object ResourceManager returns, so its value is put
            // back in finally even when an assertion fails.
            int shipped = settings.rewardForUpdateGame;
            settings.rewardForUpdateGame = 50;
            try
            {
                int coins = Saves.Progress.Coins;
                // Setting this flag gives the popup a reward to pay; the first payment clears it,
                // so the second call adds nothing and the balance ends at coins + 50.
                Saves.Progress.GetRewardForUpdate = true;
                var popup = UIMainController.Instance.GetWindow<UIGameUpdatedPopUp>("GameUpdated");
                popup.OpenWindow();
                Assert.Equal("50", popup.rewardCoins.text);

                popup.GetRewardForUpdateGame();
                popup.GetRewardForUpdateGame();

                Assert.Equal(coins + 50, Saves.Progress.Coins);
                Assert.False(Saves.Progress.GetRewardForUpdate);
            }
            finally
            {
                settings.rewardForUpdateGame = shipped;
            }
        }
    }

    // A lot of the garden's shop catalogue that the story gives: the catalogue of the game's resources
    // with one lot beside them (its data asset under Resources/MagicBox).
    public class StoryLotTests : GameStartFixture
    {
        public StoryLotTests()
        {
            // The lot's data file is written under the test's own resources before StartGame, so
            // the catalogue loads it at start beside the game's lots.
            string resourcesDir = OwnResources();
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(resourcesDir, "MagicBox"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(resourcesDir, "MagicBox", "fountain_gold.json"),
                "{ \"id\": \"fountain_gold\", \"SaveId\": 7, \"prices\": [ { \"currencyType\": 0, \"value\": 300 } ] }");
            StartGame();
            Assert.True(MainBootstrapper.IsInitialized);
        }


        [Fact]
        public void TheStorysUnlockLotActionGivesTheLotFreeAndAnUnknownLotIsNoFault()
        {
            ShopElement lot = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById("fountain_gold");
            int coins = MonoSingleton<StorageController>.Instance.Progress.Coins;
            Assert.True(lot.Locked);

            var action = new UnlockLotAction();
            // _lotId is private, so it is set by reflection; a rename of that field breaks the
            // test only when it runs.
            typeof(UnlockLotAction).GetField("_lotId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(action, "fountain_gold");
            action.Start();

            Assert.False(lot.Locked);
            Assert.Equal(ScActionBase.State.Completed, action.CurrentState);
            // The story's unlock gives the lot without taking its coin price.
            Assert.Equal(coins, MonoSingleton<StorageController>.Instance.Progress.Coins);
            // No assertion follows: the unknown lot passes if the call does not throw.
            MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent("no_such_lot");
        }
    }
}
