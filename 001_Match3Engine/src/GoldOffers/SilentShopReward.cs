/*
 * Reward that grants one shop element, found by its serialized lot id, through the element's
 * customization flow. Apply unlocks the element in the shop once that flow's reward completes, and
 * Construct puts the element's sprite on the reward view. The reward counts as consumed once the
 * element exists and is unlocked.
 */
using GameDevWare.Serialization;

using Zenject;

using TriggerOffers;





namespace GoldOffers
{
    [ClassPseudonym("silentShopRewardType")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<SilentShopReward>))]
    public class SilentShopReward : Reward, INonConsumableReward
    {
        [ExtendedDataMember("lotIdParam")]
        public string lotId { get; private set; }        
        public override string Name { get { return "ShopReward"; } }

        public override void Apply()
        {
            ShopElement item = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(lotId);
            var customization = item.CreateCustomization();

            customization.ReceiveReward(() =>
            {
                MonoSingleton<GameController>.Instance.MyShop.UnlockElement(item);
            });
        }

        public override IViewReward Construct(IViewRewardProvider provider)
        {
            IViewReward viewReward = base.Construct(provider);
            ShopElement item = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(lotId);

            viewReward.SetSprite(item.Sprite);

            return viewReward;
        }

        /// <summary>
        /// A missing element is reported as not consumed.
        /// </summary>
        bool INonConsumableReward.IsConsumed()
        {
            var item = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(lotId);
            return item != null && !item.Locked;
        }
    }
}
