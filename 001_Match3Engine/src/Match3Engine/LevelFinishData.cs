/*
 * Holds a finished level's results: level number, complexity and three bonus counts are fixed at
 * construction, while coins, keys, points and moves left stay writable afterwards.
 */
namespace Match3Engine
{
	public class LevelFinishData
	{
		public readonly int levelNum;
		public readonly int bonus1count;
		public readonly int bonus2count;
		public readonly int bonus3count;
		public readonly int levelComplexity;
		
		public int coins;
		public int addKeys;
		public int tPoints;
		public int MovesLeftCount;

		/// <summary>
		/// tPoints and MovesLeftCount are not set here, so they start at zero.
		/// </summary>
		public LevelFinishData(int pLevelNum, int pLevelComplexity, int pBonus1Count, int pBonus2Count, int pBonus3Count, int pCoins)
		{
			this.levelNum = pLevelNum;
			this.levelComplexity = pLevelComplexity;
			this.bonus1count = pBonus1Count;
			this.bonus2count = pBonus2Count;
			this.bonus3count = pBonus3Count;
			this.coins = pCoins;
			addKeys = 0;
		}
	}
}
