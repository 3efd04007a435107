/*
 * Serializable price source that checks its availability, consumes a consumable and names its
 * price.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ClassActivatorSerializer))]
public interface IPriceSource
{
    bool IsAvailable();
    void Consume(IConsumable consumable);
    string GetPriceName();
}
