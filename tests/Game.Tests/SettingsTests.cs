// The settings window and the rate-us and follow-us popups as the start joins them: opened and
// answered by clicks on their buttons, as the player clicks.
using Assets.Scripts.Core;
using Assets.Scripts.UI.Popups.FollowUsPopUp;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every test starts in the garden through the fixture, so the main window and its windows
    /// exist before the first click.
    /// </summary>
    public class SettingsTests : GameStartFixture
    {
        public SettingsTests()
        {
            StartInGarden();
        }

        // As the player's click: the object's pointer-click handlers, then a second for the window to move.
        private static void Click(Component window, string name)
        {
            // The name is a path under the window; a path that matches nothing makes Find return
            // null, and the test stops there.
            GameObject go = window.transform.Find(name).gameObject;
            Assert.True(go.activeInHierarchy, name + " is not active");
            // pointerPress is the clicked object itself, as the event system would set it for a
            // real press.
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = go };
            // Every IPointerClickHandler on the object is called, so a Toggle flips and a Button
            // runs its onClick, as they would on a real click.
            foreach (var handler in go.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
            EngineHost.RunFor(1f);
        }

        private static bool IsOpen(UIBaseWindow window)
        {
            // A window that is active but still opening counts as not open; IsWindowCompletelyOpen
            // must also hold.
            return window.gameObject.activeInHierarchy && window.IsWindowCompletelyOpen();
        }

        [Fact]
        public void SettingsOpensFromTheMainWindowItsTogglesChangeTheSavedSettingsAndItCloses()
        {
            Click(UIMainController.Instance.MainUIDialog, "_settingsButton");
            var settings = UIMainController.Instance.GetWindow<UISettingsWindow>("Settings");
            Assert.True(IsOpen(settings));
            // In a fresh save, sound starts on.
            Assert.True(settings.transform.Find("_soundToggle").GetComponent<Toggle>().isOn);

            // The toggle flips to off, and the audio manager follows it for both sound and music.
            Click(settings, "_soundToggle");
            Click(settings, "_musicToggle");
            Assert.False(MonoSingleton<AudioManager>.Instance.IsSoundOn());
            Assert.False(MonoSingleton<AudioManager>.Instance.IsMusicOn());

            Click(settings, "_closeButton");
            // Closing the settings window deactivates its object.
            Assert.False(settings.gameObject.activeInHierarchy);

            // Saved: the next start finds them off.
            EngineHost.Reset();
            // After Reset nothing runs; a new MainBootstrapper starts the game again, and two
            // seconds let it build the main window before the click.
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            EngineHost.RunFor(2f);
            Click(UIMainController.Instance.MainUIDialog, "_settingsButton");
            settings = UIMainController.Instance.GetWindow<UISettingsWindow>("Settings");
            // The toggles come back off, read from the saved settings.
            Assert.False(settings.transform.Find("_soundToggle").GetComponent<Toggle>().isOn);
            Assert.False(settings.transform.Find("_musicToggle").GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void TheRateUsAndFollowUsPopupsOpenAndAnswer()
        {
            Click(UIMainController.Instance.MainUIDialog, "_settingsButton");
            Click(UIMainController.Instance.GetWindow<UISettingsWindow>("Settings"), "_rateUsButton");
            var rateUs = UIMainController.Instance.GetWindow<UIRateUsPopUp>("RateUs");
            Assert.True(IsOpen(rateUs));

            // Five stars (the popup's first rating): the player is sent to the store's review.
            Click(rateUs, "_okButton");
            Assert.False(rateUs.gameObject.activeInHierarchy);
            // Only the high rating sets EverClickRateUs and creates AndroidInAppReviewManager, the
            // store's review path.
            Assert.True(MonoSingleton<StorageController>.Instance.Progress.EverClickRateUs);
            Assert.True(MonoSingleton<AndroidInAppReviewManager>.HasInstance);

            // The setting is changed before the popup opens, so both its label and its reward use
            // 40.
            ResourceManager.GetGameSettings().follow_us_reward_value = 40;
            int coins = GameController.Instance.GetCoins();
            var followUs = UIMainController.Instance.GetWindow<UIFollowUsPopUp>("FollowUs");
            followUs.OpenWindow();
            EngineHost.RunFor(1f);
            Assert.Equal("40", followUs.transform.Find("_rewardLabel").GetComponent<TMP_Text>().text);

            Click(followUs, "_okButton");
            Assert.False(followUs.gameObject.activeInHierarchy);
            Assert.True(MonoSingleton<StorageController>.Instance.Progress.EverClickFollowUs);
            // The reward is paid once: exactly 40 more coins than before the click.
            Assert.Equal(coins + 40, GameController.Instance.GetCoins());
            Assert.True(IsOpen(UIMainController.Instance.GetWindow<UIRewardWindow>("RewardReceived")));
        }

        // The third star clicked fills three stars; a rating of three closes the popup without the store.
        [Fact]
        public void ALowRatingClosesTheRateUsPopupWithoutTheStore()
        {
            var rateUs = UIMainController.Instance.GetWindow<UIRateUsPopUp>("RateUs");
            rateUs.OpenWindow();
            EngineHost.RunFor(1f);
            // Clicking Star3 fills the stars up to the third: Star3's Fill is shown and Star4's is
            // hidden.
            Click(rateUs, "Star3");
            Assert.True(rateUs.transform.Find("Star3/Fill").gameObject.activeSelf);
            Assert.False(rateUs.transform.Find("Star4/Fill").gameObject.activeSelf);

            Click(rateUs, "_okButton");
            Assert.False(rateUs.gameObject.activeInHierarchy);
            // A rating of 3 sets neither the flag nor the review manager, unlike the five-star
            // answer in the test above.
            Assert.False(MonoSingleton<StorageController>.Instance.Progress.EverClickRateUs);
            Assert.False(MonoSingleton<AndroidInAppReviewManager>.HasInstance);
        }

        // The language's button of the shipped Arabic texts switches the window's texts and keeps the choice.
        [Fact]
        public void ALanguageButtonSwitchesTheTextsAndKeepsTheChoice()
        {
            Click(UIMainController.Instance.MainUIDialog, "_settingsButton");
            var settings = UIMainController.Instance.GetWindow<UISettingsWindow>("Settings");
            // The language is stored in PlayerPrefs, so it is set back to EN in the finally, even
            // when an assert fails.
            try
            {
                Click(settings, "_languagesGrid/AR/_button");
                Assert.Equal("AR", settings.transform.Find("_languageCodeTextElement").GetComponent<TMP_Text>().text);
                // The Facebook button's label switches to the Arabic text shipped with the game.
                Assert.Equal("تسجيل الدخول", settings.transform.Find("_fbButtonText").GetComponent<TMP_Text>().text);
                Assert.Equal("AR", PlayerPrefs.GetString("Language"));
            }
            finally
            {
                LocalizationUtils.SwitchLanguage("EN", null);
            }
        }

        // Facebook's button (GAME_SIGNIN=ok): the sign-in window shows the log-in reward and its login gives it; logged out
        // and in again, it gives nothing more.
        [Fact]
        public void FacebooksButtonLogsInWithItsRewardOnce_AndOut()
        {
            System.Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            try
            {
                Click(UIMainController.Instance.MainUIDialog, "_settingsButton");
                var settings = UIMainController.Instance.GetWindow<UISettingsWindow>("Settings");
                // The coins before the login are the base that the reward is checked against.
                int coins = GameController.Instance.GetCoins();
                Click(settings, "_buttonFacebook");
                // The sign-in window's label shows facebook_login_reward_coins from the game
                // settings.
                Assert.Equal(ResourceManager.GetGameSettings().facebook_login_reward_coins.ToString(), UIMainController.Instance.GetWindow("FacebookSignIn").transform.Find("_rewardMoneyLabel").GetComponent<TMP_Text>().text);
                Click(UIMainController.Instance.GetWindow("FacebookSignIn"), "LoginButton");
                // The login finishes over later frames, so frames run until the coins change.
                GameStartFixture.RunFramesUntil(() => GameController.Instance.GetCoins() != coins);
                Assert.Equal(coins + ResourceManager.GetGameSettings().facebook_login_reward_coins, GameController.Instance.GetCoins());
                Assert.Equal("Log out", settings.transform.Find("_fbButtonText").GetComponent<TMP_Text>().text);

                // While logged in, the button logs out, and its label goes back to "Log in".
                Click(settings, "_buttonFacebook");
                Assert.Equal("Log in", settings.transform.Find("_fbButtonText").GetComponent<TMP_Text>().text);
                Click(settings, "_buttonFacebook");
                // Logging in again also finishes over later frames: they run until FriendsPlatform
                // reports the login, then one second more for the label.
                GameStartFixture.RunFramesUntil(() => MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn());
                EngineHost.RunFor(1f);
                Assert.Equal("Log out", settings.transform.Find("_fbButtonText").GetComponent<TMP_Text>().text);
                // The coins are the same as after the first login, so a second login gives no
                // second reward.
                Assert.Equal(coins + ResourceManager.GetGameSettings().facebook_login_reward_coins, GameController.Instance.GetCoins());
            }
            finally
            {
                // Clearing GAME_SIGNIN and logging out of Facebook in the finally lets later tests
                // start signed out.
                System.Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
                Facebook.Unity.FB.LogOut();
            }
        }
    }
}
