// Issue 16's jobs 1 and 2: the friends' lives in the inbox popup (the window that the Valentine's Day
// end dialog opens by the name LivesInboxDialog), and the rewards' other kinds received from a roulette.
using System.IO;
using System.Linq;
using System.Net.Http;
using Assets.Scripts.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Inbox5Tests : GameStartFixture
    {
        private readonly string _url;
        private readonly HttpClient _http = new HttpClient();

        public Inbox5Tests()
        {
            _url = StartGameServer();
        }

        private JObject Post(string method, string authorization, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _url + "v2/" + method) { Content = new StringContent(body) };
            request.Headers.TryAddWithoutValidation("Authorization", authorization);
            return JObject.Parse(_http.Send(request).Content.ReadAsStringAsync().Result);
        }

        private static void ClickRow(UIInboxPopup popup, RequestInfo.RequestType type)
        {
            var row = popup.InboxContainer.GetAllItems().Values.First(x => ((LivesInboxMessage)x.Origin).Type == type);
            row.transform.Find("Button").GetComponent<Button>().onClick.Invoke();
        }

        // Job 1: a friend's gift and request wait at the stand-in; the inbox lists both, accepting the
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
            Post("gifts_v2.send", friendSession, "{\"to\":[\"" + me + "\"],\"typeId\":1,\"amount\":1,\"requests\":true}");
            GameServer.Instance.CheckServerForce();
            RunFramesUntil(() => SimpleMonoSingleton<MessagesManager>.Instance.GetInboxStatus() == MessagesManager.InboxStatus.Requests);

            GameController game = MonoSingleton<GameController>.Instance;
            MonoSingleton<StorageController>.Instance.Progress.Hearts = ResourceManager.GetGameSettings().maxHearts - 2;
            int hearts = game.GetHearts();
            var popup = UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX);
            popup.OpenWindow();
            RunFramesUntil(() => popup.InboxContainer.GetAllItems().Count == 2);
            Assert.Equal(2, popup.InboxContainer.GetAllItems().Count);

            ClickRow(popup, RequestInfo.RequestType.Gift);
            Assert.Equal(hearts + 1, game.GetHearts());
            Assert.Single(popup.InboxContainer.GetAllItems());
            string mySession = "Session " + GameServer.Instance.Account.SessionId;
            RunFramesUntil(() => !((JArray)Post("gifts_v2.all", mySession, "{}")["data"]).Any(x => !(bool)x["isReq"]));
            Assert.Equal("error", (string)Post("gifts_v2.accept", mySession, "{\"from\":[\"" + (string)friend["id"] + "\"],\"typeId\":1}")["status"]);

            ClickRow(popup, RequestInfo.RequestType.Request);
            RunFramesUntil(() => ((JArray)Post("gifts_v2.all", friendSession, "{}")["data"]).Count == 1);
            var sent = Assert.Single((JArray)Post("gifts_v2.all", friendSession, "{}")["data"]);
            Assert.Equal(me, (string)sent["aid"]);
            Assert.False((bool)sent["isReq"]);
            RunFramesUntil(() => !popup.IsWindowVisible());
            Assert.False(popup.IsWindowVisible());
            Assert.Equal(hearts + 1, game.GetHearts());
        }

        // Job 1's opener: Valentine's Day ends (the end that the server's list gives has passed) with a lot
        // reached and not taken; the lot is given, the end dialog opens, and its decline opens the inbox.
        [Fact]
        public void ValentinesDaysEnd_WithALotLeft_OpensTheInboxThroughItsEndDialog()
        {
            StartWithEvents("VDIcon(Clone)");
            var dialogs = ManagerLocator.Get<IDialogManager>();
            var vd = (VD2020.VDEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("vd2020");
            vd.OnUserStartEvent();
            vd.AddCollectedPointsToSave(5);
            dialogs.Open<BaseDialog>("VDDialog", null, vd);
            RunFramesUntil(() => dialogs.IsDialogueOpened("VDDialog"));
            dialogs.GetDialogByName<BaseDialog>("VDDialog").Close();
            int coins = GameController.Instance.GetCoins();

            long past = (DateTimeUtils.GetCurrentTime() - 1) * 1000L;
            GameController.Instance.SpecialEvents.OnGotSpecialEvents(new[] { new SpecialEventDTO { id = "vd2020", end = past } });
            RunFramesUntil(() => dialogs.IsDialogueOpened("VDEndDialog"));
            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            dialogs.GetDialogByName<BaseDialog>("VDEndDialog").transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            var inbox = UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX);
            RunFramesUntil(() => inbox.IsWindowVisible());
            Assert.True(inbox.IsWindowVisible());
        }

        // Job 2: a shop lot won on a roulette's sector is given and kept in the saves.
        [Fact]
        public void AShopLotWonOnTheRouletteIsGivenAndKept()
        {
            string resources = OwnResources();
            Directory.CreateDirectory(Path.Combine(resources, "MagicBox"));
            File.WriteAllText(Path.Combine(resources, "MagicBox", "fountain_gold.json"),
                "{ \"id\": \"fountain_gold\", \"shopElementType\": 5, \"SaveId\": 7, \"elementName\": \"fountain\", \"SkinId\": \"gold\", \"prices\": [ { \"currencyType\": 0, \"value\": 300 } ] }");
            string roulettes = Path.Combine(resources, "Roulette");
            Directory.Delete(roulettes, true);
            Directory.CreateDirectory(roulettes);
            File.WriteAllText(Path.Combine(roulettes, "r1_sectors.json"),
                "{ \"m_Script\": \"RouletteSectorsSet\", \"sectors\": [ { \"index\": 0, \"weight\": 1, \"rewardsData\": [ { \"type\": \"ShopItem\", \"amount\": 1, \"itemId\": \"fountain_gold\" } ] } ] }");
            StartInGarden();
            GameController game = MonoSingleton<GameController>.Instance;
            Roulette roulette = game.Roulette.GetRouletteById("r1");
            game.Roulette.AddFreeSpin("r1", RewardSourceType.Default);
            RouletteSector sector;
            Assert.True(game.Roulette.Spin(roulette, out sector));
            Assert.False(game.MagicBox.GetShopElementById("fountain_gold").Locked);
            EngineHost.Reset();
            Assert.False(MonoSingleton<StorageController>.Instance.SavesData.CB.Items.Single(x => x.SaveId == 7).Locked);
        }
    }
}
