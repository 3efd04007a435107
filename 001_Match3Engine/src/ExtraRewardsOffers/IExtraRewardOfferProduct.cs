/*
 * Single-product offer contract with an id, a percent-off integer and a reward view asset name,
 * where only Id is settable.
 */
using System;
using GameDevWare.Serialization;
using TriggerOffers;

namespace ExtraRewardsOffers
{
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface IExtraRewardOfferProduct : ISingleProduct
    {
        int Id { get; set; }
		int PercentOff { get; }
		String RewardViewAsset { get; }
    }
}
