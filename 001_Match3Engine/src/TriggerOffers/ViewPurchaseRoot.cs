/*
 * Where a product's view holds its buy button; it passes the button's click on.
 */
using System;
using UnityEngine;

namespace TriggerOffers
{
    public class ViewPurchaseRoot : MonoBehaviour
    {
        public event Action OnPurchaseClick;

        public void Add(ViewPurchase purchase)
        {
            purchase.transform.SetParent(transform, false);
            purchase.OnClick += () => OnPurchaseClick?.Invoke();
        }
    }
}
