// The friends' messages and lives in the inbox, and the start against the game server's stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Assets.Scripts.Core;
using Newtonsoft.Json.Linq;
using Teams;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The friends' messages: a friend's gift of a life, sent to the player on the game server's stand-in,
    // arrives in the player's inbox through the messages manager and the game-server client, and accepting it
    // takes it off the server, once.
    public class InboxTests : GameStartFixture
    {
        /// <summary>
        /// Post joins this base address directly with "v2/" and the method name, so the base must
        /// end with a slash for the path to form.
        /// </summary>
        private readonly string _url;

        public InboxTests()
        {
            // Started in the constructor, so it is running before a test body starts the game.
            _url = StartGameServer();
        }

        // The window that the inbox's answer reaches while it is open.
        private class InboxWindow : UIBaseWindow
        {
            /// <summary>
            /// Cleared by ReceiveInbox before each request and set only by a MessagesReceived
            /// event, so a non-null value means a new answer has arrived.
            /// </summary>
            public UIEventInboxArgs Received;

            /// <summary>
            /// The base handling runs first, so the window keeps its normal behaviour. The as-cast
            /// leaves Received null when the arguments are not inbox arguments, and ReceiveInbox
            /// then keeps waiting.
            /// </summary>
            public override void ReceiveUIEvents(UIEventsArgs args)
            {
                base.ReceiveUIEvents(args);
                if (args.eventType == UIEventType.MessagesReceived) Received = args as UIEventInboxArgs;
            }
        }

        /// <summary>
        /// Sends a request outside the game's client, as another account or as the player. The
        /// authorization is passed as given ("Device &lt;name&gt;" to log in, "Session &lt;sid&gt;"
        /// afterwards) and skips the header's format checks.
        /// </summary>
        private string Post(HttpClient http, string method, string authorization, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _url + "v2/" + method) { Content = new StringContent(body) };
            request.Headers.TryAddWithoutValidation("Authorization", authorization);
            // Blocks on the synchronous Send and on Result, and returns the body text whatever the
            // status code.
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        private List<InboxMessage> ReceiveInbox(InboxWindow window)
        {
            // Clearing the field first keeps an earlier answer from being taken for this one.
            window.Received = null;
            SimpleMonoSingleton<MessagesManager>.Instance.ReceiveInbox();
            RunFramesUntil(() => window.Received != null);
            // An answer with its error flag set fails the test instead of returning an empty or
            // partial list.
            Assert.False(window.Received.error);
            return window.Received.inbox;
        }

        [Fact]
        public void AFriendsGiftArrivesInTheInbox_AndIsAcceptedOnce()
        {
            StartGame();
            bool loggedIn = false;
            // The account data is refreshed and awaited so the player's user id, which the gift is
            // addressed to, is known.
            GameServer.Instance.UpdateAccountData(() => loggedIn = true);
            RunFramesUntil(() => loggedIn);
            string me = GameServer.Instance.Account.UserId;

            var http = new HttpClient();
            // Logging in with "Device friend" gives a second account. Its session authorizes a
            // gift of type 1, amount 1, to the player's id; the server's answer must contain "ok".
            string friendSid = (string)JObject.Parse(Post(http, "link.login", "Device friend", "{}"))["data"]["sid"];
            Assert.Contains("\"ok\"", Post(http, "gifts_v2.send", "Session " + friendSid, "{\"to\":[\"" + me + "\"],\"typeId\":1,\"amount\":1}"));
            // A second login with the same device authorization reads that account's id, which the
            // inbox message's sender must match.
            string friendId = (string)JObject.Parse(Post(http, "link.login", "Device friend", "{}"))["data"]["id"];

            var window = UIMainController.Instance.GetWindow<InboxWindow>("Inbox");
            window.OpenWindow();
            // Assert.Single fails on zero or several messages, and IsType fails on any message
            // that is not a lives message.
            var gift = Assert.IsType<LivesInboxMessage>(Assert.Single(ReceiveInbox(window)));
            Assert.Equal(RequestInfo.RequestType.Gift, gift.Type);
            Assert.Equal(friendId, gift.friendInfo.id.ToString());

            // Accepts by the sender's id. The inbox is then polled frame by frame until it is
            // empty, instead of being checked once.
            SimpleMonoSingleton<MessagesManager>.Instance.AcceptGift(new List<string> { friendId });
            RunFramesUntil(() => !ReceiveInbox(window).Any());
            Assert.Empty(ReceiveInbox(window));
            // Accepting the same gift again directly on the server, with the player's session,
            // answers with an error. This shows the first acceptance took it off the server.
            Assert.Contains("\"error\"", Post(http, "gifts_v2.accept", "Session " + GameServer.Instance.Account.SessionId, "{\"from\":[\"" + friendId + "\"],\"typeId\":1}"));
        }

        // A Facebook friend's gift (GAME_SERVER_GIFTS, at the first Facebook log-in) comes with the friend's id and name.
        [Fact]
        public void AFacebookFriendsGiftComesWithTheFriendsName()
        {
            // The three variables are cleared in the finally block, so later tests start without
            // them. The test relies on the friend "f1" being both in the friends list and among
            // the server's gifts.
            Environment.SetEnvironmentVariable("GAME_SIGNIN", "ok");
            Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", "f1:Ann");
            Environment.SetEnvironmentVariable("GAME_SERVER_GIFTS", "f1");
            try
            {
                StartInGarden();
                // The player first holds a device session. The Facebook log-in replaces it, so a
                // session id different from the saved one means that log-in has finished.
                RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
                string deviceSession = GameServer.Instance.Account.SessionId;
                MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking();
                RunFramesUntil(() => GameServer.Instance.Account.SessionId != deviceSession);
                var window = UIMainController.Instance.GetWindow<InboxWindow>("Inbox");
                window.OpenWindow();
                var gift = Assert.IsType<LivesInboxMessage>(Assert.Single(ReceiveInbox(window)));
                // The gift carries the friend's social id and the name from the friends list set
                // above, not only a server id.
                Assert.Equal("f1", gift.friendInfo.fbid);
                Assert.Equal("Ann", gift.friendInfo.name);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SIGNIN", null);
                Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", null);
                Environment.SetEnvironmentVariable("GAME_SERVER_GIFTS", null);
                // Logs out, so the sign-in does not carry over into the next test's start.
                Facebook.Unity.FB.LogOut();
            }
        }
    }

    // The start against the game server's stand-in (every request of the start goes with its session) and the
    // garden's teams button.
    public class GameServerStartTests : GameStartFixture
    {
        private readonly string _url;

        public GameServerStartTests()
        {
            _url = StartGameServer();
        }

        // As the player's click: the object's pointer-click handlers.
        private static void Click(Component component)
        {
            // Builds a left-button pointer event pressed on the component's object. It then calls
            // each IPointerClickHandler on that object directly, with no raycast, so every click
            // handler on the object runs as it would for a click.
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = component.gameObject };
            foreach (var handler in component.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
        }

        private static bool IsOpened(string dialog)
        {
            // GetDialog can give null for a dialog never created; that counts as not opened.
            var found = ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(dialog);
            return found != null && found.IsOpened;
        }

        // The main window's teams button opens the teams' dialog that its code picks: the info
        // below the teams' level (closed by its close button); once the player is in a team (made on the stand-in), the team's dialog.
        [Fact]
        public void TheTeamsButtonOpensTheDialogForThePlayersLevelAndTeam()
        {
            StartInGarden();
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            var button = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").transform.Find("_teamsButton");
            TeamsControllerExtended teams = GameManager.Managers.TeamsController;
            // One level below the teams' minimum (for example 9 when the minimum is 10). The info
            // dialog is checked with no frame run in between, so it must open within the click.
            MonoSingleton<StorageController>.Instance.Progress.Match3Level = teams.DefaultMinLevel - 1;
            Click(button);
            Assert.True(IsOpened(UIConstants.DIALOG_TEAM_INFO));
            ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(UIConstants.DIALOG_TEAM_INFO).transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(IsOpened(UIConstants.DIALOG_TEAM_INFO));

            MonoSingleton<StorageController>.Instance.Progress.Match3Level = teams.DefaultMinLevel;
            Click(button);
            // At the minimum level the click starts a query for the player's team. MyTeamState
            // leaves Undefined once that answer arrives, and a new account has no team.
            RunFramesUntil(() => teams.MyTeamState != MyTeamState.Undefined);
            Assert.Equal(MyTeamState.NoTeam, teams.MyTeamState);
            // Creates a team on the server. CurrentTeam is set when the answer arrives, and the
            // same button then opens the team's tabs dialog.
            teams.CreateTeam("Rose Garden", "roses", 1, TeamType.Open, 1);
            RunFramesUntil(() => teams.CurrentTeam != null);
            Click(button);
            Assert.True(IsOpened(UIConstants.DIALOG_TEAMS_TAB));
        }

        // The garden (and its teams) comes before the login has answered; no request of
        // the start reaches the server without its session.
        [Fact]
        public void TheStartSendsNoRequestWithoutItsSession()
        {
            // Console.Out is process-wide, so the previous writer is restored in finally even if
            // the start throws.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                StartInGarden();
                RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
                // One more second of frames lets requests made just after the session arrives be
                // sent and logged as well.
                EngineHost.RunFor(1f);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.NotNull(GameServer.Instance.Account.SessionId);
            // The check rests on the phrase "invalid session" appearing in the console output when
            // a request is refused for its session.
            Assert.DoesNotContain("invalid session", log.ToString());
        }
    }

    // The friends' lives in the inbox popup (the window that the Valentine's Day end dialog opens by the name
    // LivesInboxDialog), and the rewards' other kinds received from a roulette.
    public class LivesInboxTests : GameStartFixture
    {
        private readonly string _url;
        /// <summary>
        /// One client is shared by every Post of this test instance.
        /// </summary>
        private readonly HttpClient _http = new HttpClient();

        public LivesInboxTests()
        {
            _url = StartGameServer();
        }

        private JObject Post(string method, string authorization, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _url + "v2/" + method) { Content = new StringContent(body) };
            request.Headers.TryAddWithoutValidation("Authorization", authorization);
            // JObject.Parse throws on a body that is not a JSON object, which fails the test.
            return JObject.Parse(_http.Send(request).Content.ReadAsStringAsync().Result);
        }

        private static void ClickRow(UIInboxPopup popup, RequestInfo.RequestType type)
        {
            // Picks the first row whose message has the given type; First throws if no such row is
            // listed.
            var row = popup.InboxContainer.GetAllItems().Values.First(x => ((LivesInboxMessage)x.Origin).Type == type);
            row.transform.Find("Button").GetComponent<Button>().onClick.Invoke();
        }

        // A friend's gift and request wait at the stand-in; the inbox lists both, accepting the
        // gift adds one heart and takes it off the server, answering the request sends the friend a life.
        [Fact]
        public void TheInboxListsAFriendsLives_AcceptsAGiftOnce_AndSendsOneBack()
        {
            StartInGarden();
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            string me = GameServer.Instance.Account.UserId;
            var friend = (JObject)Post("link.login", "Device friend", "{}")["data"];
            string friendSession = "Session " + (string)friend["sid"];
            Post("gifts_v2.send", friendSession, "{\"to\":[\"" + me + "\"],\"typeId\":1,\"amount\":1}");
            // A second entry from the same friend: with "requests" set to true, it is a request
            // for a life rather than a gift.
            Post("gifts_v2.send", friendSession, "{\"to\":[\"" + me + "\"],\"typeId\":1,\"amount\":1,\"requests\":true}");
            // Forces an immediate server check, then waits until the manager reports pending
            // requests before the popup is opened.
            GameServer.Instance.CheckServerForce();
            RunFramesUntil(() => SimpleMonoSingleton<MessagesManager>.Instance.GetInboxStatus() == MessagesManager.InboxStatus.Requests);

            GameController game = MonoSingleton<GameController>.Instance;
            // Two below the maximum leaves room for the accepted heart, so the gift is added
            // rather than opening the lives-full popup. For example, a maximum of 5 sets 3 and
            // expects one more after accepting.
            MonoSingleton<StorageController>.Instance.Progress.Hearts = ResourceManager.GetGameSettings().maxHearts - 2;
            int hearts = game.GetHearts();
            var popup = UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX);
            popup.OpenWindow();
            RunFramesUntil(() => popup.InboxContainer.GetAllItems().Count == 2);
            Assert.Equal(2, popup.InboxContainer.GetAllItems().Count);

            ClickRow(popup, RequestInfo.RequestType.Gift);
            Assert.Equal(hearts + 1, game.GetHearts());
            // The accepted row leaves the list without any frame being run.
            Assert.Single(popup.InboxContainer.GetAllItems());
            string mySession = "Session " + GameServer.Instance.Account.SessionId;
            // Polls the server until no entry with isReq false remains, meaning the gift was
            // taken. A second accept for that friend then answers "error".
            RunFramesUntil(() => !((JArray)Post("gifts_v2.all", mySession, "{}")["data"]).Any(x => !(bool)x["isReq"]));
            Assert.Equal("error", (string)Post("gifts_v2.accept", mySession, "{\"from\":[\"" + (string)friend["id"] + "\"],\"typeId\":1}")["status"]);

            ClickRow(popup, RequestInfo.RequestType.Request);
            // Answering the request sends a life to the friend. The friend's list then holds
            // exactly one entry, from the player (aid), that is a gift and not a request.
            RunFramesUntil(() => ((JArray)Post("gifts_v2.all", friendSession, "{}")["data"]).Count == 1);
            var sent = Assert.Single((JArray)Post("gifts_v2.all", friendSession, "{}")["data"]);
            Assert.Equal(me, (string)sent["aid"]);
            Assert.False((bool)sent["isReq"]);
            // With both rows handled the popup closes itself. The hearts stay one up, so answering
            // the request took none.
            RunFramesUntil(() => !popup.IsWindowVisible());
            Assert.False(popup.IsWindowVisible());
            Assert.Equal(hearts + 1, game.GetHearts());
        }

        // A friend's gift accepted at full hearts opens the lives-full popup, which its close button closes.
        [Fact]
        public void AGiftAtFullHeartsOpensTheLivesFullPopup_WhichCloses()
        {
            StartInGarden();
            RunFramesUntil(() => GameServer.Instance.Account.SessionId != null);
            var friend = (JObject)Post("link.login", "Device friend", "{}")["data"];
            Post("gifts_v2.send", "Session " + (string)friend["sid"], "{\"to\":[\"" + GameServer.Instance.Account.UserId + "\"],\"typeId\":1,\"amount\":1}");
            GameServer.Instance.CheckServerForce();
            RunFramesUntil(() => SimpleMonoSingleton<MessagesManager>.Instance.GetInboxStatus() == MessagesManager.InboxStatus.Requests);
            // At the maximum there is no room for the gift's heart.
            MonoSingleton<StorageController>.Instance.Progress.Hearts = ResourceManager.GetGameSettings().maxHearts;
            var popup = UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX);
            popup.OpenWindow();
            RunFramesUntil(() => popup.InboxContainer.GetAllItems().Count == 1);
            ClickRow(popup, RequestInfo.RequestType.Gift);
            var full = UIMainController.Instance.GetWindow<UILivesFullPopup>("LivesFullPopup");
            Assert.True(full.IsWindowVisible());
            full.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => !full.IsWindowVisible());
            // The gift's row is still listed after the lives-full popup closes, so accepting at
            // full hearts took nothing from the list.
            Assert.Single(popup.InboxContainer.GetAllItems());
        }

        // The inbox's opener: Valentine's Day ends (the end that the server's list gives has passed) with a lot
        // reached and not taken; the lot is given, the end dialog opens, and its decline opens the inbox.
        [Fact]
        public void ValentinesDaysEnd_WithALotLeft_OpensTheInboxThroughItsEndDialog()
        {
            StartWithEvents("VDIcon(Clone)");
            var dialogs = ManagerLocator.Get<IDialogManager>();
            var vd = (VD2020.VDEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("vd2020");
            vd.OnUserStartEvent();
            // Five points reach the track's first lot without it being taken; the end then has
            // that lot to give.
            vd.AddCollectedPointsToSave(5);
            dialogs.Open<BaseDialog>("VDDialog", null, vd);
            RunFramesUntil(() => dialogs.IsDialogueOpened("VDDialog"));
            dialogs.GetDialogByName<BaseDialog>("VDDialog").Close();
            int coins = GameController.Instance.GetCoins();

            // One second before now, in milliseconds: a current time of 1000 gives 999000. The end
            // sent in the event list has therefore passed, and the event ends when the list is
            // received.
            long past = (DateTimeUtils.GetCurrentTime() - 1) * 1000L;
            GameController.Instance.SpecialEvents.OnGotSpecialEvents(new[] { new SpecialEventDTO { id = "vd2020", end = past } });
            RunFramesUntil(() => dialogs.IsDialogueOpened("VDEndDialog"));
            // The untaken lot's 50 coins are given when the event ends, by the time its end dialog
            // is open.
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            // The end dialog's close button leads to the lives inbox window, which becomes visible
            // on a later frame.
            dialogs.GetDialogByName<BaseDialog>("VDEndDialog").transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            var inbox = UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX);
            RunFramesUntil(() => inbox.IsWindowVisible());
            Assert.True(inbox.IsWindowVisible());
        }

        // A shop lot won on a roulette's sector is given and kept in the saves.
        [Fact]
        public void AShopLotWonOnTheRouletteIsGivenAndKept()
        {
            // The items and roulettes are written into a resources folder that OwnResources gives
            // this test, before the game starts and reads them.
            string resources = OwnResources();
            Directory.CreateDirectory(Path.Combine(resources, "MagicBox"));
            // A MagicBox item with SaveId 7; the last check finds it in the saves by that id.
            File.WriteAllText(Path.Combine(resources, "MagicBox", "fountain_gold.json"),
                "{ \"id\": \"fountain_gold\", \"shopElementType\": 5, \"SaveId\": 7, \"elementName\": \"fountain\", \"SkinId\": \"gold\", \"prices\": [ { \"currencyType\": 0, \"value\": 300 } ] }");
            string roulettes = Path.Combine(resources, "Roulette");
            // Every roulette in the folder is removed and replaced by r1, whose only sector has
            // weight 1. A spin can therefore land only there and win fountain_gold.
            Directory.Delete(roulettes, true);
            Directory.CreateDirectory(roulettes);
            File.WriteAllText(Path.Combine(roulettes, "r1_sectors.json"),
                "{ \"m_Script\": \"RouletteSectorsSet\", \"sectors\": [ { \"index\": 0, \"weight\": 1, \"rewardsData\": [ { \"type\": \"ShopItem\", \"amount\": 1, \"itemId\": \"fountain_gold\" } ] } ] }");
            StartInGarden();
            GameController game = MonoSingleton<GameController>.Instance;
            Roulette roulette = game.Roulette.GetRouletteById("r1");
            // A free spin is added before spinning. Spin's result must be true, and it gives the
            // sector it landed on.
            game.Roulette.AddFreeSpin("r1", RewardSourceType.Default);
            RouletteSector sector;
            Assert.True(game.Roulette.Spin(roulette, out sector));
            Assert.False(game.MagicBox.GetShopElementById("fountain_gold").Locked);
            // After the engine reset the item is read back from the saves by SaveId 7. It must be
            // unlocked, which shows the win was written, and Single fails if the id is missing or
            // repeated.
            EngineHost.Reset();
            Assert.False(MonoSingleton<StorageController>.Instance.SavesData.CB.Items.Single(x => x.SaveId == 7).Locked);
        }
    }
}
