/*
 * A gold offer's product in its dialog: its reward cells, its buy button, and the mark shown once
 * it is bought (UpdatePurchaseStatus).
 */
using TriggerOffers;
using UnityEngine;

namespace GoldOffers
{
    public class ViewGoldOfferProductRoot : MonoBehaviour, IViewGoldOfferProductRoot
    {
        [SerializeField]
        private ViewRewardRoot _reward;

        [SerializeField]
        private ViewPurchaseRoot _purchase;

        [SerializeField]
        private GameObject _purchasedMark;

        public ViewRewardRoot Reward => _reward;

        public ViewPurchaseRoot Purchase => _purchase;

        public void UpdatePurchaseStatus(bool status)
        {
            _purchase.gameObject.SetActive(!status);
            _purchasedMark.SetActive(status);
        }
    }
}
