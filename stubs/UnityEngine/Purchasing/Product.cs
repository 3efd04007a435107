// Stand-in for Unity IAP's products: Product, ProductDefinition, ProductMetadata and ProductCollection.
// The stand-in store prices every product with a plain placeholder ($0.99); a product has a receipt only
// after a purchase that was paid.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata("$0.99", 0.99m, "USD");
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        /// <summary>
        /// Always true here, whatever product ids were defined. In Unity IAP it is false for a
        /// product whose id the store does not know or has disabled.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId, ProductType type, string store)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
            this.store = store;
        }

        internal readonly string store;

        public string id { get; private set; }

        public string storeSpecificId { get; private set; }

        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string priceString, decimal price, string currencyCode)
        {
            localizedPriceString = priceString;
            localizedPrice = price;
            isoCurrencyCode = currencyCode;
        }

        public string localizedPriceString { get; private set; }

        public decimal localizedPrice { get; private set; }

        public string isoCurrencyCode { get; private set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) { all = products; }

        public Product[] all { get; private set; }

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }
}
