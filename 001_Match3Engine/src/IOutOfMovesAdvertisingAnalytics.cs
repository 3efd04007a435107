/*
 * Analytics handler for out-of-moves advertising. It tracks an ad show request and that show's
 * success or failure, each reported with the advertising product and a source string.
 */
using Advertising;

public interface IOutOfMovesAdvertisingAnalytics : IEventHandler
{
    void OnAdvertisingShow(IAdvertisingProduct advertisingProduct, string source);
    void OnAdvertisingShowSuccess(IAdvertisingProduct advertisingProduct, string source);
    void OnAdvertisingShowFailed(IAdvertisingProduct advertisingProduct, string source);
}
