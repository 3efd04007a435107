/*
 * Offer defined in the editor that is always available and never timed or expired, and that
 * exposes its configured packs, placements and assets.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[CreateAssetMenu(fileName = "OfferScriptable", menuName = "Offers/OfferScriptable")]
public class OfferScriptableImpl : ScriptableObject, IOffer
{
    [SerializeField] 
    private int _priority;
    [SerializeField] 
    private AssetBundleScriptableObject _offerAssets;
    [SerializeField] 
    private string[] _placements;
    [SerializeField, Validate(typeof(IOfferPack))]
    private ScriptableObject[] _packsData;
    
    public int Priority => _priority;
    
    public IEnumerable<string> GetPlacements()
    {
        return _placements;
    }
    
    public IOfferAssets GetAssets()
    {
        // Returns null when the referenced asset is not an IOfferAssets.
        return _offerAssets.GetSource() as IOfferAssets;
    }
    
    public IEnumerable<IOfferPack> GetActivePacks()
    {
        foreach (var data in _packsData)
        {
            yield return data as IOfferPack;
        }
    }

    public bool IsAvailable()
    {
        return true;
    }

    /// <summary>
    /// Registers each pack as the handler of its product, so that purchases reach that pack. The
    /// product must already be in ProductsStorage, and a pack entry that is not an IOfferPack makes
    /// the cast throw.
    /// </summary>
    public void UpdatePacks()
    {
        for (int i = 0; i < _packsData.Length; i++)
        {
            var offerPack = (IOfferPack)_packsData[i];
            offerPack.GetIapProduct().SetHandler(offerPack);
        }
    }

    public bool IsTimedOffer()
    {
        return false;
    }

    public bool IsExpired()
    {
        return false;
    }

    public int GetSecondsLeft()
    {
        return 0;
    }
}
