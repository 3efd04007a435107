/*
 * Roulette item that gives an animal. Its sprite comes from the Pets folder of the common
 * resources bundle, keyed by animal id, and its reward uses the same id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RouletteItem", menuName = "Scriptable Objects/Roulette Item/Pet")]
public class RoulettePetItem : RouletteItem
{
	[Header("Animal:")]
	[SerializeField]
	private string _animalId;

	public string AnimalId
	{
		get
		{
			return _animalId;
		}
	}
	
	public override Sprite GetUIRouletteSprite()
	{
		return AssetBundlesLoader.Instance.GetResourceAsset<Sprite>("commonresources", "Pets", _animalId);
	}

	public override BaseReward CreateChildReward()
	{
		return new SimpleAnimalReward(_animalId);
	}
}
