/*
 * View contract for an extra reward offer that exposes product, reward, progress bar and timer
 * parts. Its close event passes the view itself, so one handler can tell views apart.
 */
using System;
using TriggerOffers;

namespace ExtraRewardsOffers
{
    public interface IViewExtraRewardOffer
    {
        event Action<IViewExtraRewardOffer> OnCloseButtonClickEvent;

        ViewProductRoot ProductRoot { get; }
        ViewExtraReward ExtraReward { get; }
        ViewProgressBar ProgressBar { get; }
        IViewTimer Timer { get; }
        ViewTimerUpdater TimerUpdater { get; }
        void CloseView();
    }
}
