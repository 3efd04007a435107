/*
 * Works out a booster shop entry's quantity and price from an in-app purchase product. The count
 * comes from the first reward of the serialized pack. The price text and the numeric price come
 * from the product that IapController storage returns for the pack's key.
 */
using System.Globalization;
using UnityEngine;

[CreateAssetMenu(fileName = "MoneyPriceData", menuName = "Settings/BuyBoosters/MoneyPriceData")]
public class MoneyPriceData : ScriptableObject, IBuyBoosterData
{
    
    [SerializeField] private BoosterType _type;
    
    [SerializeField] private Products.ProductRewardPack _pack;
    [SerializeField] private int _bonusCount = 1;
    
    [SerializeField] private string _countFormat = "{0}+{1}";
    [SerializeField] private string _priceFormat = "{0} {1}";
    
    
    public IIapProduct IapProduct => MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(GetProductKey());
    
    public int GetCount() => _pack.rewardsData[0].Count;

    /// <summary>
    /// With a pack count of 5 and _bonusCount 1, the default format gives "4+1": the count minus
    /// the bonus, then the bonus.
    /// </summary>
    public string GetCountText() => string.Format(_countFormat, GetCount() - _bonusCount, _bonusCount);
    
    public string GetPriceText() => IapProduct == null ? string.Empty : string.Format(_priceFormat, IapProduct.GetPrice(), IapProduct.GetCurrency());
    BoosterType IBuyBoosterData.GetBoosterType() => _type;
    public string GetProductKey() => _pack.Key;
    public Products.ProductRewardPack GetPack() => _pack;

    public int GetPrice()
    {
        var product = IapProduct;
        if (product == null)
            return 0;

        float price;
        var priceText = product.GetPrice();
        // Invariant culture is tried first, then the device culture, so "1.99" and a comma-decimal
        // "1,99" can both parse. A missing product or unparsable text gives 0, and 1.99 rounds to
        // 2.
        if (!float.TryParse(priceText, NumberStyles.Float, CultureInfo.InvariantCulture, out price)
            && !float.TryParse(priceText, NumberStyles.Float, CultureInfo.CurrentCulture, out price))
            return 0;

        return Mathf.RoundToInt(price);
    }
}
