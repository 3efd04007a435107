// The back-office SDK as a game joins it (BackOffice.InitSDK, then DorberoId.Init on
// BackOffice.Initialize; RemoteConfigs.Init and FetchConfigs), against the back-office servers'
// stand-in on a loopback port: a guest account on a new device and its restore from the encrypted
// local storage, the e-mail and code log-in, remote configs fetched and kept, and a start with no
// connection. The SDK keeps its state in statics; a "new start" clears them as a new process would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BackOfficeSDK;
using BackOfficeServerStandIn;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BackOfficeTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private const int MaxFrames = 1000; // 10 ms of real time each: about 10 s at most

        private readonly string _dataDir;
        private readonly BackOfficeServer _server = new BackOfficeServer();

        public BackOfficeTests()
        {
            _dataDir = Path.Combine(Path.GetTempPath(), "backoffice-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", _server.Start());
            NewStart();
        }

        public void Dispose()
        {
            _server.Stop();
            NewStart();
            Environment.SetEnvironmentVariable("BACKOFFICE_URL", null);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir))
                Directory.Delete(_dataDir, true);
        }

        private class InitListener : IDorberoIdInitializationListener, BackOfficeSDK.ILogger
        {
            public bool Done;
            public Account Account;
            public Account Restored; // the account right after Init, before the server answered
            public string Failure;

            public void OnInitialized(Account account) { Done = true; Account = account; }
            public void OnInitializationFailed(Account account, string reason) { Done = true; Account = account; Failure = reason; }
            public void LogDebug(string message) { Console.WriteLine("[DORBERO ID] " + message); }
            public void LogError(string message) { Console.WriteLine("[DORBERO ID] error: " + message); }
        }

        // A new start of the game: the engine's objects and the SDK's static state go.
        private static void NewStart()
        {
            EngineHost.Reset();
            typeof(DorberoId).GetField("_service", Any).SetValue(null, null);
            var remoteConfigs = typeof(RemoteConfigs).GetField("service", Any);
            remoteConfigs.SetValue(null, Activator.CreateInstance(remoteConfigs.FieldType, true));
            typeof(BackOffice).GetProperty("IsInitialized", Any).SetValue(null, false);
            typeof(BackOffice).GetField("_isInitializing", Any).SetValue(null, false);
            typeof(BackOffice).GetField("Initialize", Any).SetValue(null, null);
        }

        private static void RunUntil(Func<bool> condition)
        {
            for (int i = 0; i < MaxFrames && !condition(); i++)
            {
                Thread.Sleep(10);
                EngineHost.Frame();
            }
            Assert.True(condition(), "not done within " + MaxFrames + " frames");
        }

        // As DorberoIdUsageExample.Init does it, then frames until the init's answer.
        private static InitListener StartDorberoId()
        {
            var listener = new InitListener();
            DorberoId.SetLogger(listener);
            BackOffice.InitSDK();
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
            return field != null ? field.GetValue(target) : type.GetProperty(name, Any).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        private static object Send(object request)
        {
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
            return configs != null && configs.TryGetValue(key, out var value) ? value : null;
        }

        private static int ErrorCode(string name)
        {
            return (int)typeof(DorberoId).Assembly.GetType("BackOfficeSDK.DorberoIdConstants").GetField(name, Any).GetValue(null);
        }

        // The code that the server stand-in "sent" for its one pending code request.
        private uint SentCode()
        {
            var requests = (System.Collections.IDictionary)Get(Get(_server, "_accounts"), "_codeRequests");
            return (uint)Get(requests.Values.Cast<object>().Single(), "code");
        }

        [Fact]
        public void ANewDeviceGetsAGuestAccountThatTheNextStartRestores()
        {
            var first = StartDorberoId();
            Assert.Null(first.Failure);
            Assert.True(DorberoId.IsInitialized);
            Assert.NotNull(first.Account);
            Assert.False(first.Account.IsRegistered);
            Assert.Null(first.Restored);

            // The local storage is encrypted: the token is not in the file.
            string file = Path.Combine(_dataDir, "dorbero", "dorberoid.data");
            Assert.DoesNotContain(first.Account.Token, System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(file)));

            NewStart();
            var next = StartDorberoId();
            Assert.NotNull(next.Restored);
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

            object auth = Send(Call(server, "Auth", "player@example.com", null));
            Assert.False((bool)Get(auth, "isError"));
            string requestId = (string)Get(Get(auth, "data"), "requestId");
            uint code = SentCode();

            object wrong = Send(Call(server, "SubmitCode", requestId, code == 999999 ? 100000u : code + 1));
            Assert.True((bool)Get(wrong, "isError"));
            Assert.Equal(ErrorCode("ERROR_CODE_NOT_VALID"), (int)Get(Get(wrong, "internalClientError"), "code"));
            Assert.False(DorberoId.CurrentAccount.IsRegistered);

            object right = Send(Call(server, "SubmitCode", requestId, code));
            Assert.False((bool)Get(right, "isError"));
            // What the code window does with the answer.
            Call(service, "UpdateRegisteredAccount", Get(right, "data"));
            Assert.True(DorberoId.CurrentAccount.IsRegistered);
            Assert.Equal(guest.Id, DorberoId.CurrentAccount.Id);
            Assert.Equal("player@example.com", Get(Get(DorberoId.CurrentAccount, "internalAccount"), "email"));
        }

        [Fact]
        public void RemoteConfigsAreFetchedAndKeptLocally()
        {
            _server.SetConfig("daily_bonus", new { coins = 50 });
            RemoteConfigs.SetLogger(new InitListener());
            RemoteConfigs.Init();
            ConfigResponse response = null;
            RemoteConfigs.FetchCompleted += r => response = r;
            RemoteConfigs.FetchConfigs(new ConfigFilters());
            RunUntil(() => response != null);
            Assert.True(response.success);
            Assert.Equal(50, (int)RemoteConfig("daily_bonus")["coins"]);

            _server.Stop();
            NewStart();
            RemoteConfigs.Init();
            Assert.Equal(50, (int)RemoteConfig("daily_bonus")["coins"]);
        }

        [Fact]
        public void WithNoConnectionInitFailsAndKeepsTheCachedAccount()
        {
            var online = StartDorberoId().Account;

            _server.Stop();
            NewStart();
            var offline = StartDorberoId();
            Assert.Equal("Network error", offline.Failure);
            Assert.False(DorberoId.IsInitialized);
            Assert.NotNull(offline.Account);
            Assert.Equal(online.Id, offline.Account.Id);
        }
    }
}
