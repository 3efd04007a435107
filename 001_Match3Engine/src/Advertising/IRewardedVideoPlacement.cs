/*
 * Adds video open, close, start and end events to the placement contract, and each one passes the
 * rewarded video placement.
 */
using System;

namespace Advertising
{
    public interface IRewardedVideoPlacement : IAdvertisingPlacement
    {
        event Action<IRewardedVideoPlacement> OnVideoOpenedEvent;
        event Action<IRewardedVideoPlacement> OnVideoClosedEvent;

		event Action<IRewardedVideoPlacement> OnVideoStartEvent;
        event Action<IRewardedVideoPlacement> OnVideoEndEvent;
    }
}
