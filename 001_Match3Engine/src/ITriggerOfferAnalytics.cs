/// <summary>
/// Trigger offer analytics, split by price kind: show-up and purchase events for currency-priced
/// packs and for IAP-priced packs. Only IAP purchases also carry a transaction result.
/// </summary>
public interface ITriggerOfferAnalytics : IEventHandler
{
    void OnTriggerOfferCurrencyShowUp(ITriggerOfferPack pack, ICurrencyPrice currencyPriceSource);
    void OnTriggerOfferIapShowUp(ITriggerOfferPack pack, IIapPrice iapPriceSource);
    
    void OnTriggerOfferCurrencyPurchase(ITriggerOfferPack pack, ICurrencyPrice currencyPriceSource);
    void OnTriggerOfferIapPurchase(ITriggerOfferPack pack, TXN_RESULT result, IIapPrice iapPriceSource);
}
