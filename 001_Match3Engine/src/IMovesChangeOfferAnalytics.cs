/// <summary>
/// Analytics handler for moves-change offers: show events, and purchase results with the purchase
/// time.
/// </summary>
public interface IMovesChangeOfferAnalytics : IEventHandler
{
    void OnShowOfferEvent(MovesChangeOffer offer);
    void OnPurchaseOfferEvent(MovesChangeOffer offer, TXN_RESULT result, int purchaseTime);
}
