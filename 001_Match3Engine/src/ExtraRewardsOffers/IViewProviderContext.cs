/*
 * Bundles the product, reward, purchase and reward animation view providers in one context object.
 */
using TriggerOffers;

namespace ExtraRewardsOffers
{
    public interface IViewProviderContext
    {
        IViewProductProvider ProductProvider { get; }
        IViewRewardProvider RewardProvider { get; }
        IViewPurchaseProvider PurchaseProvider { get; }
        IViewRewardAnimationProvider RewardAnimationProvider { get; }
    }
}
