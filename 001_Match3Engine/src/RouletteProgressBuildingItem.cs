/*
 * Roulette item that advances a building, optionally with a skin. Its picture is named separately
 * from the skin.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RouletteItem", menuName = "Scriptable Objects/Roulette Item/Building Progress")]
public class RouletteProgressBuildingItem : RouletteItem
{
    [Header("Building id:")]
    [SerializeField] private string _buildingId;
    [SerializeField] private string _skinId;
    [SerializeField] private string _imageName;

    public override BaseReward CreateChildReward()
    {
        return new BuildingProgressReward(_buildingId, _skinId);
    }

    public override Sprite GetUIRouletteSprite()
    {
        // In the Island scene the path becomes "Island/Customization/Roulette", and in any other
        // scene it is "Customization/Roulette".
        var pref = GameManager.SceneModule.CurrentScene.Equals("Island") ? "Island/" : string.Empty; 
        return AssetBundlesLoader.Instance.GetResourceAsset<Sprite>("commonresources", pref + "Customization/Roulette", _imageName);
    }
}
