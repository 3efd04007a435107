/// <summary>
/// Analytics handler for the bank and offers: bank opening and opening more, bank purchases noting
/// the full-bank view, offer show-ups and offer purchases.
/// </summary>
public interface IOffersAnalytics : IEventHandler
{
    void OnBankOpen(IOfferPack[] packs);
    void OnBankOpenMore();
    void OnBankPurchase(IIapProduct product, TXN_RESULT result, bool isFullBankView);

    void OnOfferShowUp(IOffer offer);
    void OnOfferPurchase(IIapProduct product, TXN_RESULT result, IOffer offer);
}
