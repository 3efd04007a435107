// The secret chests' roulettes as the game joins them (GameController.Roulette, made at the start from
// Resources/RouletteSettings): a roulette spin reward gives a free spin, a spin takes it and pays the picked
// sector's rewards, the spins are kept in the saves, and a roulette's gift spins are given once.
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RouletteTests : GameStartFixture
    {
        public RouletteTests()
        {
            StartInGarden();
        }

        private static RouletteSystem Roulettes
        {
            get { return GameController.Instance.Roulette; }
        }

        [Fact]
        public void ASpinRewardGivesAFreeSpinThatPaysOneSectorOnce()
        {
            Roulette roulette = Roulettes.GetRouletteById("r1");
            Assert.True(Roulettes.IsRouletteEnabled());
            RouletteSector sector;
            Assert.False(Roulettes.Spin(roulette, out sector));

            new RouletteSpinReward("r1", 1).ReceiveReward(new RecieveRewardData { type = RewardSourceType.Tournament });
            Assert.True(Roulettes.IsFreeSpin(roulette));
            Assert.Equal(1, Roulettes.GetFreeSpinsCount(roulette));

            int coins = GameController.Instance.GetCoins();
            Assert.True(Roulettes.Spin(roulette, out sector));
            int won = sector.GetRewardList().GetCoinsValue();
            Assert.True(won == 100 || won == 300);
            Assert.Equal(coins + won, GameController.Instance.GetCoins());
            Assert.False(Roulettes.IsFreeSpin(roulette));

            // No spin left: nothing more is paid.
            Assert.False(Roulettes.Spin(roulette, out sector));
            Assert.Equal(coins + won, GameController.Instance.GetCoins());

            // The spin used is in the saves: the next start reads it.
            EngineHost.Reset();
            Assert.Equal(1, MonoSingleton<StorageController>.Instance.SavesData.Roulette.SpinsUsed("r1"));
        }

        // The roulette gives one gift spin in all: taken, it is a free spin; spun, no other is given.
        [Fact]
        public void AGiftSpinIsGivenOnlyAsOftenAsTheRouletteSays()
        {
            Roulette roulette = Roulettes.GetRouletteById("r1");
            Assert.True(Roulettes.IsGiftAvailable(roulette));
            Assert.True(Roulettes.GetGiftSpin(roulette));
            Assert.True(Roulettes.IsFreeSpin(roulette));
            Assert.False(Roulettes.GetGiftSpin(roulette));

            RouletteSector sector;
            Assert.True(Roulettes.Spin(roulette, out sector));
            Assert.False(Roulettes.IsGiftAvailable(roulette));
            Assert.False(Roulettes.GetGiftSpin(roulette));
            Assert.False(Roulettes.IsFreeSpin(roulette));
        }
    }
}
