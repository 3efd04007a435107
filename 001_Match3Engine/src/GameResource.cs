/*
 * Saved amount of one cross currency; the serializer writes the currency under "i" as an int and
 * the amount under "a".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<GameResource>))]
public class GameResource
{
    [ExtendedDataMember("i", typeof(int))]
    public CrossCurrency Id { get; private set; }

    [ExtendedDataMember("a")]
    public int Amount { get; set; }

    public GameResource()
    {

    }

    public GameResource(CrossCurrency type)
    {
        Id = type;
    }
}
