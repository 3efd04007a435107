/*
 * What a player's rating counts (RatingController): keys spent, streak events won and match-3 levels
 * won at the first, second or third attempt. Saved as its number (RatingItemSavedData.type).
 */
namespace PlayerRating
{
	public enum StatisticsItemType
	{
		KeysSpent,
		StreakEvent,
		Match3FirstAttempt,
		Match3SecondAttempt,
		Match3ThirdAttempt
	}
}
