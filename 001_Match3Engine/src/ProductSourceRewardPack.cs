/*
 * Turns each serialized pair of product source and amount into a reward through the source's
 * GetBaseReward, in array order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "RewardPack/ProductSourceRewardPack")]
public class ProductSourceRewardPack : BaseRewardPack
{
	[Serializable]
	public class ProductSourceData
	{
		public int amount;

		public ProductSource source;
	}

	[SerializeField]
	private ProductSourceData[] _productSources;

	public override IEnumerable<BaseReward> GetRewards()
	{
		int i = 0;
		while (i < _productSources.Length)
		{
			// As an iterator, this runs only while the result is enumerated, and again on each
			// enumeration, building new rewards each time.
			yield return _productSources[i].source.GetBaseReward(_productSources[i].amount);
			int num = i + 1;
			i = num;
		}
	}

	public IEnumerable<ProductSourceData> GetProductSources()
	{
		return _productSources;
	}
}
