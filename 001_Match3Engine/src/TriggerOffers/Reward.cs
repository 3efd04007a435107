/*
 * The base of a trigger offer's reward read from the offer's data (a gold offer's lot,
 * GoldOffers.SilentShopReward): its name, one of it, given by Apply; its view is a new reward cell
 * of the offer's provider.
 */
namespace TriggerOffers
{
    public abstract class Reward : IReward
    {
        public abstract string Name { get; }

        public virtual int Amount
        {
            get { return 1; }
        }

        public abstract void Apply();

        public virtual IViewReward Construct(IViewRewardProvider provider)
        {
            return provider.GetReward();
        }
    }
}
