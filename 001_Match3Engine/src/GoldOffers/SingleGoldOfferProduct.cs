/*
 * A gold offer's product of one lot: its name, its rewards (owned once given) and its price in coins.
 * It is consumed once each of its rewards is.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;
using TriggerOffers;

namespace GoldOffers
{
    public abstract class SingleGoldOfferProduct : IGoldOfferProduct
    {
        [ExtendedDataMember("name")] public string Name { get; private set; }

        [ExtendedDataMember("rewards")] public INonConsumableReward[] Rewards { get; private set; } = new INonConsumableReward[0];

        [ExtendedDataMember("purchase")] public ICurrencyPurchase Purchase { get; private set; }

        public abstract SourceParameters AnalyticsParams { get; }

        public bool Available()
        {
            return Purchase != null;
        }

        public bool IsConsumed()
        {
            return Rewards.Length > 0 && Rewards.All(x => x.IsConsumed());
        }

        public IEnumerable<IGoldOfferProduct> GetProductList()
        {
            yield return this;
        }
    }
}
