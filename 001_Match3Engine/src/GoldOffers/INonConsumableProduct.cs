/*
 * Product contract that adds an IsConsumed check to IProduct.
 */
using GameDevWare.Serialization;
using TriggerOffers;

namespace GoldOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface INonConsumableProduct : IProduct
    {
        bool IsConsumed();
    }
}
