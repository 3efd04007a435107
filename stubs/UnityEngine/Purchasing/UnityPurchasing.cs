// Stand-in for Unity IAP's setup: UnityPurchasing.Initialize, ConfigurationBuilder, StandardPurchasingModule,
// IDs and ProductType. Initialization goes to the stand-in store (StandInStore), which answers on the next
// frame with the products that the game defined.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.Initialize(listener, builder.products);
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(StandardPurchasingModule first, params StandardPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the first (id, store) pair is kept, whatever the platform; Unity IAP picks the
            // pair for the store in use. With no pairs, the product's own id and a null store
            // remain.
            string storeId = id, store = null;
            foreach (var pair in storeIDs)
            {
                storeId = pair.Key;
                store = pair.Value;
                break;
            }
            products.Add(new ProductDefinition(id, storeId, type, store));
            return this;
        }
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return Module; }
    }

    // A product's id in each store: pairs of (store-specific id, store name).
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> _ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) _ids.Add(new KeyValuePair<string, string>(id, store));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
