/*
 * Asset made in the editor that holds one product's fields and rewards and exposes them read-only
 * through IIapProductData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IapProductData", menuName = "Iap/IapProductData")]
public class IapProductData : ScriptableObject, IIapProductData
{
    [SerializeField]
    private string _key;

    [SerializeField]
    private string _type;

    [SerializeField]
    private string _historyKey;

    [SerializeField]
    private string _gpKey;

    [SerializeField]
    private string _iosKey;

    [SerializeField]
    private float _priceUsd;

    [SerializeField]
    private RewardData[] _rewardsData;
    public string Key { get { return _key; } }

    /// <summary>
    /// ProductType is the raw serialized string and is not parsed or checked here.
    /// </summary>
    public string ProductType { get { return _type; } }

    public string HistoryKey { get { return _key; } }

    public float UsdPrice { get { return _priceUsd; } }

    public string MobileStoreKey { get { return _gpKey; } }

    public RewardsList CreateRewardsList()
    {
        // With no rewards array, null is returned instead of an empty RewardsList, so callers must
        // check for null.
        return _rewardsData == null ? null : new RewardsList(_rewardsData);
    }
}
