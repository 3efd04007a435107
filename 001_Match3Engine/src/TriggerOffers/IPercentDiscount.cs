/*
 * Exposes an integer percent discount and is serialized with GameDevWare's
 * ClassActivatorPseudonymSerializer.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface IPercentDiscount
    {
        int PercentDiscount { get; }
    }
}
