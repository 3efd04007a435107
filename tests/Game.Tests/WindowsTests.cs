// The windows and dialogs as the start joins them: the garden's main window with the saved counters,
// dialogs queued with OpenInQueue opening one after the other as each closes, and the UI's "new" marks.
using System.Reflection;
using Assets.Scripts.Core;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the game through the fixture's StartInGarden and then works through the
    /// real controllers and dialog manager, taken from ManagerLocator or the fixture's Dialogs.
    /// </summary>
    public class WindowsTests : GameStartFixture
    {
        /// <summary>
        /// Looks up a child of the window by name and returns its TMP text; a missing child throws,
        /// which fails the test.
        /// </summary>
        private static string Text(Component window, string name)
        {
            return window.transform.Find(name).GetComponent<TMP_Text>().text;
        }

        [Fact]
        public void TheGardenShowsItsMainWindowWithTheSavedCounters()
        {
            // The counters are saved with force and the engine is reset before the start, so the
            // values can reach the window only through what was saved.
            var storage = MonoSingleton<StorageController>.Instance;
            storage.Progress.Coins = 250;
            storage.Progress.Stars = 7;
            storage.Progress.Hearts = 3;
            storage.SaveAll(force: true);
            EngineHost.Reset();

            StartInGarden();

            UIGameWindow window = UIMainController.Instance.MainUIDialog;
            Assert.True(window.gameObject.activeInHierarchy);
            Assert.True(window.IsWindowCompletelyOpen());
            Assert.Equal("250", Text(window, "_coinsCountText"));
            Assert.Equal("7", Text(window, "_starsCountText"));
            Assert.Equal("3", Text(window, "_heartsCountText"));

            // The counters follow the values as the game changes them.
            GameController.Instance.AddCoins(50);
            // The texts are checked without running a frame: 250 plus 50 must show 300 and 3 plus
            // 1 must show 4 straight away.
            GameController.Instance.AddHearts(1);
            Assert.Equal("300", Text(window, "_coinsCountText"));
            Assert.Equal("4", Text(window, "_heartsCountText"));
        }

        [Fact]
        public void QueuedDialogsOpenOneAfterTheOtherAsEachCloses()
        {
            StartInGarden();
            IDialogManager dialogs = ManagerLocator.Get<IDialogManager>();
            // Each callback appends its dialog's name and close type, so the final string shows
            // both the order in which the dialogs closed and how each one closed.
            string closed = "";

            // First opens at once because nothing else is open; Second waits in the queue, and
            // Third, although added last, goes ahead of it.
            dialogs.OpenInQueue<InfoDialog>("First", p => closed += "First:" + p.CallbackType + ";");
            dialogs.OpenInQueue<InfoDialog>("Second", p => closed += "Second:" + p.CallbackType + ";");
            dialogs.OpenBeforeQueue<InfoDialog>("Third", p => closed += "Third:" + p.CallbackType + ";");

            Assert.True(dialogs.IsDialogueOpened("First"));
            Assert.True(dialogs.IsDialogueQueued("Second"));
            Assert.True(dialogs.IsDialogueQueued("Third"));
            Assert.False(dialogs.IsDialogueOpened("Second"));

            // The one put before the queue comes next; each opens once the one before it has gone.
            dialogs.GetDialogByName<InfoDialog>("First").OnAcceptButtonClick();
            // Third does not open within the accept call itself; it opens only after the engine
            // has run for a second.
            Assert.False(dialogs.IsDialogueOpened("Third"));
            EngineHost.RunFor(1f);
            Assert.True(dialogs.IsDialogueOpened("Third"));
            Assert.False(dialogs.IsDialogueOpened("Second"));

            // Escape closes Third as Denied, as the final string shows, and Second then leaves the
            // queue and opens.
            dialogs.GetDialogByName<InfoDialog>("Third").TryCloseWindowByEscapeButton();
            EngineHost.RunFor(1f);
            Assert.True(dialogs.IsDialogueOpened("Second"));
            Assert.False(dialogs.IsDialogueQueued("Second"));

            // A plain Close reports None, and once it has run its course no dialog is left open.
            dialogs.GetDialogByName<InfoDialog>("Second").Close();
            EngineHost.RunFor(1f);
            Assert.False(dialogs.HasOpenedDialogs());
            Assert.Equal("First:Accepted;Third:Denied;Second:None;", closed);
        }

        // The journal (from its button) closes by its close button, and the dialog queued behind it opens.
        [Fact]
        public void TheJournalClosesByItsButton_AndTheQueueGoesOn()
        {
            StartInGarden();
            // Invoking onClick runs the button's listeners as a real click would, and this opens
            // the journal under its name constant.
            UIMainController.Instance.MainUIDialog.transform.Find("journalButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(Dialogs.IsDialogueOpened(UIConstants.DIALOG_JOURNAL));
            // Next is queued while the journal is open, so it waits until the journal's own
            // CloseButton closes it.
            Dialogs.OpenInQueue<InfoDialog>("Next");
            Dialogs.GetDialogByName<JournalDialog>(UIConstants.DIALOG_JOURNAL).transform.Find("CloseButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            EngineHost.RunFor(1f);
            Assert.False(Dialogs.IsDialogueOpened(UIConstants.DIALOG_JOURNAL));
            Assert.True(Dialogs.IsDialogueOpened("Next"));
        }

        private static UINotification Mark(string key)
        {
            // The object stays inactive while the key is set, so Unity holds back the component's
            // Awake and OnEnable until it is activated with the key already in place.
            var go = new GameObject("mark " + key);
            go.SetActive(false);
            var mark = go.AddComponent<UINotification>();
            // The key that the prefab gives the mark.
            typeof(UINotification).GetField("_notifierId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mark, key);
            go.SetActive(true);
            return mark;
        }

        [Fact]
        public void AMarkCountsTheNewThingsUnderItsKeyUntilTheyAreViewed()
        {
            StartInGarden();
            ProgressData progress = MonoSingleton<StorageController>.Instance.Progress;
            // Both flags are set before any mark exists, so each mark has to read the current
            // flags when it is activated.
            progress.AddUInotificationFlags(UINotificationsFlags.NewQuest);
            progress.AddUInotificationFlags(UINotificationsFlags.NewStoryPhoto);

            UINotification journal = Mark(UIConstants.UI_NOTIFICATION_KEY_JOURNAL);
            UINotification quests = Mark(UIConstants.UI_NOTIFICATION_KEY_QUESTS);
            UINotification wardrobe = Mark(UIConstants.UI_NOTIFICATION_KEY_WARDROBE);
            // With two flags set the journal key shows 2, the quests key shows ! instead of a
            // number, and the wardrobe key matches neither flag, so its notifier stays hidden.
            Assert.Equal("2", Text(journal, "_number"));
            Assert.True(journal.transform.Find("_notifierGameObject").gameObject.activeSelf);
            Assert.Equal("!", Text(quests, "_number"));
            Assert.False(wardrobe.transform.Find("_notifierGameObject").gameObject.activeSelf);

            // Viewing the quests' mark clears its flag and every mark on screen follows.
            quests.ViewNotifier();
            Assert.False(progress.CheckUINotificationFlags(UINotificationsFlags.NewQuest));
            Assert.False(quests.transform.Find("_notifierGameObject").gameObject.activeSelf);
            // With one flag left under its key, the journal now shows ! instead of 1.
            Assert.Equal("!", Text(journal, "_number"));
        }
    }
}
