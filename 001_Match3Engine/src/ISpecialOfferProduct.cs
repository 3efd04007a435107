/// <summary>
/// A special offer sold as an in-app product: its product's keys (its id in the store too), the product it replaces, its
/// rewards, its US dollar price and its offer's version.
/// </summary>
public interface ISpecialOfferProduct
{
	string GetProductKey();

	string GetMobileStoreKey();

	string GetHistoryKey();

	string GetPreviousProductKey();

	RewardsList GetRewardList();

	float GetUSDPrice();

	int GetOfferVersion();
}
