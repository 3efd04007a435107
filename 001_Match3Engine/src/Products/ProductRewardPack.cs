/*
 * A pack of products given together (a booster's price data sells one): its products, each a count
 * of what its source gives, and the store's key of the pack (Key) when it is sold for money.
 */
using System.Collections.Generic;

namespace Products
{
    public class ProductRewardPack : BaseProductsPack
    {
        public List<Product> rewardsData = new List<Product>();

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
    }
}
