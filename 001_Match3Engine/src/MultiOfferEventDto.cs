/*
 * Serializable data for a multi-offer event. It holds offers, each with segment ids and packs, and
 * each pack has a price, reward sources and a view asset reference.
 */
using System;

using System.Linq;



using GameDevWare.Serialization;



[TypeSerializer(typeof(ExtendedSaveItemSerializer<MultiOfferEventDto>))]
public class MultiOfferEventDto

{

    [ExtendedDataMember("offers")]
    public MultiOffer[] Offers { get; private set; }
}



[TypeSerializer(typeof(ExtendedSaveItemSerializer<MultiOffer>))]
public class MultiOffer

{

    [ExtendedDataMember("id")]
    public int Id { get; private set; }



    [ExtendedDataMember("segments")]
    public string[] Segments { get; private set; }



    [ExtendedDataMember("packs")]
    public MultiOfferPack[] Packs { get; private set; }



    /// <summary>
    /// True when every pack's price reports that it is available. An offer with no packs passes.
    /// </summary>
    public bool IsAvailable()

    {

        return Packs.All(x => x.Price.IsAvailable());

    }



    /// <summary>
    /// True when the offer manager reports any listed segment as active. An offer with no segments
    /// returns false.
    /// </summary>
    public bool IsSegmentActive()

    {

        var offerManager = GameManager.Managers.OfferManagerGetter;

        return Segments.Any((x) => offerManager.IsSegmentActive(x));

    }

}



[TypeSerializer(typeof(ExtendedSaveItemSerializer<MultiOfferPack>))]
public class MultiOfferPack

{

    [ExtendedDataMember("rewards")]
    public RewardSourceDto[] RewardSources { get; private set; }

    

    [ExtendedDataMember("price")]
    public IPriceSource Price { get; private set; }



    [AssetInject("asset")]

    private Dialog.ReferenceSO.GameObjectReference _asset;



    /// <summary>
    /// Returns the prefab from the asset reference injected under the "asset" key.
    /// </summary>
    public UnityEngine.GameObject GetPackView()

    {

        return _asset.GetSource();

    }

}



[Serializable]

[TypeSerializer(typeof(ExtendedSaveItemSerializer<RewardSourceDto>))]
public class RewardSourceDto

{

    [ExtendedDataMember("amount")]
    public int amount;



    [AssetInject("source")]

    public ICountableRewardSource source;

}
