/*
 * Holds the booster-purchase configuration: view data per booster type, two lists of price assets
 * (one for coins, one for money), and the two UI element sources. Lookups scan a list by
 * BoosterType and return the first match, or null when nothing matches. Price assets are stored as
 * ScriptableObject and cast to IBuyBoosterData as they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "BuyBoosterSettings", menuName = "Settings/BuyBoosters/BuyBoosterSettings")]
public class BuyBoosterSettings : ScriptableObject
{
    [Header("Elements")]
    [SerializeField] private AssetBundleUIBuyBoosterElement _buyForCoinsElement;
    [SerializeField] private AssetBundleUIBuyBoosterElement _buyForMoneyElement;

    [Header("Data")]
    [SerializeField] private List<BuyBoosterViewData> _viewData;

    [SerializeField] [Validate(typeof(IBuyBoosterData))] private ScriptableObject[] _coinsData;
    [SerializeField] [Validate(typeof(IBuyBoosterData))] private ScriptableObject[] _moneyData;

    public BuyBoosterViewData GetBoosterViewData(BoosterType type)
    {
        return _viewData.Find(x => x.type == type);
    }

    private IEnumerable<IBuyBoosterData> GetCoinPriceData()
    {
        foreach (ScriptableObject data in _coinsData)
        {
            // The as-cast yields null for an entry that does not implement IBuyBoosterData, and
            // Find would then fail when it calls GetBoosterType on that entry.
            yield return data as IBuyBoosterData;
        }
    }
    
    private IEnumerable<IBuyBoosterData> GetMoneyPriceData()
    {
        foreach (ScriptableObject data in _moneyData)
        {
            yield return data as IBuyBoosterData;
        }
    }

    public IBuyBoosterData GetCoinPriceData(BoosterType type)
    {
        // The lazy sequence is turned into a list so that List.Find can be used. The first asset
        // whose type matches is returned, or null if none does.
        return GetCoinPriceData().ToList().Find(x => x.GetBoosterType() == type);
    }

    public IBuyBoosterData GetMoneyPriceData(BoosterType type)
    {
        return GetMoneyPriceData().ToList().Find(x => x.GetBoosterType() == type);
    }

    public UIBuyBoosterElement BuyForCoinsElement => _buyForCoinsElement.GetSource();
    public UIBuyBoosterElement BuyForMoneyElement => _buyForMoneyElement.GetSource();
}

[System.Serializable]
public class AssetBundleUIBuyBoosterElement : AssetBundleComponent<UIBuyBoosterElement>
{
    
}
