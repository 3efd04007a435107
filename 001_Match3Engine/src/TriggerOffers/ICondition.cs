/*
 * A trigger offer's condition, read from the offer's server data by its class pseudonym
 * (infLivesActive, infBoosterActive, ...): the offer opens only while each of its conditions is valid.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface ICondition
    {
        bool Valid();
    }
}
