/*
 * A product source that gives a reward of the game's reward types (coins, boosters, lives...):
 * its action receives that reward, count times its unit. The product packs of the events'
 * rewards (the battle pass's) are made of these.
 */
using UnityEngine;

namespace Products
{
    [CreateAssetMenu(menuName = "Products/Sources/RewardSource")]
    public class RewardSource : ProductSourceExtended
    {
        [SerializeField]
        private RewardType _rewardType;

        public override void DoAction(int count)
        {
            BaseReward.CreateRewardByType(_rewardType, count).ReceiveReward();
        }

        public override UIBaseProduct GetUI()
        {
            return null;
        }

        public override RewardType GetRewardType()
        {
            return _rewardType;
        }
    }
}
