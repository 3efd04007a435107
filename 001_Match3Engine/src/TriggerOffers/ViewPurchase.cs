/*
 * An offer's buy button: it shows the price and tells when it is clicked; a subclass may show more
 * beside the price (SetAdditionalPriceText).
 */
using System;
using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    public class ViewPurchase : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text _priceText;

        public event Action OnClick;

        public void SetPrice(string price)
        {
            _priceText.text = price;
        }

        public virtual void SetAdditionalPriceText(params string[] args)
        {
        }

        public void OnPurchaseClick()
        {
            OnClick?.Invoke();
        }
    }
}
