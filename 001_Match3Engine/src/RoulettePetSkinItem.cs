/*
 * Roulette item that gives a pet skin. Its sprite is loaded from the CharacterSkins folder by skin
 * id, and its reward carries the pet name and skin id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RouletteItem", menuName = "Scriptable Objects/Roulette Item/Pet Skin")]
public class RoulettePetSkinItem : RouletteItem
{
	[Header("Skin:")]
	[SerializeField]
	private string _petName;
	[SerializeField]
	private string _skinId;

	public override Sprite GetUIRouletteSprite()
	{
		return AssetBundlesLoader.Instance.GetResourceAsset<Sprite>("commonresources", "CharacterSkins", _skinId);
	}

	public override BaseReward CreateChildReward()
	{
		return new PetSkinReward(_petName, _skinId);
	}
}
