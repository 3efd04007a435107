/*
 * Store product record: product key, per-store keys, product type, rewards and price.
 */
using UnityEngine.Purchasing;

public class StoreProductData
{
	public string ProductKey;
	public string GpKey;
	public string IosKey;
	public ProductType ProductType;
	public RewardsList RewardsList;
	public float Price;
}
