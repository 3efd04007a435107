/*
 * One lot of the Valentine's Day event's track (VDShopData): the points that open it and the rewards
 * it gives, the default one and the one of the elite pass.
 */
using System;

namespace VD2020
{
	[Serializable]
	public class VDShopElement
	{
		public int needPoints;

		public SimpleRewardPack defaultRewardPack;

		public SimpleRewardPack eliteRewardPack;
	}
}
