public class FBProduct : IapProduct
{
    public FBProduct(IIapProductData data) : base(data)
    { }

    public string FBKey { get; set; }
}
