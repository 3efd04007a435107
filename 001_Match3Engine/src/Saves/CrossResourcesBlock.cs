/*
 * Amounts of the cross-game currencies (CrossCurrency: frendies, silver keys, event currencies),
 * kept as (currency, amount) pairs; a currency never added has 0.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CrossResourcesBlock>))]
public class CrossResourcesBlock
{
    [ExtendedDataMember("r")]
    private Dictionary<int, int> _amounts = new Dictionary<int, int>();

    public int GetResourceAmount(CrossCurrency currency)
    {
        int amount;
        return _amounts.TryGetValue((int)currency, out amount) ? amount : 0;
    }

    public void SetResourceAmount(CrossCurrency currency, int amount)
    {
        _amounts[(int)currency] = amount;
    }

    public void AddResource(CrossCurrency currency, int amount)
    {
        SetResourceAmount(currency, GetResourceAmount(currency) + amount);
    }
}
