// The friends' messages: a friend's gift of a life, sent to the player on the game server's stand-in,
// arrives in the player's inbox through the messages manager and the game-server client, and accepting
// it takes it off the server, once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InboxTests : GameStartFixture
    {
        private readonly string _url;

        public InboxTests()
        {
            _url = StartGameServer();
        }

        // The window that the inbox's answer reaches while it is open.
        private class InboxWindow : UIBaseWindow
        {
            public UIEventInboxArgs Received;

            public override void ReceiveUIEvents(UIEventsArgs args)
            {
                base.ReceiveUIEvents(args);
                if (args.eventType == UIEventType.MessagesReceived) Received = args as UIEventInboxArgs;
            }
        }

        private string Post(HttpClient http, string method, string authorization, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _url + "v2/" + method) { Content = new StringContent(body) };
            request.Headers.TryAddWithoutValidation("Authorization", authorization);
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        private List<InboxMessage> ReceiveInbox(InboxWindow window)
        {
            window.Received = null;
            SimpleMonoSingleton<MessagesManager>.Instance.ReceiveInbox();
            RunFramesUntil(() => window.Received != null);
            Assert.False(window.Received.error);
            return window.Received.inbox;
        }

        [Fact]
        public void AFriendsGiftArrivesInTheInbox_AndIsAcceptedOnce()
        {
            StartGame();
            bool loggedIn = false;
            GameServer.Instance.UpdateAccountData(() => loggedIn = true);
            RunFramesUntil(() => loggedIn);
            string me = GameServer.Instance.Account.UserId;

            var http = new HttpClient();
            string friendSid = (string)JObject.Parse(Post(http, "link.login", "Device friend", "{}"))["data"]["sid"];
            Assert.Contains("\"ok\"", Post(http, "gifts_v2.send", "Session " + friendSid, "{\"to\":[\"" + me + "\"],\"typeId\":1,\"amount\":1}"));
            string friendId = (string)JObject.Parse(Post(http, "link.login", "Device friend", "{}"))["data"]["id"];

            var window = UIMainController.Instance.GetWindow<InboxWindow>("Inbox");
            window.OpenWindow();
            var gift = Assert.IsType<LivesInboxMessage>(Assert.Single(ReceiveInbox(window)));
            Assert.Equal(RequestInfo.RequestType.Gift, gift.Type);
            Assert.Equal(friendId, gift.friendInfo.id.ToString());

            SimpleMonoSingleton<MessagesManager>.Instance.AcceptGift(new List<string> { friendId });
            RunFramesUntil(() => !ReceiveInbox(window).Any());
            Assert.Empty(ReceiveInbox(window));
            Assert.Contains("\"error\"", Post(http, "gifts_v2.accept", "Session " + GameServer.Instance.Account.SessionId, "{\"from\":[\"" + friendId + "\"],\"typeId\":1}"));
        }
    }
}
