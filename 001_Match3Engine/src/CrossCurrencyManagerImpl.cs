/*
 * A ScriptableObject asset that routes currency calls to a list of currency assets. Each asset is
 * picked by the CrossCurrency value its GetCurrent reports. Every call searches SO in order and
 * delegates to the first match.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TypeManager", menuName = "CrossCurrency/CrossCurrencyMain")]
public class CrossCurrencyManagerImpl : ScriptableObject, ICrossCurrencyManager
{
    /// <summary>
    /// Every search casts each entry to ICurrency and calls GetCurrent on it, so each entry is
    /// expected to implement ICurrency.
    /// </summary>
    [Validate(typeof(ICurrency))]
    [SerializeField]
    public List<ScriptableObject> SO;

    public void AddCurrency(CrossCurrency crossCurrency, int value)
    {
        FindCurrent(crossCurrency).AddCurrency(value);
    }

    public int GetCurrency(CrossCurrency crossCurrency)
    {
        return FindCurrent(crossCurrency).GetCurrency();
    }

    public void TakeCurrency(CrossCurrency crossCurrency, int value)
    {
        FindCurrent(crossCurrency).TakeCurrency(value);
    }

    public void SetActiveCurrency(CrossCurrency currencyType, bool status)
    {
        FindCurrent(currencyType).SetActiveCurrency(status);
    }

    public bool IsAvaliable(CrossCurrency currencyType)
    {
        return FindCurrent(currencyType).IsAvailable();
    }

    /// <summary>
    /// Returns the first entry whose GetCurrent matches, or null when none does. The public methods
    /// then throw NullReferenceException on that null.
    /// </summary>
    private ICurrency FindCurrent(CrossCurrency current)
    {
        return SO.Find(x => (x as ICurrency).GetCurrent() == current) as ICurrency;
    }

    /// <summary>
    /// Uses the same search as FindCurrent but casts to ICoins, so it returns null if the matching
    /// asset does not implement ICoins.
    /// </summary>
    public ICoins FindForCoins()
    {
        return SO.Find(x => (x as ICurrency).GetCurrent() == CrossCurrency.Coins) as ICoins;
    }

    public IKeys FindForKeys()
    {
        return SO.Find(x => (x as ICurrency).GetCurrent() == CrossCurrency.Keys) as IKeys;
    }

    public IFriendly FindForFriendly()
    {
        return SO.Find(x => (x as ICurrency).GetCurrent() == CrossCurrency.Frendies) as IFriendly;
    }

    public bool TrySpentCurrency(CrossCurrency currencyType, int value)
    {
        return FindCurrent(currencyType).TrySpentCurrency(value);
    }
}
