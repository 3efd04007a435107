/*
 * Makes the views of an offer's rewards (a new reward cell each time).
 */
namespace TriggerOffers
{
    public interface IViewRewardProvider
    {
        IViewReward GetReward();
    }
}
