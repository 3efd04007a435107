/*
 * Reward that reports whether it is consumed and is IConstructable over IViewReward and
 * IViewRewardProvider.
 */
using GameDevWare.Serialization;
using TriggerOffers;

namespace GoldOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface INonConsumableReward : IReward, IConstructable<IViewReward, IViewRewardProvider>
    {
        bool IsConsumed();
    }
}
