/*
 * Whether a daily challenge may be played now, or the first reason why not (DailyChallenge.GetAvailability).
 */
public enum DailyChallengeAvailabilty
{
	Available,
	InsufficientM3Level,
	QuestConditionNotFulfilled,
	BuildingAvailable,
	Expired,
	Completed,
	RewardNotAvailable
}
