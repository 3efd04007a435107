/*
 * Context that holds only the reward and purchase view providers.
 */
using TriggerOffers;

namespace GoldOffers
{
    public interface IGoldOfferViewProviderContext
    {
        IViewRewardProvider RewardProvider { get; }
        IViewPurchaseProvider PurchaseProvider { get; }
    }
}
