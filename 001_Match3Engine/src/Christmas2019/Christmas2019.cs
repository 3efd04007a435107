/*
 * Event intro flags, and an intermediate reward that pairs a required count with a reward pack.
 */
using Christmas2019;
using System;

namespace Christmas2019
{
    public enum ChristmasFUEFlags
    {
        None = 0,
        Christmas2019_Dialog = 1,
        /// <summary>
        /// All &amp; Christmas2019_Dialog equals 1, so All matches every lower flag.
        /// </summary>
        All = int.MaxValue,
    }

    [Serializable]
	public struct ChristmasIntermediateReward
	{
		public int needToRecieve;
		public BaseRewardPack rewardPack;
	}
}
