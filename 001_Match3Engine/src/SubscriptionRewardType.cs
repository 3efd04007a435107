/*
 * The kind of a subscription's reward, as its reward cell is picked (SubscriptionsRewardPrefabGetter).
 */
public enum SubscriptionRewardType
{
	Coins,
	InfiniteLives,
	Boosters
}
