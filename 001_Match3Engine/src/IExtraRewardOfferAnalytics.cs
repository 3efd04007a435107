/*
 * Analytics for extra reward offers: when an offer shows, and each purchase with its result and
 * last-purchase flag.
 */
using ExtraRewardsOffers;
using JetBrains.Annotations;
using Zenject;

public interface IExtraRewardOfferAnalytics : IEventHandler
{
    void OnOfferShowUp(ExtraRewardOfferController controller);
    void OnOfferPurchase(ExtraRewardOfferController controller, IExtraRewardOfferProduct product, TXN_RESULT result, bool isLastPurcase);
}
