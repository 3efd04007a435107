/*
 * Plain data bundle naming a shop item, its type and the currency involved.
 */
using UnityEngine;

public class ShopParams
{
    public string itemId;

    public CurrencyParams currencyParams;

    public ShopElementType itemType;
}
