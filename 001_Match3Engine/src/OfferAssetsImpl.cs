/*
 * Editor-configured asset set for one offer, giving its notification prefab, window name and
 * per-skin UI prefabs through asset bundle references.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OfferAssets", menuName = "Offers/OfferAssets")]
public class OfferAssetsImpl : ScriptableObject, IOfferAssets
{
    [SerializeField] 
    private AssetBundleGameObject _notificationElementPrefab;
    [SerializeField] 
    private string _windowName;
    [SerializeField] 
    private AssetBundleGameObject[] _uiElementPrefabs;
    
    public GameObject GetNotificationElementPrefab()
    {
        return _notificationElementPrefab.GetSource();
    }

    public string GetWindowName()
    {
        return _windowName;
    }

    public GameObject GetUiElementPrefab(int skinId)
    {
        // The skin id indexes the array directly, so an id outside its bounds throws.
        return _uiElementPrefabs[skinId].GetSource();
    }
}
