/*
 * Ad unit that serves many placements: the checks take a placement string, while Cache and Show
 * take request objects.
 */
using System;

namespace Advertising
{
    public interface IRewardedVideoUnit : IAdvertisingUnit
    {
        Boolean Capped(string placement);
        Boolean Cached(string placement);
        void Cache(CacheAdvertisingRequest request);
        void Show(ShowAdvertisingRequest request);
    }
}
