/*
 * A reward of a trigger offer or an ad-backed product, as its analytics read it: the reward's
 * name and amount; it makes its own cell in an offer's view, and is given (Apply).
 */
namespace TriggerOffers
{
    public interface IReward : IConstructable<IViewReward, IViewRewardProvider>
    {
        string Name { get; }
        int Amount { get; }

        void Apply();
    }
}
