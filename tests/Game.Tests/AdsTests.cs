// The rewarded ads: the ads controller's video unit and its views' history, and the units that the start
// loads and that the try-again window of a lost level offers.
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The rewarded ads as the game runs them: GameController's ads controller with the AdMob provider and its
    // rewarded video unit (the Mobile Ads stand-in fills or not as GAME_ADS says), and the ads history's
    // window of views per location.
    public class AdsTests : GameStartFixture
    {
        public AdsTests()
        {
            // The provider asset stays loaded from earlier runs, as assets do: each run starts its own video unit.
            Resources.Load<AdmobAdsProvider>("AdmobAdsProvider").Unitialize();
        }

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("GAME_ADS", null);
        }

        [Theory]
        [InlineData("ready", 1)]
        [InlineData(null, 0)]
        public void AWatchedAdPaysItsRewardOnceAndIsCounted(string ads, int views)
        {
            Environment.SetEnvironmentVariable("GAME_ADS", ads);
            StartGame();
            for (int i = 0; i < 5; i++) EngineHost.Frame();

            var controller = GameController.Instance;
            var unit = new JournalUnit();
            controller.Ads.LoadUnits(new UnitsSettings(unit));
            int coins = controller.GetCoins();

            Assert.Equal(ads == "ready", controller.Ads.IsAdAvailable(AdLocation.Journal));
            controller.Ads.ShowAd(unit, AdLocation.Journal);
            controller.Ads.ShowAd(unit, AdLocation.Journal);
            for (int i = 0; i < 10; i++) EngineHost.Frame();

            Assert.Equal(coins + 50 * views, controller.GetCoins());
            Assert.Equal(views, MonoSingleton<StorageController>.Instance.AdsHistory.GetDayViews(AdLocation.Journal, 3600));
            Assert.Equal(views, MonoSingleton<StorageController>.Instance.Progress.AdsViews);
        }

        // A load that found no fill is tried again later in the session: once ads fill, a video is there to watch.
        [Fact]
        public void ALoadThatFoundNoFillIsTriedAgainLaterInTheSession()
        {
            StartGame();
            for (int i = 0; i < 5; i++) EngineHost.Frame();
            var controller = GameController.Instance;
            controller.Ads.LoadUnits(new UnitsSettings(new JournalUnit()));
            Assert.False(controller.Ads.IsAdAvailable(AdLocation.Journal));

            Environment.SetEnvironmentVariable("GAME_ADS", "ready");
            EngineHost.RunFor(31f);

            Assert.True(controller.Ads.IsAdAvailable(AdLocation.Journal));
        }

        [Fact]
        public void ViewsCountWithinTheIntervalAndANewWindowStartsAfterIt()
        {
            var context = SavesSerialization.CreateContext();
            int started = DateTimeUtils.GetCurrentTime() - 100;
            var history = Json.Deserialize<AdsHistory>("{\"i\":[{\"l\":32,\"v\":3,\"ws\":" + started + "}]}", context);

            Assert.Equal(3, history.GetDayViews(AdLocation.Journal, 3600));
            Assert.InRange(history.GetTimeLeft(AdLocation.Journal, 3600), 3400, 3500);
            Assert.Equal(0, history.GetDayViews(AdLocation.LostOneLife, 3600));

            Assert.Equal(0, history.GetDayViews(AdLocation.Journal, 60));
            history.AddView(AdLocation.Journal, 60);
            Assert.Equal(1, history.GetDayViews(AdLocation.Journal, 60));
            Assert.Equal(60, history.GetTimeLeft(AdLocation.Journal, 60));
        }

        // The ad unit that the ads settings would load for the journal: 50 coins a view, counted in the history.
        private class JournalUnit : IAdUnit
        {
            private readonly BaseReward _reward = new CoinsReward(50);

            public AdLocation Location { get { return AdLocation.Journal; } }
            public int GetTimeLeft() { return 0; }
            public BaseReward GetReward() { return _reward; }
            public int GetCoinsAmount() { return _reward.GetCoinsValue(); }
            public void ReceiveReward() { _reward.ReceiveReward(); }
            public bool IsAvailable() { return true; }
            public bool IsWaiting() { return false; }
            public IAdsBroadcaster GetBroadcaster() { return null; }
            public void ProcessView() { MonoSingleton<StorageController>.Instance.AdsHistory.AddView(Location, 3600); }
        }

        private class UnitsSettings : IAdsSettings
        {
            private readonly IAdUnit _unit;

            public UnitsSettings(IAdUnit unit) { _unit = unit; }

            public void LoadAdUnits(Action<LoadAdUnitsResult> callback)
            {
                callback(new LoadAdUnitsResult { success = true, units = new[] { _unit } });
            }
        }
    }

    // The rewarded ads from the start: the units of the local ads settings (Resources/LocalAdsSettings.json,
    // 20 coins at LostOneLife), or once the game server is online its units (its stand-in's: 30 coins),
    // offered by the try-again window of a lost level where a video is ready.
    public class RewardedAdUnitsTests : GameStartFixture
    {
        public RewardedAdUnitsTests() : base(match3Scene: true)
        {
            Resources.Load<AdmobAdsProvider>("AdmobAdsProvider").Unitialize();
        }

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("GAME_ADS", null);
        }

        // The player's level, lost: the moves run out and the out-of-moves window is closed.
        private static UITryLevelAgainWindow LoseTheLevel()
        {
            StartInGarden();
            GameManager.Match3Module.CurrentMatch3Getter.LoadCurrentLevel();
            RunFramesUntil(() => SessionAssistant.HasInstance && SessionAssistant.Instance.IsActive);
            return RunOutOfMoves();
        }

        [Theory]
        [InlineData("ready", false, 20)]
        [InlineData(null, false, 0)]
        [InlineData("ready", true, 30)]
        public void ALostLevelOffersTheUnitsVideoWhichPaysOnce(string ads, bool server, int reward)
        {
            Environment.SetEnvironmentVariable("GAME_ADS", ads);
            if (server) StartGameServer();
            var window = LoseTheLevel();
            if (server)
            {
                IAdUnit unit = null;
                RunFramesUntil(() => GameController.Instance.Ads.IsAdAvailable(AdLocation.LostOneLife, out unit) && ((AdUnit)unit).Id == "server");
                window.UpdateWatchAdElement();
            }
            int coins = GameController.Instance.GetCoins();

            var watch = window.transform.Find("WatchAd");
            Assert.Equal(ads == "ready", watch.gameObject.activeSelf);
            watch.GetComponent<Button>().onClick.Invoke();
            watch.GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFor(0.5f);

            Assert.Equal(coins + reward, GameController.Instance.GetCoins());
        }

        // A unit of the server's JSON: a location without a reward is not enabled (no location: no unit);
        // an enabled one is available until its cap of views within its time window.
        [Fact]
        public void AServerUnitCoversItsRewardedLocationsUpToItsCap()
        {
            StartGame();
            Assert.Null(AdUnit.CreateAdUnitByJSON(SimpleJSON.JSONNode.Parse("{\"id\":\"none\",\"lives\":{\"cap\":1,\"time\":60}}")));

            var unit = AdUnit.CreateAdUnitByJSON(SimpleJSON.JSONNode.Parse(
                "{\"id\":\"u\",\"lives\":{\"reward\":{\"type\":\"coins\",\"coins\":7},\"cap\":1,\"time\":60}}"));
            Assert.Equal(AdLocation.NoLives, unit.Location);
            Assert.Equal(7, unit.GetCoinsAmount());
            Assert.True(unit.IsAvailable());

            unit.ProcessView();
            Assert.False(unit.IsAvailable());
            Assert.True(unit.IsWaiting());
        }

        // The reward kinds: a server unit's dress is the catalogue's lot of that id (a shop reward); given,
        // it is the player's, and it is kept for the next start.
        [Fact]
        public void AUnitsDressRewardUnlocksItsLotAndTheSavesKeepIt()
        {
            string resourcesDir = OwnResources();
            Directory.CreateDirectory(Path.Combine(resourcesDir, "MagicBox"));
            File.WriteAllText(Path.Combine(resourcesDir, "MagicBox", "dress_red.json"),
                "{ \"id\": \"dress_red\", \"shopElementType\": 1, \"SaveId\": 9, \"elementName\": \"alice\" }");
            StartInGarden();
            Assert.True(GameController.Instance.MagicBox.GetShopElementById("dress_red").Locked);

            var unit = AdUnit.CreateAdUnitByJSON(SimpleJSON.JSONNode.Parse(
                "{\"id\":\"u\",\"always\":{\"reward\":{\"type\":\"dress\",\"dress\":\"dress_red\"},\"cap\":1,\"time\":60}}"));
            unit.ReceiveReward();
            Assert.False(GameController.Instance.MagicBox.GetShopElementById("dress_red").Locked);

            EngineHost.Reset();
            MainBootstrapper.IsInitialized = false;
            StartInGarden();
            Assert.False(GameController.Instance.MagicBox.GetShopElementById("dress_red").Locked);
        }
    }
}
