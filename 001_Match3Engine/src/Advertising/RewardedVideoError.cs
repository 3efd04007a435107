/*
 * Why a rewarded video could not be cached or shown: the codes that an ad unit passes to the
 * failure callbacks of a cache or show request.
 */
namespace Advertising
{
    public static class RewardedVideoError
    {
        public enum CacheCode
        {
            NotAvailable,
            Capped
        }

        public enum ShowCode
        {
            NoAdsToShow
        }
    }
}
