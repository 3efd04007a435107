/*
 * The gold offers' view settings: the templates that an offer's reward cells and buy buttons are made
 * from (each view a new copy of its template).
 */
using TriggerOffers;
using UnityEngine;

namespace GoldOffers
{
    public class GoldOfferViewProviderContext : ScriptableObject, IGoldOfferViewProviderContext, IViewRewardProvider, IViewPurchaseProvider
    {
        [SerializeField]
        private ViewReward _rewardTemplate;

        [SerializeField]
        private ViewPurchase _purchaseTemplate;

        public IViewRewardProvider RewardProvider => this;

        public IViewPurchaseProvider PurchaseProvider => this;

        public IViewReward GetReward()
        {
            return Instantiate(_rewardTemplate);
        }

        public ViewPurchase GetPurchase()
        {
            return Instantiate(_purchaseTemplate);
        }
    }
}
