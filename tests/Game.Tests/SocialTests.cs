// Analytics and social features: the analytics hub, Sellador's analytics SDK and the Facebook friends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using AnalyticsDto;
using Assets.Scripts.Analytics;
using Assets.Scripts.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Analytics, social features and teams: the analytics hub as the game's start brings it up and as the
    // game's screens and controllers report to it, with the rules by which a DTO becomes an event.
    public class SocialTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary data directory, named with a fresh GUID in "N"
        /// form (32 hex digits, no dashes), so game data written by one test cannot reach another;
        /// Dispose deletes it recursively.
        /// </summary>
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "social-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the text of every Unity log message; the assertions find events in it by prefix,
        /// so the hub's log format is what these tests check.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public SocialTests()
        {
            // GAME_DATA_DIR must point at the fresh directory before the engine reset and before
            // any controller loads storage; the log hook is attached last.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            GameStartFixture.ForgetEventHandlers();
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            // Teardown undoes the constructor in reverse: the log handler is detached first, then
            // the static engine state, scene starter and bootstrapper flag are cleared so they do
            // not carry into the next test.
            Application.logMessageReceived -= OnLog;
            EngineHost.Reset();
            EngineHost.SceneStarter = null;
            MainBootstrapper.IsInitialized = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            // The directory exists only if a test wrote something, hence the check before the
            // recursive delete.
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        /// <summary>
        /// Only the message text is kept; the stack trace and log type are dropped, so an assertion
        /// cannot tell an error from an info line.
        /// </summary>
        private void OnLog(string condition, string stackTrace, LogType type)
        {
            _log.Add(condition);
        }

        // Runs frames until the condition holds, giving the stand-in server up to 30 seconds to answer.

        private AnalyticsController StartAnalytics()
        {
            // Loading storage brings up controllers that may log events of their own; clearing the
            // log afterwards leaves only the events the test itself triggers.
            MonoSingleton<StorageController>.Instance.Load();
            _log.Clear();
            return MonoSingleton<AnalyticsController>.Instance;
        }

        [Fact]
        public void TheStartOfANewPlayerReachesDevToDevAndTheBackOfficeAsTheFirstTutorialStep()
        {
            // The scene starter answers true only for GardenScene, so that is the one scene the
            // bootstrapper can start.
            EngineHost.SceneStarter = scene => scene == "GardenScene";
            new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
            // At most 60 frames are run; if IsInitialized is still false by then, the loop ends
            // and the assertions below fail instead of hanging.
            for (int i = 0; i < 60 && !MainBootstrapper.IsInitialized; i++) EngineHost.Frame();

            Assert.True(AnalyticsController.HasInstance);
            // A new player's start goes out as tutor_seq with step id 1, and the next assertion
            // needs the same event under the back office prefix, so one event reaches both sinks.
            Assert.Contains(_log, l => l.StartsWith("DevToDev: event tutor_seq") && l.Contains("tutorial_step_id: 1"));
            Assert.Contains(_log, l => l.StartsWith("[BackOffice] event tutor_seq"));
        }

        [Fact]
        public void AScreenReportsThroughTheHubAndTheHubStaysAcrossScenes()
        {
            AnalyticsController analytics = StartAnalytics();
            // The warning goes to a handler, not to the hub; the level_id parameter in the
            // resulting event shows the hub adds the current level itself.
            MemoryWarningHandler.Instance.ReceiveMemoryWarning("low memory");

            Assert.Contains(_log, l => l.StartsWith("DevToDev: event MemoryWarningReceived") && l.Contains("level_id: "));
            Assert.Contains(_log, l => l.StartsWith("[BackOffice] event MemoryWarningReceived"));

            // After a scene load and one frame the hub must be the very same object; Assert.Same
            // compares references.
            UnityEngine.SceneManagement.SceneManager.LoadScene("GardenScene");
            EngineHost.Frame();
            Assert.True(AnalyticsController.HasInstance);
            Assert.Same(analytics, AnalyticsController.Instance);
        }

        [Fact]
        public void TheFriendsListComesFromTheGameServerAfterTheLogin()
        {
            var server = new GameServerStandIn.StandInGameServer();
            // Start returns the local server's base URL, which the game reads from
            // GAME_SERVER_URL; the finally block stops the server and clears the variable even
            // when an assertion fails.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
            try
            {
                MonoSingleton<StorageController>.Instance.Load();
                bool loggedIn = false;
                // Login is asynchronous: its callback sets the flag and RunFramesUntil runs frames
                // until it flips.
                GameServer.Instance.UpdateAccountData(() => loggedIn = true);
                GameStartFixture.RunFramesUntil(() => loggedIn);
                Assert.True(GameServer.Instance.IsOnline());

                Assets.Scripts.Network.DTOs.ConnectFriendResponse friends = null;
                // Starting at true means the assertion below only passes if the callback really
                // reported no new friends.
                bool hasNewFriends = true;
                MonoSingleton<GameController>.Instance.Invite.ConnectFriends((isNew, response) => { hasNewFriends = isNew; friends = response; });
                // friends stays null until the callback runs, so this waits for the server's
                // answer.
                GameStartFixture.RunFramesUntil(() => friends != null);

                Assert.NotNull(friends);
                Assert.Empty(friends.friends);
                Assert.False(hasNewFriends);
                // With an empty friends list nobody counts as invited, so the invitation history
                // stays at zero.
                Assert.Equal(0, MonoSingleton<StorageController>.Instance.InvitationHistory.FriendsInvited);
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            }
        }

        [Fact]
        public void TheCopiedInviteLinkNamesThePlayerSignedWithTheSettingsKeyAndTheTextsIds()
        {
            MonoSingleton<StorageController>.Instance.Load();
            _log.Clear();

            // The clipboard write shows up in the log as a line starting with "Clipboard: ", which
            // is what the assertion reads.
            MonoSingleton<GameController>.Instance.Invite.CopyInviteReferenceToClipboard();

            string user = GameServer.Instance.GetActualId;
            Assert.False(string.IsNullOrEmpty(user));
            string hash;
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // The expected h parameter is rebuilt the same way: MD5 of the UTF-8 bytes of the
                // user id followed by the key, as lowercase hex with BitConverter's dashes
                // removed, 32 characters.
                hash = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(user + "YOUR_SIGN_KEY"))).Replace("-", "").ToLowerInvariant();
            }
            // The title's key is the first of the mapping and the description's the second (x 100),
            // in the first language (EN).
            Assert.Contains("Clipboard: https://studio.example/invite?u=" + user + "&h=" + hash + "&i=invite&t=0&d=100", _log);
        }

        [Fact]
        public void ADtoBecomesOneEventOfItsFieldsWithArraysNumberedFromOneAndMissingStringsAsNone()
        {
            AnalyticsController analytics = StartAnalytics();
            // A null selectedGame checks the "none" fallback, two names check the array numbering,
            // and isOpened true checks that a bool goes out as 1.
            var dto = new MoreGamesActionDto { levelId = 7, selectedGame = null, gameNames = new[] { "a", "b" }, isOpened = true };

            analytics.TrackCustom(dto);

            // Assert.Single proves the DTO yields exactly one event, not one per field; DTO field
            // names differ from the parameter names, so selectedGame becomes choose_game and
            // gameNames becomes game_showed1 and game_showed2.
            string dtd = Assert.Single(_log, l => l.StartsWith("DevToDev: event more_games_action"));
            Assert.Contains("level_id: 7", dtd);
            Assert.Contains("choose_game: none", dtd);
            Assert.Contains("game_showed1: a", dtd);
            Assert.Contains("game_showed2: b", dtd);
            Assert.Contains("opened: 1", dtd);
            Assert.Single(_log, l => l.StartsWith("[BackOffice] event more_games_action"));

            // The next event carries none of this one's parameters.
            analytics.TrackLevelFeedback(3, 4);
            // The LevelFeedback event must not contain level_id, which shows parameters built for
            // the previous event are not kept between calls.
            string feedback = Assert.Single(_log, l => l.StartsWith("DevToDev: event LevelFeedback"));
            Assert.DoesNotContain("level_id", feedback);
        }

        [Fact]
        public void RewardsReceivedTogetherAreOneEventNumberedFromOneWithTheirAmounts()
        {
            AnalyticsController analytics = StartAnalytics();
            var rewards = new RewardsList(new List<BaseReward>
            {
                BaseReward.CreateRewardByType(RewardType.Coins, 50),
                BaseReward.CreateRewardByType(RewardType.InfiniteLives, 2)
            });

            // Reward types go out in snake case, Coins as coins and InfiniteLives as
            // infinite_lives, each numbered from one with its amount right after it; the source
            // and category arguments become source_id and category.
            analytics.TrackReward(rewards, "invitation", "location");

            string dtd = Assert.Single(_log, l => l.StartsWith("DevToDev: event reward"));
            Assert.Contains("reward_id1: coins, reward_id1_amount: 50, reward_id2: infinite_lives, reward_id2_amount: 2", dtd);
            Assert.Contains("source_id: invitation", dtd);
            Assert.Contains("category: location", dtd);
        }

        [Fact]
        public void AnEventThatLeavesDevToDevOutGoesToTheBackOfficeAlone()
        {
            AnalyticsController analytics = StartAnalytics();

            // The tutorial DTO is sent both through the hub and straight to the DevToDevSystem;
            // neither may produce a DevToDev line, while the hub still forwards it to the back
            // office.
            analytics.TrackCustom(new TutorialAnalyticsEventDto { StepName = "x", StepBookmark = 2 });
            MonoSingleton<DevToDevSystem>.Instance.Custom(new TutorialAnalyticsEventDto());

            Assert.DoesNotContain(_log, l => l.StartsWith("DevToDev: event Tutorial"));
            Assert.Contains(_log, l => l.StartsWith("[BackOffice] event Tutorial"));
        }
    }

    // Sellador's analytics SDK, made by the first scene's start, creates its account at its server's stand-in
    // (SELLADOR_URL) and then sends the events it held; a player logged in to Facebook (GAME_SIGNIN=ok) gets
    // the friends that GAME_FB_FRIENDS lists, which the friends popup shows and whose game accounts the ask
    // lives popup asks through the game server.
    public class SelladorAndFriendsTests : GameStartFixture
    {
        /// <summary>
        /// Appends in OnLog happen under a lock on this list itself.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        public SelladorAndFriendsTests()
        {
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
            // The three variables are cleared and Facebook is logged out before the base teardown,
            // so a login or friend list set by one test does not carry into the next.
            Application.logMessageReceived -= OnLog;
            Environment.SetEnvironmentVariable("SELLADOR_URL", null);
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", null);
            Facebook.Unity.FB.LogOut();
            base.Dispose();
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_log) _log.Add(condition);
        }

        // The account is made at the start; the system info it held until then follows, and is taken.
        [Fact]
        public void SelladorCreatesItsAccountAtTheStartThenSendsTheEventItHeld()
        {
            var server = new SelladorServerStandIn.StandInSelladorServer();
            Environment.SetEnvironmentVariable("SELLADOR_URL", server.Start());
            try
            {
                StartGame();
                // Waits for the SystemInfo response marker, then finds its position so the line
                // two after it can be checked.
                RunFramesUntil(() => _log.Contains("[JALDATOR] RESPONSE <<<--------- SystemInfo"));
                int response = _log.IndexOf("[JALDATOR] RESPONSE <<<--------- SystemInfo");
                Assert.Contains("[JALDATOR] access_token received", _log);
                // The server's answer body must sit exactly two lines after the response marker;
                // any other log line placed between them would move this index.
                Assert.Equal("[JALDATOR] {\"success\":true}", _log[response + 2]);
            }
            finally
            {
                server.Stop();
            }
        }

        // An event sent before the account is made is held, and its caller hears of the server's answer once it goes.
        [Fact]
        public void AnEventHeldUntilTheAccountIsMadeStillCallsItsCallerBack()
        {
            var server = new SelladorServerStandIn.StandInSelladorServer();
            Environment.SetEnvironmentVariable("SELLADOR_URL", server.Start());
            try
            {
                // Only the bootstrapper is created and no frame has run, so the SDK has no account
                // yet when the level start is sent and has to queue it.
                new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
                var answers = new List<string>();
                // The callback records each response body; the assertion expects exactly one, so
                // the queued event must call back once it is finally sent.
                SelladorAnalytics.Instance.OnLevelStart(1, www => answers.Add(www.text));
                RunFramesUntil(() => _log.Contains("[JALDATOR] RESPONSE <<<--------- OnLevelStart"));
                // "add to waitline" is the SDK's log record that the event was queued instead of
                // sent.
                Assert.Contains("[JALDATOR] add to waitline OnLevelStart", _log);
                Assert.Equal(new[] { "{\"success\":true}" }, answers);
            }
            finally
            {
                server.Stop();
            }
        }

        // The friends come from Facebook; the friends popup lists them; asking them for lives reaches the server.
        [Fact]
        public void FacebookFriendsComeAndTheFriendsPopupListsThemAndAskingLivesReachesTheServer()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            // Friends are given as id:name pairs separated by commas, here two friends, f1 Ann and
            // f2 Bob.
            Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", "f1:Ann,f2:Bob");
            string url = StartGameServer();
            StartInGarden();
            // The device login yields a session first; the wait below also requires a different
            // session id, showing the account was logged in again as the Facebook user.
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            string deviceSession = GameServer.Instance.Account.SessionId;
            FacebookSocialPlatform facebook = MonoSingleton<SocialController>.Instance.FriendsPlatform;
            facebook.LoginToFbWithInternetChecking();
            RunFramesUntil(() => facebook.GetFriends().Count == 2 && GameServer.Instance.Account.SessionId != deviceSession);
            Assert.Equal(new[] { "Ann", "Bob" }, facebook.GetFriends().Select(x => x.FriendName));

            facebook.TryOpenFrendiesPopUp();
            var frendies = UIMainController.Instance.GetWindow<UIFrendiesPopUp>(UIConstants.POPUP_FRENDIES);
            Assert.True(frendies.IsWindowVisible());
            // The popup shows one item per friend, so two here.
            Assert.Equal(2, frendies.frendiesContainer.GetAllItems().Count);

            facebook.TryOpenAskLives();
            var ask = UIMainController.Instance.GetWindow<UIAskSendLifesPopup>(UIConstants.DIALOG_ASK_SEND_LIVES);
            // The ask popup fills its list asynchronously, hence the frame wait.
            RunFramesUntil(() => ask.FriendsContainer.GetAllItems().Count == 2);
            ask.CheckAll();
            // One frame lets the UI pick up the checked friends before the button is pressed.
            EngineHost.Frame();
            ask.AskLifesButton.onClick.Invoke();
            var http = new HttpClient();
            // To see what Ann received, the test logs in to the server itself as friend f1 and
            // takes the sid from the answer's data object, prefixed with "Session " for later
            // requests.
            var login = new HttpRequestMessage(HttpMethod.Post, url + "v2/link.login") { Content = new StringContent("{}") };
            login.Headers.TryAddWithoutValidation("Authorization", "Facebook friend f1");
            string ann = "Session " + (string)JObject.Parse(http.Send(login).Content.ReadAsStringAsync().Result)["data"]["sid"];
            // Lists Ann's gifts with a synchronous HttpClient.Send call each time it is invoked.
            Func<JArray> annsMessages = () =>
            {
                var all = new HttpRequestMessage(HttpMethod.Post, url + "v2/gifts_v2.all") { Content = new StringContent("{}") };
                all.Headers.TryAddWithoutValidation("Authorization", ann);
                return (JArray)JObject.Parse(http.Send(all).Content.ReadAsStringAsync().Result)["data"];
            };
            // Asking for lives is asynchronous, so this polls the server every frame until Ann has
            // one message.
            RunFramesUntil(() => annsMessages().Count == 1);
            JToken request = Assert.Single(annsMessages());
            // isReq true marks the message as a request for lives, and aid must be the asking
            // player's user id.
            Assert.True((bool)request["isReq"]);
            Assert.Equal(GameServer.Instance.Account.UserId, (string)request["aid"]);
        }
    }
}
