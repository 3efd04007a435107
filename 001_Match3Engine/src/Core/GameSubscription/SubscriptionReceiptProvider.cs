/*
 * Picks a receipt implementation for a product. A non-empty receipt string is parsed through Unity
 * IAP's SubscriptionManager. A null or empty string yields a receipt whose remaining time is
 * always zero.
 */
using UnityEngine.Purchasing;

namespace Core.GameSubscription
{
    public class SubscriptionReceiptProvider
    {
        public ISubscriptionReceipt GetSubscriptionInfo(string productId,
            string receipt)
        {
            ISubscriptionReceipt subscriptionReceipt = null;
            if (!string.IsNullOrEmpty(receipt))
            {
                // The third argument is the intro-price JSON, passed here as null.
                var subscriptionManager = new SubscriptionManager(receipt, productId, null);

                var info = subscriptionManager.getSubscriptionInfo();
                subscriptionReceipt = new SubscriptionReceipt(info);
            }
            else
            {
                subscriptionReceipt = new SubscriptionReceiptMock();
            }
            return subscriptionReceipt;
        }
    }
}
