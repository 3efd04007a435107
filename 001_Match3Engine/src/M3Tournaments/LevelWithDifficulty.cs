/*
 * One difficulty's group of the tournament levels (M3TournamentSettings.levels): the levels to play.
 */
namespace M3Tournaments
{
	[System.Serializable]
	public class LevelWithDifficulty
	{
		public int[] levelsToPlay;
	}
}
