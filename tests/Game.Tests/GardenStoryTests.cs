// The garden's story as the garden's load joins it: a story of four days moves on to the next day once
// the day's quests are done, at the next load, and keeps its day in the saves; a timed quest stays until its
// time is over and then ends; the character dialog shows the story's line and closes as the cutscene ends,
// so the journal opens after it; a cutscene moves the garden's main camera; a chapter's reward mail holds its
// cutscene until its popup closes; the top panel follows coins paid without a refresh asked for; an owned pet
// and its reward icon come back after a restart.
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GardenStoryTests : GameStartFixture
    {
        // The garden's quest book of the test: one <day> per entry, each the quests' attributes.
        private void Start(params string[] days)
        {
            string book = Path.Combine(OwnResources(), "settings", "quests.xml");
            File.Delete(book);
            File.WriteAllText(book, "<quests><mainstory><chapter id=\"Chapter1\" locationindex=\"1\">" +
                string.Concat(days.Select(d => "<day>" + d + "</day>")) + "</chapter></mainstory></quests>");
            ForgetScenesSettings();
            StartInGarden();
        }

        // The scenes' settings, kept for the process's life, are read again with the test's book, and
        // after it with the game's.
        private static void ForgetScenesSettings()
        {
            typeof(GameManager.SceneModule).GetField("_settingsContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        public override void Dispose()
        {
            base.Dispose();
            ForgetScenesSettings();
        }

        private static string Entry(string id, int sid, string more = "")
        {
            return "<quest id=\"" + id + "\" sid=\"" + sid + "\" title=\"" + id + "\" priceStars=\"0\" questsOnStart=\"\" questsOnFinish=\"\" " + more + " />";
        }

        private static string[] QuestsPage()
        {
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
            EngineHost.RunFor(0.5f);
            return Dialogs.GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL).questsContainer.GetAllAvailableQuests()
                .Select(x => x.GetQuest().Id).ToArray();
        }

        private static void StartQuest(string id)
        {
            UIQuestElement element = Dialogs.GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL).questsContainer
                .GetAllAvailableQuests().Single(x => x.GetQuest().Id == id);
            element.transform.Find("_startButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.Frame();
            UIMainController.Instance.GetWindow<ConfirmUnlockQuestByKeysPopup>("ConfirmUnlockQuestByKeysPopup").OnAcceptButtonClick();
            EngineHost.RunFor(0.5f);
        }

        private static void Restart()
        {
            EngineHost.Reset();
            StartInGarden();
        }

        [Fact]
        public void TheStoryMovesToTheNextDayOnceTheDaysQuestsAreDoneAndKeepsItsDay()
        {
            Start(Entry("q_1", 1), Entry("q_2", 2), Entry("q_3", 3), Entry("q_4", 4));
            Assert.Equal(new[] { "q_1" }, QuestsPage());
            StartQuest("q_1");
            Assert.Empty(QuestsPage());

            // Each next load moves the story on from the day that the saves keep.
            foreach (string next in new[] { "q_2", "q_3", "q_4" })
            {
                Restart();
                Assert.Equal(new[] { next }, QuestsPage());
                StartQuest(next);
            }
        }

        [Fact]
        public void ATimedQuestStaysUntilItsTimeIsOverAndThenEnds()
        {
            Start(Entry("q_pond", 1, "duration=\"3600\""));
            QuestsPage();
            StartQuest("q_pond");
            Quest pond = MonoSingleton<QuestSystem>.Instance.GetQuestByName("q_pond");
            Assert.Equal(Quest.State.Building, pond.Status);

            // Its end time passes.
            typeof(Quest).GetField("_endTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(pond, DateTimeUtils.GetCurrentTime() - 1);
            EngineHost.Frame();
            Assert.Equal(Quest.State.Complete, pond.Status);
        }

        [Fact]
        public void TheCharacterDialogShowsTheStorysLineAndClosesAsTheCutsceneEndsSoTheJournalOpens()
        {
            Start(Entry("q_talk", 1, "onstart=\"Quest1Start\""));
            QuestsPage();
            StartQuest("q_talk");
            var dialog = Dialogs.GetDialog<CharacterDialog>(UIConstants.DIALOG_CHARACTER_DIALOGUE);
            Assert.Equal("The fountain has run dry. Let's mend it!", dialog.dialogueTextElement.text);
            Assert.Equal("Alice", dialog.characterNameTextElement.text);

            dialog.OnAcceptedButtonClick();
            EngineHost.RunFor(0.5f);
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_CHARACTER_DIALOGUE));
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OpenJournal();
            EngineHost.RunFor(0.5f);
            Assert.True(Dialogs.IsDialogueOpened(UIConstants.DIALOG_JOURNAL));
        }

        // A quest's start cutscene in the test's own settings (NAMEStart): one stage of the given actions.
        private string WriteStartCutscene(string name, params string[] actions)
        {
            string settings = Path.Combine(OwnResources(), "settings");
            File.WriteAllText(Path.Combine(settings, name + "Start.json"), "{ \"stages\": [ \"settings/" + name + "Stage\" ] }");
            File.WriteAllText(Path.Combine(settings, name + "Stage.json"), "{ \"stageName\": \"" + name.ToLowerInvariant() +
                "\", \"actions\": [ " + string.Join(", ", actions.Select(a => "\"" + a + "\"")) + " ] }");
            return settings;
        }

        [Fact]
        public void ACutscenesCameraMoveMovesTheGardensMainCamera()
        {
            string settings = WriteStartCutscene("Look", "settings/LookAtPond");
            File.WriteAllText(Path.Combine(settings, "LookAtPond.json"), "{ \"m_Script\": \"CameraAction\", \"Target\": { \"x\": 3, \"y\": 2 }, \"Time\": 0.5 }");
            Start(Entry("q_look", 1, "onstart=\"LookStart\""));
            QuestsPage();
            StartQuest("q_look");
            EngineHost.RunFor(1f);

            Assert.Equal(Quest.State.Complete, MonoSingleton<QuestSystem>.Instance.GetQuestByName("q_look").Status);
            Assert.Equal("MainCamera", Camera.main.tag);
            Assert.Equal(0f, Vector2.Distance(new Vector2(3f, 2f), GameController.Instance.GetMainCamera().transform.position), 1);
        }

        // A cutscene's chapter reward pays the chapter's mail and holds the cutscene until the mail's popup
        // closes: the stage's next action (the puppy's unlock) waits for it.
        [Fact]
        public void AChapterRewardHoldsTheCutsceneUntilItsMailPopupCloses()
        {
            string settings = WriteStartCutscene("Gift", "settings/ChapterGift", "settings/Cutscenes/UnlockPuppy");
            File.WriteAllText(Path.Combine(settings, "ChapterGift.json"), "{ \"m_Script\": \"ChapterRewardAction\" }");
            Start(Entry("q_gift", 1, "onstart=\"GiftStart\""));
            QuestsPage();
            int coins = GameController.Instance.GetCoins();
            StartQuest("q_gift");
            var popup = UIMainController.Instance.GetWindow<UIBaseMailPopup>("MailPopup");
            Assert.True(popup.IsWindowVisible());
            Assert.Equal(coins + 100, GameController.Instance.GetCoins());
            Assert.True(MonoSingleton<ActionManager>.Instance.IsRunning);
            Assert.Null(GameController.Instance.Characters.GetCharacterByName("Puppy"));

            popup.OnContinueButtonClick();
            EngineHost.RunFor(1f);
            Assert.False(MonoSingleton<ActionManager>.Instance.IsRunning);
            Assert.NotNull(GameController.Instance.Characters.GetCharacterByName("Puppy"));
        }

        [Fact]
        public void TheTopPanelFollowsCoinsPaidWithoutARefreshAskedFor()
        {
            StartInGarden();
            int coins = GameController.Instance.GetCoins();
            new DorberoIdRewardManager().AddRewardCoins();
            int paid = ResourceManager.GetGameSettings().facebook_login_reward_coins;
            Transform panel = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").transform;
            Assert.Equal((coins + paid).ToString(), panel.Find("_coinsCountText").GetComponent<TMPro.TMP_Text>().text);
        }

        [Fact]
        public void AnOwnedPetAndItsRewardIconComeBackAfterARestartUntilTheRewardIsTaken()
        {
            StartInGarden();
            new SimpleAnimalReward("Puppy").ReceiveReward();
            Restart();
            Transform icons = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").charactersIconsContainer.iconsRoot;
            Assert.NotNull(GameController.Instance.Characters.GetCharacterByName("Puppy"));
            Assert.Equal(1, icons.childCount);

            icons.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Restart();
            icons = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").charactersIconsContainer.iconsRoot;
            Assert.NotNull(GameController.Instance.Characters.GetCharacterByName("Puppy"));
            Assert.Equal(0, icons.childCount);
        }
    }
}
