// The back-office SDK as a game joins it (BackOffice.InitSDK, then DorberoId.Init on
// BackOffice.Initialize; RemoteConfigs.Init and FetchConfigs), against the back-office servers'
// stand-in on a loopback port: a guest account on a new device and its restore from the encrypted
// local storage, the e-mail and code log-in, remote configs fetched and kept, and a start with no
// connection. Then the overlay as the game opens it (DorberoIdOverlayManager, after the game's start
// has started Dorbero ID and the remote configs), its windows made from their prefabs and reached by
// clicks as the player does: the e-mail log-in with a pending code request over a restart, the main
// window's apps, linking and unlinking sign-in services, signing out and picking the remembered account,
// the error and no-connection windows; the A/B group and the Dorbero ID reward. The SDK keeps its state
// in statics; a "new start" clears them as a new process would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets.Scripts.Core;
using BackOfficeSDK;
using BackOfficeServerStandIn;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test gets its own temporary data directory and a freshly started back-office server,
    /// both handed to the game through environment variables, and then has its static state cleared
    /// by NewStart. Dispose stops the server, clears the state again, logs out of Facebook, removes
    /// the variables and deletes the directory.
    /// </summary>
    public class BackOfficeTests : IDisposable
    {
        /// <summary>
        /// These flags reach private and static members; the tests read and reset SDK internals
        /// that have no public access.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private const int MaxFrames = 3000; // 10 ms of real time each: about 30 s at most

        private readonly string _dataDir;
        private readonly BackOfficeServer _server = new BackOfficeServer();

        public BackOfficeTests()
        {
            // The N-format GUID makes the directory unique per test instance, so an account or
            // config saved by one test is never restored in another.
            _dataDir = Path.Combine(Path.GetTempPath(), "backoffice-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            // Start returns the server's base URL; it is set before NewStart and before any SDK
            // call in the test.
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", _server.Start());
            // Clears whatever an earlier test left in the statics, since all tests share them.
            NewStart();
        }

        public void Dispose()
        {
            _server.Stop();
            NewStart();
            Facebook.Unity.FB.LogOut();
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", null);
            Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            // The directory may not exist if nothing was saved during the test.
            if (Directory.Exists(_dataDir))
                Directory.Delete(_dataDir, true);
        }

        /// <summary>
        /// One object serves as both the init listener and the SDK logger, so StartDorberoId can
        /// pass the same instance to SetLogger and Init. Either callback sets Done, which is what
        /// RunUntil waits for.
        /// </summary>
        private class InitListener : IDorberoIdInitializationListener, BackOfficeSDK.ILogger
        {
            public bool Done;
            public Account Account;
            public Account Restored; // the account right after Init, before the server answered
            public string Failure;

            public void OnInitialized(Account account) { Done = true; Account = account; }
            /// <summary>
            /// A failure still carries an account; the offline test reads the cached account from
            /// here.
            /// </summary>
            public void OnInitializationFailed(Account account, string reason) { Done = true; Account = account; Failure = reason; }
            public void LogDebug(string message) { Console.WriteLine("[DORBERO ID] " + message); }
            public void LogError(string message) { Console.WriteLine("[DORBERO ID] error: " + message); }
        }

        // A new start of the game: the engine's objects and the SDK's static state go.
        private static void NewStart()
        {
            EngineHost.Reset();
            GameStartFixture.ForgetEventHandlers();
            // Nulls the Dorbero ID service and replaces the RemoteConfigs service with a new
            // instance made through its non-public constructor (the true argument). Then it sets
            // both BackOffice flags back to false.
            typeof(DorberoId).GetField("_service", Any).SetValue(null, null);
            var remoteConfigs = typeof(RemoteConfigs).GetField("service", Any);
            remoteConfigs.SetValue(null, Activator.CreateInstance(remoteConfigs.FieldType, true));
            typeof(BackOffice).GetProperty("IsInitialized", Any).SetValue(null, false);
            typeof(BackOffice).GetField("_isInitializing", Any).SetValue(null, false);
            // Nulling the Initialize event's backing field drops every handler added by earlier
            // StartDorberoId calls. Otherwise the next InitSDK would also run an old listener's
            // Init.
            typeof(BackOffice).GetField("Initialize", Any).SetValue(null, null);
        }

        private static void RunUntil(Func<bool> condition)
        {
            // The condition is checked before each frame, so one that is already true costs no
            // frame. Each pass sleeps 10 ms of wall time so the server can answer, then advances
            // the engine by one frame time.
            for (int i = 0; i < MaxFrames && !condition(); i++)
            {
                Thread.Sleep(10);
                EngineHost.RunFor(EngineHost.FrameTime);
            }
            // The condition is checked once more after the loop, so a timeout fails with this
            // message instead of returning quietly.
            Assert.True(condition(), "not done within " + MaxFrames + " frames");
        }

        // As DorberoIdUsageExample.Init does it, then frames until the init's answer.
        private static InitListener StartDorberoId()
        {
            var listener = new InitListener();
            DorberoId.SetLogger(listener);
            BackOffice.InitSDK();
            // The handler runs when BackOffice raises Initialize during the frames below. It
            // starts Dorbero ID and at once captures CurrentAccount, which is the account restored
            // from local storage before any server answer, or null on a new device.
            BackOffice.Initialize += success =>
            {
                DorberoId.Init(listener);
                listener.Restored = DorberoId.CurrentAccount;
            };
            RunUntil(() => listener.Done);
            return listener;
        }

        // The SDK's internal service, server client and promises, as its overlay windows use them.
        private static object Get(object target, string name)
        {
            var type = target.GetType();
            var field = type.GetField(name, Any);
            // The field is tried first, then the property; a name that is neither makes
            // GetProperty return null, and the call throws.
            return field != null ? field.GetValue(target) : type.GetProperty(name, Any).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // The method is looked up by name only, and the arguments are passed as given.
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        private static object Send(object request)
        {
            // Send returns a promise; its private _isResolved flag is polled through frames, and
            // then _value is returned. That value is the answer object whose isError, data and
            // internalClientError members the tests read.
            object promise = Call(request, "Send");
            RunUntil(() => (bool)Get(promise, "_isResolved"));
            return Get(promise, "_value");
        }

        private static object DorberoIdService()
        {
            return typeof(DorberoId).GetField("_service", Any).GetValue(null);
        }

        private static JToken RemoteConfig(string key)
        {
            object service = typeof(RemoteConfigs).GetField("service", Any).GetValue(null);
            var configs = (Dictionary<string, JToken>)Get(Call(service, "GetRuntimeConfig"), "configs");
            // Gives null both when no configs are loaded and when the key is missing.
            return configs != null && configs.TryGetValue(key, out var value) ? value : null;
        }

        private static int ErrorCode(string name)
        {
            // Error codes are read from DorberoIdConstants, so the tests compare against whatever
            // value the SDK defines.
            return (int)typeof(DorberoId).Assembly.GetType("BackOfficeSDK.DorberoIdConstants").GetField(name, Any).GetValue(null);
        }

        // The code that the server stand-in "sent" for its one pending code request.
        private uint SentCode()
        {
            // Reaches the server's pending code requests through its _accounts object. Single
            // throws unless exactly one request is pending, so each test asks for at most one
            // code.
            var requests = (System.Collections.IDictionary)Get(Get(_server, "_accounts"), "_codeRequests");
            return (uint)Get(requests.Values.Cast<object>().Single(), "code");
        }

        // The game's start as MainBootstrapper makes it, then frames until Dorbero ID is initialized.
        private static void StartGame()
        {
            DorberoIdOverlayManager.Init();
            // If initialization fails, IsInitialized stays false and RunUntil fails the test after
            // MaxFrames.
            RunUntil(() => DorberoId.IsInitialized);
        }

        // A registered account of that e-mail, logged in with its code as the code window does it.
        private void Register(string email)
        {
            object server = Get(DorberoIdService(), "Server");
            // Runs Auth with the e-mail and a null second argument, takes requestId from the
            // answer, submits the server's code for it, and passes the answer's data to
            // UpdateRegisteredAccount. These are the code window's steps without its UI.
            string requestId = (string)Get(Get(Send(Call(server, "Auth", email, null)), "data"), "requestId");
            Call(DorberoIdService(), "UpdateRegisteredAccount", Get(Send(Call(server, "SubmitCode", requestId, SentCode())), "data"));
        }

        private static void ShowOverlay()
        {
            // A new manager is made for each call; its windows are later reached through Find.
            new DorberoIdOverlayManager().ShowOverlay();
        }

        // The active object of that name or path (the last one, as the player finds it).
        private static GameObject Find(string name)
        {
            // Searches every active object under all root objects by full path, accepting a whole
            // match or a match after a slash. For example, A/Window/_closeButton matches
            // "Window/_closeButton" and "_closeButton" but not "Button". LastOrDefault takes the
            // last match in root order and depth-first order.
            return EngineHost.RootGameObjects().SelectMany(Subtree).Where(g => g.activeInHierarchy)
                .LastOrDefault(g => PathOf(g) == name || PathOf(g).EndsWith("/" + name, StringComparison.Ordinal));
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            // Pre-order: each parent comes before its children, recursively.
            yield return go;
            foreach (Transform child in go.transform)
                foreach (var g in Subtree(child.gameObject))
                    yield return g;
        }

        private static string PathOf(GameObject go)
        {
            string path = go.name;
            // Prepends each ancestor's name with a slash until the root, so a child B of root A
            // gives "A/B".
            for (var p = go.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        private static void WaitFor(string name)
        {
            RunUntil(() => Find(name) != null);
        }

        // As the player's click: the object's pointer-click handlers.
        private static void Click(string name)
        {
            var go = Find(name);
            Assert.True(go != null, "no active " + name);
            // Builds a left-button event with pointerPress set, then calls every
            // IPointerClickHandler on the object directly, without a raycast. The assertion above
            // fails first when no active object has that name.
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = go };
            foreach (var handler in go.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
        }

        private static bool Linked(string serviceType)
        {
            // Called through reflection with the service type name, such as "google".
            return (bool)Call(DorberoId.CurrentAccount, "IsAnyAccountLinked", serviceType);
        }

        private static void Type(string name, string text)
        {
            Find(name).GetComponent<InputField>().text = text;
        }

        private static string Text(string name)
        {
            return Find(name).GetComponent<Text>().text;
        }

        /// <summary>
        /// Objects made from a prefab carry the "(Clone)" suffix in their names.
        /// </summary>
        private const string MainWindow = "Window - Main(Clone)";
        private const string CodeWindow = "Window - CodeEntering(Clone)";

        [Fact]
        public void ANewDeviceGetsAGuestAccountThatTheNextStartRestores()
        {
            var first = StartDorberoId();
            Assert.Null(first.Failure);
            Assert.True(DorberoId.IsInitialized);
            Assert.NotNull(first.Account);
            Assert.False(first.Account.IsRegistered);
            // Null because a new device has nothing stored before the server answers.
            Assert.Null(first.Restored);

            // The local storage is encrypted: the token is not in the file.
            string file = Path.Combine(_dataDir, "dorbero", "dorberoid.data");
            // The file is decoded as UTF-8 and must not contain the token text anywhere.
            Assert.DoesNotContain(first.Account.Token, System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(file)));

            // The server keeps running and the data directory stays, so the next start reads the
            // saved file.
            NewStart();
            var next = StartDorberoId();
            Assert.NotNull(next.Restored);
            // The restored account is marked as cached and has the same Id both before and after
            // the server's answer.
            Assert.True(next.Restored.IsCached);
            Assert.Equal(first.Account.Id, next.Restored.Id);
            Assert.Null(next.Failure);
            Assert.Equal(first.Account.Id, next.Account.Id);
        }

        [Fact]
        public void AnEmailAndItsCodeLogIn_AWrongCodeIsRefused()
        {
            var guest = StartDorberoId().Account;
            object service = DorberoIdService();
            object server = Get(service, "Server");

            // Goes through the SDK's internal server client rather than through the overlay
            // windows.
            object auth = Send(Call(server, "Auth", "player@example.com", null));
            Assert.False((bool)Get(auth, "isError"));
            string requestId = (string)Get(Get(auth, "data"), "requestId");
            uint code = SentCode();

            // The wrong code is the right one plus 1, or 100000 when the code is 999999, so it
            // stays six digits: 123456 gives 123457, and 999999 gives 100000.
            object wrong = Send(Call(server, "SubmitCode", requestId, code == 999999 ? 100000u : code + 1));
            Assert.True((bool)Get(wrong, "isError"));
            Assert.Equal(ErrorCode("ERROR_CODE_NOT_VALID"), (int)Get(Get(wrong, "internalClientError"), "code"));
            // A refused code leaves the guest unregistered.
            Assert.False(DorberoId.CurrentAccount.IsRegistered);

            object right = Send(Call(server, "SubmitCode", requestId, code));
            Assert.False((bool)Get(right, "isError"));
            // What the code window does with the answer.
            Call(service, "UpdateRegisteredAccount", Get(right, "data"));
            Assert.True(DorberoId.CurrentAccount.IsRegistered);
            // Registering keeps the guest's Id, so the same account is upgraded rather than
            // replaced.
            Assert.Equal(guest.Id, DorberoId.CurrentAccount.Id);
            Assert.Equal("player@example.com", Get(Get(DorberoId.CurrentAccount, "internalAccount"), "email"));
        }

        [Fact]
        public void RemoteConfigsAreFetchedAndKeptLocally()
        {
            // The config is set on the server before the fetch, which must return it.
            _server.SetConfig("daily_bonus", new { coins = 50 });
            // InitListener serves only as the logger here.
            RemoteConfigs.SetLogger(new InitListener());
            RemoteConfigs.Init();
            ConfigResponse response = null;
            // Subscribed before FetchConfigs so that the answer is caught.
            RemoteConfigs.FetchCompleted += r => response = r;
            RemoteConfigs.FetchConfigs(new ConfigFilters());
            RunUntil(() => response != null);
            Assert.True(response.success);
            Assert.Equal(50, (int)RemoteConfig("daily_bonus")["coins"]);

            // With the server stopped and the statics cleared, only the data directory keeps the
            // config, so the value after Init comes from local storage.
            _server.Stop();
            NewStart();
            RemoteConfigs.Init();
            Assert.Equal(50, (int)RemoteConfig("daily_bonus")["coins"]);
        }

        [Fact]
        public void WithNoConnectionInitFailsAndKeepsTheCachedAccount()
        {
            var online = StartDorberoId().Account;

            // The next start has no server: init fails with "Network error" and IsInitialized
            // stays false. The failure callback still reports the account restored from storage.
            _server.Stop();
            NewStart();
            var offline = StartDorberoId();
            Assert.Equal("Network error", offline.Failure);
            Assert.False(DorberoId.IsInitialized);
            Assert.NotNull(offline.Account);
            Assert.Equal(online.Id, offline.Account.Id);
        }

        [Fact]
        public void APendingCodeRequestSurvivesARestart_AWrongCodeShowsTheErrorWindow()
        {
            StartGame();
            ShowOverlay();
            WaitFor("_connectViaEmailButton");
            Click("_connectViaEmailButton");
            WaitFor("_emailInputField");
            // Typed in mixed case; after the restart, the code window shows the address in lower
            // case.
            Type("_emailInputField", "Player@Example.com");
            Click("_submitEmailButton");
            WaitFor(CodeWindow);

            // A restart between the code request and the code: with the same server and data
            // directory, the overlay opens straight on the code window.
            NewStart();
            StartGame();
            ShowOverlay();
            WaitFor(CodeWindow);
            Assert.Equal("player@example.com", Text(CodeWindow + "/_emailTextField"));

            // Still exactly one pending request, since the restart did not ask for another code.
            uint code = SentCode();
            Type("_codeInputField", (code == 999999 ? 100000u : code + 1).ToString());
            Click(CodeWindow + "/_submitCodeButton");
            WaitFor("Window - Error(Clone)");
            Assert.Equal("Error " + ErrorCode("ERROR_CODE_NOT_VALID"), Text("_errorCodeTextElement"));
            Click("Window - Error(Clone)/_closeButton");
            // Waits until the error window is gone; the code window stays open for the right code.
            RunUntil(() => Find("Window - Error(Clone)") == null);

            Type("_codeInputField", code.ToString());
            Click(CodeWindow + "/_submitCodeButton");
            WaitFor("Window - SuccessfulConnection(Clone)/Accept");
            Assert.True(DorberoId.CurrentAccount.IsRegistered);
            Click("Window - SuccessfulConnection(Clone)/Accept");
            WaitFor(MainWindow);
        }

        [Fact]
        public void AGuestLogsInWithFacebook_AFacebookAccountNoOneHoldsIsLinkedToTheEmailItGives()
        {
            // Set so that the sign-in with Facebook succeeds in this run.
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            StartGame();
            ShowOverlay();
            WaitFor("_authView/facebook/_button");
            Click("_authView/facebook/_button");
            WaitFor("_emailInputField");
            Type("_emailInputField", "player@example.com");
            Click("_submitEmailButton");
            WaitFor(CodeWindow);
            Type("_codeInputField", SentCode().ToString());
            Click(CodeWindow + "/_submitCodeButton");
            WaitFor("Window - SuccessfulConnection(Clone)/Accept");
            Assert.True(DorberoId.CurrentAccount.IsRegistered);
            Assert.True(DorberoId.CurrentAccount.IsAnyFacebookLinked());
        }

        [Fact]
        public void TheMainWindowListsThePlayersGamesAndTheOthers()
        {
            // Adds an application with id 2; the registered player's list holds only "Application
            // 1", and the new one goes to the other games.
            _server.AddApplication(2, "Garden Quest", "com.example.garden");
            StartGame();
            Register("player@example.com");
            ShowOverlay();
            WaitFor(MainWindow);

            var mine = Find(MainWindow + "/_myGamesContainer").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
            var others = Find(MainWindow + "/_otherGamesContainer").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
            Assert.Equal(new[] { "Application 1" }, mine);
            Assert.Equal(new[] { "Garden Quest" }, others);
        }

        [Fact]
        public void SettingsLinkAndUnlinkFacebookAndGoogle()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            StartGame();
            Register("player@example.com");
            ShowOverlay();
            WaitFor(MainWindow);
            Click("_settingsButton");
            WaitFor("Service - facebook(Clone)/Link");

            Click("Service - facebook(Clone)/Link");
            RunUntil(() => DorberoId.CurrentAccount.IsAnyFacebookLinked());
            Click("Service - google(Clone)/Link");
            RunUntil(() => Linked("google"));
            // The linked Facebook entry shows the token text "test-facebook-token" as its name.
            Assert.Equal("test-facebook-token", Text("Service - facebook(Clone)/_nameTextElement"));

            Click("Service - facebook(Clone)/Unlink");
            RunUntil(() => !DorberoId.CurrentAccount.IsAnyFacebookLinked());
            // Unlinking Facebook leaves the Google link in place.
            Assert.True(Linked("google"));

            // The server keeps the links: the next start's account has Google only.
            NewStart();
            StartGame();
            ShowOverlay();
            WaitFor(MainWindow);
            Assert.True(Linked("google"));
            Assert.False(DorberoId.CurrentAccount.IsAnyFacebookLinked());
        }

        [Fact]
        public void SignOutRemembersTheAccount_ThatTheAccountSelectionPicksAgain()
        {
            StartGame();
            Register("player@example.com");
            long id = DorberoId.CurrentAccount.Id;
            ShowOverlay();
            WaitFor(MainWindow);
            Click("_signOutButton");
            WaitFor("_rememberAccountCheckBox");
            // Ticks the remember option once before the sign-out is confirmed, so the account
            // selection lists the account.
            Click("_rememberAccountCheckBox");
            Click("_signOutButtons/_submitButton");
            WaitFor("Account(Clone)/_selectButton");
            // After signing out, the current account is an unregistered one; picking the
            // remembered entry brings back the registered account with the same Id.
            Assert.False(DorberoId.CurrentAccount.IsRegistered);
            Assert.Equal("player@example.com", Text("Account(Clone)/_emailTextElement"));

            Click("Account(Clone)/_selectButton");
            WaitFor(MainWindow);
            Assert.True(DorberoId.CurrentAccount.IsRegistered);
            Assert.Equal(id, DorberoId.CurrentAccount.Id);
        }

        [Fact]
        public void WithNoConnectionTheNoConnectionWindowShows_AndItsRetryWorks()
        {
            StartGame();
            Register("player@example.com");
            ShowOverlay();
            WaitFor(MainWindow);
            Click("_signOutButton");
            WaitFor("_signOutButtons/_submitButton");

            // The server is stopped only after the confirmation is shown, so it is the sign-out
            // request that fails.
            _server.Stop();
            Click("_signOutButtons/_submitButton");
            WaitFor("Window - NoConnection(Clone)/_retryButton");
            // A failed sign-out leaves the registered account in place.
            Assert.True(DorberoId.CurrentAccount.IsRegistered);

            // Started again before the retry; the retry then completes the sign-out and closes the
            // no-connection window.
            _server.Start();
            Click("Window - NoConnection(Clone)/_retryButton");
            RunUntil(() => !DorberoId.CurrentAccount.IsRegistered);
            Assert.Null(Find("Window - NoConnection(Clone)"));
        }

        [Fact]
        public void TheGamesStartAppliesTheAbGroupAndSendsItOn()
        {
            // An A/B test with id 7 and the value rows = 8; the start is expected to put the
            // player in group 1, and events then carry "ab=7:1".
            _server.SetAbTest(7, "board_size", new Dictionary<string, object> { ["rows"] = 8 });
            ConfigResponse first = null;
            // Subscribed before StartGame so that the start's own fetch is caught.
            RemoteConfigs.FetchCompleted += r => first = r;
            StartGame();
            RunUntil(() => first != null);
            Assert.NotNull(first.newAbConfig);
            Assert.Equal(1, (int)Call(RemoteConfigs.GetAbConfig(), "GetGroupId"));
            Assert.Equal(8, (int)((Dictionary<string, JToken>)Get(Get(RemoteConfigs.GetAbConfig(), "data"), "values"))["rows"]);

            // The group goes with the next fetch (the server keeps it) and with the back office's events.
            ConfigResponse next = null;
            RemoteConfigs.FetchCompleted += r => next = r;
            RemoteConfigs.FetchConfigs(new ConfigFilters());
            RunUntil(() => next != null);
            // The second fetch answers with the keep flag, and the group id stays 1.
            Assert.True(next.flags.IsKeep());
            Assert.Equal(1, (int)Call(RemoteConfigs.GetAbConfig(), "GetGroupId"));

            // Console output is redirected to catch the event's text, and restored in finally even
            // if Send throws.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { new BoEventSender(false).Send("level_start"); }
            finally { Console.SetOut(console); }
            Assert.Contains("ab=7:1", output.ToString());
        }

        [Fact]
        public void InTheGameTheDorberoIdDialogPaysItsRewardOnceForARegisteredAccount()
        {
            // A separate game server whose URL reaches the game through GAME_SERVER_URL.
            var gameServer = new GameServerStandIn.StandInGameServer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", gameServer.Start());
            // For "GardenScene" only, a GameController object is made and the scene counts as
            // started; for any other scene the hook returns false.
            EngineHost.SceneStarter = scene =>
            {
                if (scene != "GardenScene") return false;
                new GameObject("GameController").AddComponent<GameController>();
                return true;
            };
            // The finally block resets the game server, the variable, the scene hook and
            // MainBootstrapper.IsInitialized, since NewStart and Dispose touch none of these.
            try
            {
                // The game's start (which starts Dorbero ID and logs in to the game server), then the player
                // logs in with an e-mail.
                new GameObject("MainBootstrapper").AddComponent<MainBootstrapper>();
                RunUntil(() => MainBootstrapper.IsInitialized && DorberoId.IsInitialized);
                RunUntil(() => Find("DorberoIdIcon(Clone)") != null);
                // The first start of the day opens the daily bonus first; the player closes it.
                WaitFor("DailyBonusDialog/CloseButton");
                Click("DailyBonusDialog/CloseButton");
                Register("player@example.com");
                // The coins are read after registration and before the dialog, so the expected
                // total is these coins plus the settings' reward.
                var progress = MonoSingleton<StorageController>.Instance.Progress;
                int coins = progress.Coins;
                int reward = ResourceManager.GetGameSettings().facebook_login_reward_coins;

                // The game server runs the Dorbero ID event: its icon on the main window opens the dialog,
                // whose connect button shows the overlay; the overlay's quit button closes it with the account.
                for (int time = 0; time < 2; time++)
                {
                    Click("specialEventPlacements/LeftTop/DorberoIdIcon(Clone)");
                    WaitFor("DorberoIdDialog/ConnectButton");
                    Click("DorberoIdDialog/ConnectButton");
                    WaitFor(MainWindow);
                    Click("Window - Head Portrait(Clone)/_quitButton");
                    RunUntil(() => Find(MainWindow) == null);
                    Assert.Equal(coins + reward, progress.Coins);
                    Assert.True(progress.WhaleConnectRewardReceived);
                    // Waits until the dialog closes before the next pass clicks the icon again.
                    RunUntil(() => Find("DorberoIdDialog") == null);
                }
            }
            finally
            {
                gameServer.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                EngineHost.SceneStarter = null;
                MainBootstrapper.IsInitialized = false;
            }
        }
    }
}
