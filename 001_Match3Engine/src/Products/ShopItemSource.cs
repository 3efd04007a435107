/*
 * A product source that gives a lot of the garden's shop (shopItemId): its action unlocks the lot.
 */
using UnityEngine;

namespace Products
{
    [CreateAssetMenu(menuName = "Products/Sources/ShopItemSource")]
    public class ShopItemSource : ProductSourceExtended
    {
        public string shopItemId;

        public override void DoAction(int count)
        {
            MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(shopItemId);
        }

        public override UIBaseProduct GetUI()
        {
            return null;
        }

        public override RewardType GetRewardType()
        {
            return RewardType.ShopItem;
        }
    }
}
