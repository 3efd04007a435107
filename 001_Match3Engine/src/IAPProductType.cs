/// <summary>
/// Item type for IAP inside project
/// </summary>
public enum IAPProductType
{
    /// <summary>
    /// Bank item
    /// </summary>
    BankProduct,

    /// <summary>
    /// Secret item
    /// </summary>
    SecretProduct,

    /// <summary>
    /// Instant offer item
    /// </summary>
    OfferProduct,
    
    /// <summary>
    /// Special events item
    /// </summary>
    SpecialEventsProduct
}
