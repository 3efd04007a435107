// Rewards and purchases: a reward given through the game's own classes lands in the saves; a purchase
// gives nothing until the store reports it paid, and then its pack's rewards once; the rules that the
// rewards and the purchases rest on.
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Core;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));

        public ShopTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            GameStartFixture.ForgetStore();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        // A start of the game: the engine's objects go, and the saves are read from the disk.
        private static ProgressData Restart()
        {
            EngineHost.Reset();
            return MonoSingleton<StorageController>.Instance.Progress;
        }

        [Fact]
        public void ACoinsRewardAddsCoinsToTheSavedBalance()
        {
            MonoSingleton<GameController>.Instance.AddCoins(20);
            var rewards = new RewardsList(JSON.Parse("[{\"id\":\"coins\",\"amount\":150},{\"id\":\"BoosterBroom\",\"amount\":2}]").AsArray);

            rewards.ReceiveAllRewards();

            Assert.Equal(170, Restart().Coins);
            Assert.Equal(2, MonoSingleton<StorageController>.Instance.SavesData.GetBoosterCount(BoosterType.Broom));
        }

        [Fact]
        public void RewardsAreMadeByTheirType()
        {
            Assert.IsType<CoinsReward>(BaseReward.CreateRewardByRewardData(new RewardData { type = RewardType.Coins, amount = 5 }));
            var booster = Assert.IsType<BoosterReward>(BaseReward.CreateRewardByType(RewardType.BoosterTripleAndDouble, 1));
            Assert.Equal(BoosterType.TripleAndDouble, booster.GetBoosterType());
            Assert.IsType<InfiniteLivesReward>(BaseReward.CreateRewardByType(RewardType.InfiniteLives, 3600));
            // A type with no reward of its own gives none.
            Assert.Null(BaseReward.CreateRewardByType(RewardType.Undefined, 1));
        }

        [Fact]
        public void UnlimitedHeartsAddToThoseThatStillLast()
        {
            var game = MonoSingleton<GameController>.Instance;
            new InfiniteLivesReward(600).ReceiveReward();
            new InfiniteLivesReward(600).ReceiveReward();

            Assert.InRange(game.GetTimeLeftNotLoseHearts(), 1190, 1200);
            Assert.False(game.CanSubstractHeart());
        }

        [Fact]
        public void OnlyCoinsCountAsReceivedCoinsButBoostersHaveACoinsValue()
        {
            var rewards = new RewardsList(new[]
            {
                new RewardData { type = RewardType.Coins, amount = 100 },
                new RewardData { type = RewardType.BoosterBroom, amount = 2 },
            });
            int broomPrice = ResourceManager.GetGameSettings().GetBoosterPrice(BoosterType.Broom);

            Assert.Equal(100, rewards.GetReceivedCoinsValue());
            Assert.Equal(100, rewards.GetCoinsValue());
            Assert.Equal(100 + 2 * broomPrice, rewards.GetTotalCoinsValue());
        }
    
        // An offer's pack from the game server, with its product as the store would sell it.
        private static ServerPackDto Pack(out IIapProduct product)
        {
            ManagerLocator.RegisterManager<IDialogManager>(new DialogManager(new GameObject("Dialogs").transform));
            var pack = new ServerPackDto
            {
                key = "coins_pack_1",
                rewards = new[] { new RewardDataOldFormat { id = RewardType.Coins, amount = 500 } },
                segmentsIds = new string[0]
            };
            product = new IAPMobileProduct(new ProductDto { key = "coins_pack_1", android = "com.game.coins1", androidPrice = 0.99f });
            product.SetHandler(pack);
            return pack;
        }

        [Fact]
        public void APurchaseWithNoStoreGivesNothing()
        {
            Pack(out var product);
            var results = new List<TXN_RESULT>();

            MonoSingleton<IapController>.Instance.BuyProductID(product, (p, result) => results.Add(result));

            Assert.Equal(new[] { TXN_RESULT.UninitializedStore }, results);
            Assert.Equal(0, MonoSingleton<GameController>.Instance.GetCoins());
            Assert.False(MonoSingleton<StorageController>.Instance.IAPHistory.IsProductPurchased(product));
        }

        [Fact]
        public void APaidPurchaseGivesItsPackAndIsRecorded()
        {
            Pack(out var product);
            var iap = MonoSingleton<IapController>.Instance;
            iap.SetSourceParams(new SourceParameters { sourceId = "bank" });

            // What the payment system reports for a purchase that the store took the money for and
            // the game server validated.
            iap.OnProductPurchased(product);

            var history = MonoSingleton<StorageController>.Instance.IAPHistory;
            Assert.Equal(1, history.GetPurchaseCount(product));
            Assert.Equal(0.99f, history.LastDepositValue);
            Assert.Equal(500, Restart().Coins);
        }

        [Fact]
        public void BuyingNoProductAnswersThatItDoesNotExist()
        {
            TXN_RESULT? answer = null;
            MonoSingleton<IapController>.Instance.BuyProductID(null, (p, result) => answer = result);
            Assert.Equal(TXN_RESULT.OfferProductNotExist, answer);
        }
    
        [Fact]
        public void AServerSpecialOfferIsMadeByItsTypeAndRunsOutOnce()
        {
            var json = JSON.Parse("{\"id\":\"so1\",\"type\":\"store\",\"priority\":3,\"locations\":[\"bank\",\"game\"]," +
                "\"endTime\":1000,\"rewards\":[{\"id\":\"coins\",\"amount\":900}]," +
                "\"productKey\":{\"key\":\"offer_1\",\"android\":\"com.game.offer1\",\"$android\":\"4.99\"},\"previousProductKey\":{\"key\":\"coins_pack_1\"}}");

            var offer = Assert.IsType<StoreSpecialOffer>(SpecialOffer.CreateSpecialOfferByJSON(json));
            Assert.Equal(SpecialOfferLocation.Bank | SpecialOfferLocation.Game, offer.LocationFlags);
            Assert.Equal(900, offer.RewardsList.GetCoinsValue());
            Assert.Equal("offer_1", offer.GetProductKey());
            Assert.True(offer.IsTimedOffer());
            Assert.True(offer.CheckExpiredNow());
            Assert.False(offer.CheckExpiredNow());
            Assert.True(offer.Expired);
            Assert.Null(SpecialOffer.CreateSpecialOfferByJSON(JSON.Parse("{\"id\":\"x\",\"type\":\"unknown\"}")));
        }
    
        [Fact]
        public void FlyingRewardsReportTheAmountLandedAndEndOnceUnlessKilled()
        {
            var anim = MonoSingleton<RewardAnimController>.Instance;
            var landed = new List<int>();
            int finished = 0;
            var flight = anim.GetBezierTemplateFlyingParams(new CoinsReward(25), Vector3.zero, Vector3.one, "none");
            flight.onElementFlyingFinished = landed.Add;
            flight.onFlyingFinished = () => finished++;

            anim.PlayRewardAnimation(flight);
            for (int i = 0; i < 60; i++) EngineHost.Frame();

            // At most ten elements fly; the last one brings the whole amount.
            Assert.Equal(10, landed.Count);
            Assert.Equal(25, landed[landed.Count - 1]);
            Assert.Equal(1, finished);

            var killed = anim.GetBezierTemplateFlyingParams(new CoinsReward(3), Vector3.zero, Vector3.one, "none");
            killed.onFlyingFinished = () => finished++;
            anim.PlayRewardAnimation(killed);
            anim.KillRewardAnimation();
            for (int i = 0; i < 90; i++) EngineHost.Frame();
            Assert.Equal(1, finished);
        }
    }
}
