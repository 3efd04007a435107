/*
 * Keeps one product per key in a dictionary, and adding a key already present returns the stored
 * product instead of replacing it.
 */
using System.Collections.Generic;

public class IAPProductsStorage
{
    private Dictionary<string, IIapProduct> _dict = new Dictionary<string, IIapProduct>();

    public IIapProduct AddProduct(IIapProductData data)
    {
        if (!_dict.ContainsKey(data.Key))
        {
            // New products are built by the payment system of the IapController singleton, so that
            // system has to be available before an unseen key is added.
            IIapProduct product = MonoSingleton<IapController>.Instance.PaymentSystem.CreateProductByData(data);
            _dict.Add(product.Key, product);
        }
          
        return _dict[data.Key];
    }
    // A product that an offer brings, made by the offer; one of a key already kept stays.
    public IIapProduct AddProduct(IIapProduct product)
    {
        if (!_dict.ContainsKey(product.Key))
        {
            _dict.Add(product.Key, product);
        }

        return _dict[product.Key];
    }

    public IIapProduct GetItemByProductKey(string productKey)
    {
        // Returns null for an unknown key rather than throwing.
        if (_dict.ContainsKey(productKey)) 
        {
            return _dict[productKey];
        }
        return null;
    }

    public IEnumerable<IIapProduct> GetProducts()
    {
        return _dict.Values;
    }
}
