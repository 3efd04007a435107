/// <summary>
/// A product built from product data that also carries a settable FBKey.
/// </summary>
public class FBProduct : IAPProduct
{
    public FBProduct(IIapProductData data) : base(data)
    { }

    public string FBKey { get; set; }
}
