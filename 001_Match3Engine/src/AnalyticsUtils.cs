/*
 * What a purchase made from a level tells of where it was made: the kind of match-3 being played (its
 * source type: "default" for the main levels) and the daily challenge being played, if any.
 */
using Match3Engine;

public static class AnalyticsUtils
{
	public static string GetLevelSourceTypeId()
	{
		return LevelLoadController.Match3Type.ToString().ToLowerInvariant();
	}

	public static string GetChallengeId()
	{
		DailyChallenge challenge = GameController.HasInstance && GameController.Instance.DailyChallenges != null
			? GameController.Instance.DailyChallenges.GetCurrentPlayingChallenge()
			: null;
		return challenge != null ? challenge.Id : null;
	}
}
