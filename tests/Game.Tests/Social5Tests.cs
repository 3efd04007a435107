// Issue 16's jobs 5 and 8 as the start joins them: Sellador's analytics SDK, made by the first scene's
// start, creates its account at its server's stand-in (SELLADOR_URL) and then sends the events it held;
// a player logged in to Facebook (GAME_SIGNIN=ok) gets the friends that GAME_FB_FRIENDS lists, which the
// friends popup shows and whose game accounts the ask lives popup asks through the game server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Social5Tests : GameStartFixture
    {
        private readonly List<string> _log = new List<string>();

        public Social5Tests()
        {
            Application.logMessageReceived += OnLog;
        }

        public override void Dispose()
        {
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

        // Job 5: the account is made at the start; the system info it held until then follows, and is taken.
        [Fact]
        public void SelladorCreatesItsAccountAtTheStartThenSendsTheEventItHeld()
        {
            var server = new SelladorServerStandIn.StandInSelladorServer();
            Environment.SetEnvironmentVariable("SELLADOR_URL", server.Start());
            try
            {
                StartGame();
                RunFramesUntil(() => _log.Contains("[JALDATOR] RESPONSE <<<--------- SystemInfo"));
                int response = _log.IndexOf("[JALDATOR] RESPONSE <<<--------- SystemInfo");
                Assert.Contains("[JALDATOR] access_token received", _log);
                Assert.Equal("[JALDATOR] {\"success\":true}", _log[response + 2]);
            }
            finally
            {
                server.Stop();
            }
        }

        // Job 8: the friends come from Facebook; the friends popup lists them; asking them for lives reaches the server.
        [Fact]
        public void FacebookFriendsComeAndTheFriendsPopupListsThemAndAskingLivesReachesTheServer()
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", "f1:Ann,f2:Bob");
            string url = StartGameServer();
            StartInGarden();
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            string deviceSession = GameServer.Instance.Account.SessionId;
            FacebookSocialPlatform facebook = MonoSingleton<SocialController>.Instance.FriendsPlatform;
            facebook.LoginToFbWithInternetChecking();
            RunFramesUntil(() => facebook.GetFriends().Count == 2 && GameServer.Instance.Account.SessionId != deviceSession);
            Assert.Equal(new[] { "Ann", "Bob" }, facebook.GetFriends().Select(x => x.FriendName));

            facebook.TryOpenFrendiesPopUp();
            var frendies = UIMainController.Instance.GetWindow<UIFrendiesPopUp>(UIConstants.POPUP_FRENDIES);
            Assert.True(frendies.IsWindowVisible());
            Assert.Equal(2, frendies.frendiesContainer.GetAllItems().Count);

            facebook.TryOpenAskLives();
            var ask = UIMainController.Instance.GetWindow<UIAskSendLifesPopup>(UIConstants.DIALOG_ASK_SEND_LIVES);
            RunFramesUntil(() => ask.FriendsContainer.GetAllItems().Count == 2);
            ask.CheckAll();
            EngineHost.Frame();
            ask.AskLifesButton.onClick.Invoke();
            var http = new HttpClient();
            var login = new HttpRequestMessage(HttpMethod.Post, url + "v2/link.login") { Content = new StringContent("{}") };
            login.Headers.TryAddWithoutValidation("Authorization", "Facebook friend f1");
            string ann = "Session " + (string)JObject.Parse(http.Send(login).Content.ReadAsStringAsync().Result)["data"]["sid"];
            Func<JArray> annsMessages = () =>
            {
                var all = new HttpRequestMessage(HttpMethod.Post, url + "v2/gifts_v2.all") { Content = new StringContent("{}") };
                all.Headers.TryAddWithoutValidation("Authorization", ann);
                return (JArray)JObject.Parse(http.Send(all).Content.ReadAsStringAsync().Result)["data"];
            };
            RunFramesUntil(() => annsMessages().Count == 1);
            JToken request = Assert.Single(annsMessages());
            Assert.True((bool)request["isReq"]);
            Assert.Equal(GameServer.Instance.Account.UserId, (string)request["aid"]);
        }
    }
}
