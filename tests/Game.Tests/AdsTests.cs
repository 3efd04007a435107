// The rewarded ads as the game runs them: GameController's ads controller with the AdMob provider and
// its rewarded video unit (the Mobile Ads stand-in fills or not as GAME_ADS says), and the ads history's
// window of views per location.
using System;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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
}
