/*
 * Price asset for buying a booster with coins. It pairs a booster type with a reward pack, a coin
 * price and a display format for the count.
 */
using Products;
using UnityEngine;

[CreateAssetMenu(fileName = "CoinsPriceData", menuName = "Settings/BuyBoosters/CoinsPriceData")]
public class CoinsPriceData : ScriptableObject, IBuyBoosterData
{
    [SerializeField] private BoosterType _type;
    [SerializeField] private ProductRewardPack _pack;
    [SerializeField] private int _price;
    [SerializeField] private string _countFormat = "x{0}";

    public int GetCount()
    {
        // The count comes from the first reward in the pack, so the pack needs at least one entry.
        return _pack.rewardsData[0].Count;
    }

    public string GetCountText()
    {
        // With the default format "x{0}" and a count of 3, this gives "x3".
        return string.Format(_countFormat, GetCount());
    }

    public ProductRewardPack GetPack()
    {
        return _pack;
    }

    public int GetPrice()
    {
        return _price;
    }

    public string GetPriceText()
    {
        return _price.ToString();
    }

    BoosterType IBuyBoosterData.GetBoosterType()
    {
        return _type;
    }
}
