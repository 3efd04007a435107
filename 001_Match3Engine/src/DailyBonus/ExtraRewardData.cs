/*
 * Serializable extra reward entry that pairs a string id with an asset bundle prefab.
 */
namespace DailyBonus
{
    [System.Serializable]
    public struct ExtraRewardData
    {
        public string id;
        public AssetBundleGameObject prefab;
    }
}
