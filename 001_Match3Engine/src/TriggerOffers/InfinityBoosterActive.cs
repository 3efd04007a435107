/*
 * Trigger-offer condition read from save data: with isActive 1 it holds while the booster type has
 * infinity time left, and with any other value it holds while none is left.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [ClassPseudonym("infBoosterActive")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<InfinityBoosterActive>))]
    public class InfinityBoosterActive : ICondition
    {
        [ExtendedDataMember("boosterType")] public BoosterType BoosterType { get; private set; }
        [ExtendedDataMember("isActive")] public int IsActive { get; private set; }

        public bool Valid()
        {
            return IsActive == 1 ?
                MonoSingleton<GameController>.Instance.GetTimeInfinityBooster(BoosterType) > 0 :
                MonoSingleton<GameController>.Instance.GetTimeInfinityBooster(BoosterType) <= 0;
        }
    }
}
