/*
 * Non-consumable offer contract that exposes non-consumable rewards, a currency purchase, a
 * product list and the SourceParameters struct for analytics.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;
using TriggerOffers;

namespace GoldOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface IGoldOfferProduct : INonConsumableProduct
    {
        INonConsumableReward[] Rewards { get; }
        ICurrencyPurchase Purchase { get; }
        IEnumerable<IGoldOfferProduct> GetProductList();
		SourceParameters AnalyticsParams { get; }
    }
}
