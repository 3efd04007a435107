/*
 * Test payment system that bypasses the store: BuyProduct grants the product at once through the
 * IapController singleton.
 */
using UnityEngine;

public class MockPaymentSystem : MobileStorePaymentSystem
{
    public MockPaymentSystem() : base()
    {
    }

    public override void BuyProduct(IIapProduct iapProduct)
    {
        MonoSingleton<IapController>.Instance.OnProductPurchased(iapProduct);
    }

    protected override string GetPayload(string receiptString)
    {
        // A null payload makes ProcessPurchase complete any store purchase without validating it.
        return null;
    }

    protected override string GetPlatformName()
    {
        return null;
    }

    protected override string GetStoreName()
    {
        return "GooglePlay"; 
    }
}
