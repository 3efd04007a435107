// Stand-in for the store's billing behind Unity IAP. It initializes with the products that the game
// defined and answers every purchase UNPAID: the listener gets OnPurchaseFailed (PurchasingUnavailable).
// Only a test sets Paid, which decides per product id that a purchase is paid; then the product gets a
// receipt and the listener's ProcessPurchase runs. Answers come during the next frame, as from a store.
// The store keeps the order ids it was paid for: IsPaidOrder answers the game server's verification.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine.Networking;

namespace UnityEngine.Purchasing
{
    public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        // Set by tests alone: true for a product id whose purchase is paid. Null (unpaid) otherwise.
        public static Func<string, bool> Paid;

        private static readonly HashSet<string> PaidOrders = new HashSet<string>();

        private readonly IStoreListener _listener;
        private readonly List<Product> _pending = new List<Product>();

        private StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            _listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d)).ToArray());
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            var store = new StandInStore(listener, definitions);
            MainThread.Post(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            MainThread.Post(() =>
            {
                if (product == null || !products.all.Contains(product))
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                var paid = Paid;
                if (paid == null || !paid(product.definition.id))
                {
                    Debug.Log("Store: billing is unavailable, '" + product.definition.id + "' was not paid");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                lock (PaidOrders) PaidOrders.Add(product.transactionID);
                product.receipt = Receipt(product);
                if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                    _pending.Add(product);
            });
        }

        // Whether the store was paid for that order (the order id of a receipt it gave).
        public static bool IsPaidOrder(string orderId)
        {
            lock (PaidOrders) return orderId != null && PaidOrders.Contains(orderId);
        }

        public void ConfirmPendingPurchase(Product product) { _pending.Remove(product); }

        public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }

        // Nothing was ever paid, so nothing is restored.
        public void RestoreTransactions(Action<bool> callback) { MainThread.Post(() => callback(true)); }

        // The unified receipt: {Store, TransactionID, Payload}; the payload holds the purchase as JSON.
        private static string Receipt(Product product)
        {
            var purchase = new JObject
            {
                ["orderId"] = product.transactionID,
                ["productId"] = product.definition.storeSpecificId,
                ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ["purchaseToken"] = product.transactionID
            };
            var payload = new JObject { ["json"] = purchase.ToString(Newtonsoft.Json.Formatting.None), ["signature"] = "" };
            return new JObject
            {
                ["Store"] = product.definition.store ?? "StandInStore",
                ["TransactionID"] = product.transactionID,
                ["Payload"] = payload.ToString(Newtonsoft.Json.Formatting.None)
            }.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
