/*
 * Contract for one ad placement that can be cached, shown and hidden. Every result event passes
 * the placement itself, and the failure events add a RewardedVideoError code.
 */
using System;

namespace Advertising
{
    public interface IAdvertisingPlacement
    {
        event Action<IAdvertisingPlacement> OnCacheSuccesEvent;
        event Action<IAdvertisingPlacement, RewardedVideoError.CacheCode> OnCacheFailedEvent;
        event Action<IAdvertisingPlacement> OnShowSuccesEvent;
        event Action<IAdvertisingPlacement, RewardedVideoError.ShowCode> OnShowFailedEvent;

        string Placement { get; }
        string Provider { get; }

        Boolean Capped();
        Boolean Cached();
        void Cache();
        void Show();
        void Hide();
    }
}
