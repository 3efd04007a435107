/*
 * Save-data condition on infinite lives: isActive 1 requires the time left without losing hearts
 * to be above zero, and any other value requires zero or less.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [ClassPseudonym("infLivesActive")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<InfinityLivesActive>))]
    public class InfinityLivesActive : ICondition
    {
        [ExtendedDataMember("isActive")] public int IsActive { get; private set; }

        public bool Valid()
        {
            return IsActive == 1 ?
                MonoSingleton<GameController>.Instance.GetTimeLeftNotLoseHearts() > 0 :
                MonoSingleton<GameController>.Instance.GetTimeLeftNotLoseHearts() <= 0;
        }
    }
}
