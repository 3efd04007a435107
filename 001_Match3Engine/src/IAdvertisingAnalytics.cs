/*
 * Analytics of the rewarded ads: a show requested and its success or failure (with the
 * advertising product and a source string), the revenue that a shown ad paid, and an ad that
 * failed to load.
 */
using Advertising;

public interface IAdvertisingAnalytics : IEventHandler
{
    void OnAdvertisingShow(IAdvertisingProduct advertisingProduct, string source);
    void OnAdvertisingShowSuccess(IAdvertisingProduct advertisingProduct, string source);
    void OnAdvertisingShowFailed(IAdvertisingProduct advertisingProduct, string source);
    void OnAdvertisingAdPaidEvent(string adProvider, string adUnit, string source, long cost, string adprecision, string adcurrencyCode, string networkAdapter, string adresponseId);
    void OnAdvertisingAdFailedToLoad(string adProvider, string adUnit, string message, string mediationAdapter, string responseId);
}
