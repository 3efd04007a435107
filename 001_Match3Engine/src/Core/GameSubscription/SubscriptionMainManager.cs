/*
 * The game's subscriptions: the store's products of the subscription kind (IAPSettings' products whose
 * type is Subscription). A subscription is purchased while the store's receipt of one still has time
 * left by the game's clock (SubscriptionReceiptProvider); without a receipt it is not.
 */
using System;
using UnityEngine.Purchasing;

namespace Core.GameSubscription
{
    public class SubscriptionMainManager : MonoSingleton<SubscriptionMainManager>
    {
        private readonly SubscriptionReceiptProvider _receiptProvider = new SubscriptionReceiptProvider();

        public bool SubscriptionPurchased()
        {
            return !GetSubscription().Empty;
        }

        /// <summary>
        /// The purchased subscription: its product and its end (Unix seconds), or an empty one.
        /// </summary>
        public SubscriptionData GetSubscription()
        {
            if (!IapController.HasInstance)
            {
                return new SubscriptionData();
            }
            DateTime now = DateTimeUtils.GetCurrentTimeUTC();
            foreach (IIapProduct product in IapController.Instance.ProductsStorage.GetProducts())
            {
                IAPMobileProduct mobileProduct = product as IAPMobileProduct;
                if (mobileProduct != null && mobileProduct.ProductType == ProductType.Subscription && mobileProduct.IsProductInitialized())
                {
                    TimeSpan left = _receiptProvider.GetSubscriptionInfo(mobileProduct.MobileKey, mobileProduct.MobileProductData.receipt).RemainingTime(now);
                    if (left > TimeSpan.Zero)
                    {
                        return new SubscriptionData { product_id = mobileProduct.MobileKey, expires_date_ts = DateTimeUtils.DateTimeToUnixTime(now + left) };
                    }
                }
            }
            return new SubscriptionData();
        }
    }
}
