/*
 * Subscription reward contract with a receive step and its undo.
 */
namespace Core.GameSubscription
{
    public interface ISubscriptionReward
    {
        void DoReceive();
        void UnDoReceive();
    }
}
