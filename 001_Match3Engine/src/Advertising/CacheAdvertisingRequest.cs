/*
 * A request to a rewarded video unit to have a video ready for one placement; the unit answers
 * with CacheSucces or CacheFailed, which raise the request's events.
 */
using System;

namespace Advertising
{
    public class CacheAdvertisingRequest
    {
        public CacheAdvertisingRequest(string placement)
        {
            Placement = placement;
        }

        public event Action<CacheAdvertisingRequest> OnCacheSuccesEvent;
        public event Action<CacheAdvertisingRequest, RewardedVideoError.CacheCode> OnCacheFailedEvent;

        public string Placement { get; private set; }

        public void CacheSucces()
        {
            if (OnCacheSuccesEvent != null)
                OnCacheSuccesEvent(this);
        }

        public void CacheFailed(RewardedVideoError.CacheCode code)
        {
            if (OnCacheFailedEvent != null)
                OnCacheFailedEvent(this, code);
        }
    }
}
