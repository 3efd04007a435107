/*
 * Contract for an ad-backed product that adds IReward items and a TakeReward step to caching and
 * showing. Its events carry no sender or error code.
 */
using System;
using TriggerOffers;

namespace Advertising
{
    public interface IAdvertisingProduct
    {
        event Action OnShowedStartEvent;
        event Action OnShowedEndEvent;

        event Action OnShowedSuccesEvent;
        event Action OnShowedFailedEvent;

        string Placement { get; }
        string Provider { get; }

        IReward[] Rewards { get; }

        Boolean Capped();
        Boolean Cached();
        void Cache();
        void Show();
        void Hide();
        void TakeReward();
    }
}
