/*
 * A pack of products given together (a booster's price data sells one): its products, each a count
 * of what its source gives, and the store's key of the pack (Key) when it is sold for money. As
 * rewards (GetRewards, GetRewardList: what a reward dialog shows), each product is a reward of its
 * source's type and count; merged, the rewards of one type are summed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Products
{
    public class ProductRewardPack : BaseProductsPack
    {
        public List<Product> rewardsData = new List<Product>();

        // The pack's own art, shown in place of its products' when set.
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject m_Prefab;

        public UnityEngine.GameObject GetPrefab()
        {
            return m_Prefab;
        }

        public override List<BaseProduct> GetBaseProducts()
        {
            return rewardsData.ConvertAll(x => (BaseProduct)x);
        }

        public override void Use()
        {
            for (int i = 0; i < rewardsData.Count; i++)
            {
                rewardsData[i].Use();
            }
        }

        public IEnumerable<BaseReward> GetRewards()
        {
            return rewardsData.Select(x => BaseReward.CreateRewardByType(x.Source.GetRewardType(), x.Count));
        }

        public RewardsList GetRewardList(bool merge = false)
        {
            var rewards = GetRewards().ToList();
            if (merge)
            {
                rewards = rewards.GroupBy(x => x.GetRewardType())
                    .Select(g => BaseReward.CreateRewardByType(g.Key, g.Sum(x => x.GetAmount()))).ToList();
            }
            return new RewardsList(rewards);
        }
    }
}
