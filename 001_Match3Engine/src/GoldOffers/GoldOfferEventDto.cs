/*
 * A gold offer event's data, as the game server sends it in the event's custom data: its offers.
 */
using GameDevWare.Serialization;

namespace GoldOffers
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<GoldOfferEventDto>))]
    public class GoldOfferEventDto
    {
        [ExtendedDataMember("offers")] public GoldOffer[] Offers { get; private set; }
    }
}
