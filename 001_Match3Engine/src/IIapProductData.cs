/*
 * Configuration of an in-app product. Key is the project id and MobileStoreKey is the store id, so
 * the two can differ. ProductType is a plain string, not the IAPProductType enum. CreateRewardsList
 * gives what the product sells (none: the offer that sells it gives its rewards).
 */
using UnityEngine;

public interface IIapProductData
{
	/// <summary>
	/// ProductId that uses in Project with offcourse as above
	/// </summary>
	string Key { get; }

	/// <summary>
	/// ProductType like BankProducts, SecretProducts etc that used to determine which type of store we need to show
	/// </summary>
	string ProductType { get; }

    /// <summary>
    /// Returns alternative product Id, if it was specified
    /// </summary>
    string HistoryKey { get; }

    /// <summary>
    /// Default product USD Price
    /// </summary>
    float UsdPrice { get; }

    /// <summary>
    /// Product Id that shows in GooglePlay or Apple store
    /// </summary>
    string MobileStoreKey { get; }

    /// <summary>
    /// The rewards that the product gives, or null where an offer's pack gives them
    /// </summary>
    RewardsList CreateRewardsList();
}
