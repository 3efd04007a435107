// The rewarded ads from the start: the units of the local ads settings (Resources/LocalAdsSettings.json,
// 20 coins at LostOneLife), or once the game server is online its units (its stand-in's: 30 coins), offered
// by the try-again window of a lost level where a video is ready.
using System;
using System.IO;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Ads4Tests : GameStartFixture
    {
        public Ads4Tests() : base(match3Scene: true)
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
            SessionAssistant.Instance.MovesCount = 0;
            RunFramesUntil(() => UIMainController.Instance.HasWindow("OutOfMoves") && UIMainController.Instance.GetWindow("OutOfMoves").IsWindowVisible());
            UIMainController.Instance.GetWindow<UIOutOfMovesWindow>("OutOfMoves").ButtonCloseAction();
            var window = UIMainController.Instance.GetWindow<UITryLevelAgainWindow>("TryLevelAgain");
            RunFramesUntil(() => window.IsWindowVisible());
            return window;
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
