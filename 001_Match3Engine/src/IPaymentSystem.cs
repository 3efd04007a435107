/// <summary>
/// Payment system contract. It is initialized with an IapController, buys products, restores
/// purchases when required, and builds products from product data.
/// </summary>
public interface IPaymentSystem
{
    void InitializePaymentSystem(IapController iapController);
    bool IsInitialized();
    void BuyProduct(IIapProduct iapProduct);
    bool IsRestorePurchasesRequired();
    void RestorePurchases();
    IIapProduct CreateProductByData(IIapProductData data);
    int GetPaymentMethodId();
}
