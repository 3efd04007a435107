/*
 * One offer of a gold offer event: its id, the dialog that shows it (ViewAsset) and its products;
 * available while a product of it is offered and not yet owned.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace GoldOffers
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<GoldOffer>))]
    public class GoldOffer
    {
        [ExtendedDataMember("id")] public int Id { get; private set; }

        [ExtendedDataMember("viewAsset")] public string ViewAsset { get; private set; }

        [ExtendedDataMember("products")] public List<IGoldOfferProduct> AllProducts { get; private set; } = new List<IGoldOfferProduct>();

        public bool Available()
        {
            return AllProducts.Exists(x => x.Available() && !x.IsConsumed());
        }
    }
}
