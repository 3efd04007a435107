/*
 * A gold offer product whose analytics report source type "default", source id "last_chance_offer"
 * and its own name as item id. A new parameters object is built on each read.
 */
using GameDevWare.Serialization;
using GoldOffers;
using TriggerOffers;

namespace SpecialEvents.LastChance
{
    [ClassPseudonym("lastChanceProductType")]
    [TypeSerializer(typeof(ExtendedHandledSerializer<LastChanceOfferProduct>))]
    public class LastChanceOfferProduct : SingleGoldOfferProduct
    {
        public override SourceParameters AnalyticsParams => new SourceParameters
        {
            sourceTypeId = "default",
            sourceId = "last_chance_offer",
            itemId = Name
        };
    }
}
