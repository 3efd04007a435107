/// <summary>
/// Analytics handler for multi-offers: show-up events, and pack purchases flagged with whether each
/// was the last purchase.
/// </summary>
public interface IMultiOffersAnalytics: IEventHandler
{
    void OnOfferShowUp(MultiOfferEventItem multiOfferEventItem);
    void OnOfferPurchase(MultiOfferEventItem multiOfferEventItem, MultiOfferPack pack, TXN_RESULT result, bool isLastPurchase);
}
