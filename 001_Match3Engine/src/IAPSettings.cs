/*
 * Asset that lists the product data objects, which GetProductsData yields lazily, one for each
 * array slot.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IAPSettings", menuName = "Settings/IAPSettings")]
public class IAPSettings : ScriptableObject
{
    [Validate(typeof(IIapProductData))]
    [SerializeField]
    private ScriptableObject[] _productsData;
    public int sleepTimeForUpdate = 300;

    public IEnumerable<IIapProductData> GetProductsData()
    {
        for (var i = 0; i < _productsData.Length; i++)
        {
            // The as cast yields null for any entry that does not implement IIapProductData.
            yield return _productsData[i] as IIapProductData;
        }
    }
}
