// Rewards and purchases: a reward given through the game's own classes lands in the saves, and the
// rules that the rewards rest on.
using System;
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
    }
}
