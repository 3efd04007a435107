/*
 * Per-product view root with reward and purchase parts and a purchase status toggle.
 */
using System;
using TriggerOffers;

namespace GoldOffers
{
    public interface IViewGoldOfferProductRoot
    {
        ViewRewardRoot Reward { get; }
        ViewPurchaseRoot Purchase { get; }
        void UpdatePurchaseStatus(Boolean status);
    }
}
