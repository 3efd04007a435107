/*
 * A reward of a trigger offer or an ad-backed product, as its analytics read it: the reward's
 * name and amount.
 */
namespace TriggerOffers
{
    public interface IReward
    {
        string Name { get; }
        int Amount { get; }
    }
}
