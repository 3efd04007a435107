/*
 * A subscription's reward part: its kind and amount, whether it comes every day the subscription
 * lasts (else only on the day it is bought), and its receipt.
 */
public interface ISubscriptionsRewardPart
{
	int GetCount();
	SubscriptionRewardType GetRewardPartType();
	bool IsEveryDayReward();
	void ReceiveReward();
}
