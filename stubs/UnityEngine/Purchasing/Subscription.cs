// Stand-in for Unity IAP's SubscriptionManager and SubscriptionInfo. A subscription is active only with a
// paid receipt of the stand-in store for that product (a month from its purchase time); otherwise it is
// not subscribed and expired. The check stays in force: nothing else passes it.
using System;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
    public class SubscriptionManager
    {
        private readonly string _receipt;
        private readonly string _productId;

        public SubscriptionManager(string receipt, string id, string intro_json)
        {
            _receipt = receipt;
            _productId = id;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            // A null or unreadable receipt gives a not-subscribed info here. Unity's
            // SubscriptionManager throws for receipts it cannot read.
            try
            {
                var payload = JObject.Parse((string)JObject.Parse(_receipt)["Payload"]);
                var purchase = JObject.Parse((string)payload["json"]);
                if ((string)purchase["productId"] == _productId)
                    return new SubscriptionInfo(_productId, DateTimeOffset.FromUnixTimeMilliseconds((long)purchase["purchaseTime"]).UtcDateTime);
            }
            catch (Exception)
            {
            }
            return new SubscriptionInfo(_productId);
        }
    }

    public class SubscriptionInfo
    {
        private readonly string _productId;
        private readonly DateTime _purchaseDate;
        private readonly DateTime _expireDate;

        public SubscriptionInfo(string productId)
        {
            _productId = productId;
        }

        internal SubscriptionInfo(string productId, DateTime purchaseDate)
        {
            _productId = productId;
            _purchaseDate = purchaseDate;
            // Expiry is fixed at one calendar month after purchase; Unity reads it from the
            // store's receipt.
            _expireDate = purchaseDate.AddMonths(1);
        }

        public string getProductId() { return _productId; }

        public DateTime getPurchaseDate() { return _purchaseDate; }

        public DateTime getExpireDate() { return _expireDate; }

        public bool isSubscribed() { return !isExpired(); }

        public bool isExpired() { return DateTime.UtcNow >= _expireDate; }

        public bool isAutoRenewing() { return false; }

        public TimeSpan getRemainingTime() { return isExpired() ? TimeSpan.Zero : _expireDate - DateTime.UtcNow; }

        public bool isIntroductoryPricePeriod() { return false; }

        public string getIntroductoryPrice() { return ""; }

        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }

        public long getIntroductoryPricePeriodCycles() { return 0; }
    }
}
