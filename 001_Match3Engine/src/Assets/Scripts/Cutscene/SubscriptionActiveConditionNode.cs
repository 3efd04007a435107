/*
 * Passes while the subscription manager reports a purchased subscription, checked fresh on each
 * GetState call.
 */
using Core.GameSubscription;

namespace Assets.Scripts.Cutscene
{
	[NodeGroup("Subscriptions")]
	public class SubscriptionActiveConditionNode : ConditionNode
	{
		public override bool GetState()
		{
			return SubscriptionMainManager.Instance.SubscriptionPurchased();
		}
	}
}
