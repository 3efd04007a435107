/// <summary>
/// Purchasable offer pack with current and previous IAP products, a percent, a skin id, its rewards
/// and an offer version.
/// </summary>
public interface IOfferPack : IIapProductHandler
{
    IIapProduct GetIapProduct();
    IIapProduct GetPreviousIapProduct();
    int GetPercent();
    int GetSkinId();

    RewardsList RewardsList { get; }
    int OfferVersion { get; }
}
