/*
 * Product view contract with reward and purchase roots, a percent-off setter and a purchase status
 * toggle.
 */
using System;
using TriggerOffers;

namespace ExtraRewardsOffers
{
    public interface IViewProduct : IView
    {
        ViewRewardRoot Reward { get; }
        ViewPurchaseRoot Purchase { get; }
        void SetPercentOff(Int32 percentOff);
        void UpdatePurchaseStatus(Boolean status);
    }
}
