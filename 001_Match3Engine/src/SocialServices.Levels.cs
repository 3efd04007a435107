/*
 * The achievements' hooks of a completed main level and a completed location (see SocialServices), and
 * the ids of the achievements that the older tracker (Achievements) names.
 */
public static partial class SocialServices
{
	public enum AchievementIds
	{
		CompleteTutorial,
		Complete3LevelWithOutFail,
		Complete5LevelWithOutFail,
		Complete10LevelWithOutFail,
		Complete15LevelWithOutFail,
		UseAnyPowerOutsideTutorial
	}

	public static void OnMainLevelCompleted()
	{
		int level = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
		// Called once the player has moved on: finishing level 12 completes the node whose level is 13
		// (the level reached, as LevelCompletedAchievement.IsAutoComplete reads it), if any, and posts 13
		// to the leaderboard.
		CompleteAchievement(_achievementsSettings.GetNode<LevelCompletedAchievement>(x => x.level == level));
		PostLevelToLeaderBoard(level);
	}

	public static void OnLocationCompleted(int index)
	{
		CompleteAchievement(_achievementsSettings.GetNode<LocationCompletedAchievement>(x => x.locationIndex == index));
	}
}
