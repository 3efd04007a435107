/*
 * Analytics handler for out-of-moves offers: show events, and product purchases with their
 * transaction result.
 */
using GamePush;
using static TriggerOffers;

public interface IOutOfMovesOfferAnalytics : IEventHandler
{
    void OnShowOfferEvent(OutOfMovesOffer offer);
    void OnPurchaseOfferEvent(OutOfMovesOffer offer, IOutOfMovesOfferProduct product, TXN_RESULT result);
}
