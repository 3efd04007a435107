/*
 * Saved pair of an offer id and an offer version, written by its own serializer under the keys
 * "id" and "ov".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(IAPHistoryViewedOfferSerializer))]
public class IAPHistoryViewedOffer
{
    [ExtendedDataMember("id")]
    public string Id { get; private set; }

    [ExtendedDataMember("ov")]
    public int OfferVersion { get; set; }

    public IAPHistoryViewedOffer() { }

    public IAPHistoryViewedOffer(string id, int offerVersion)
    {
        Id = id;
        OfferVersion = offerVersion;
    }
}
