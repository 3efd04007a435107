/*
 * One skin of the customisation window's list (UICustomizeBuildingWindow): a building's skin option
 * or an animal's skin, with its picture, its price in coins (where it is on sale), its selection frame and its lock. The window joins its button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UICustomizeElement : MonoBehaviour, IPoolableObject
{
	public Button button;

	public Image image;

	public GameObject frame;

	public GameObject lockObject;

	public TextMeshProUGUI priceText;

	public BuildingSkinOption buildingSkinOption { get; private set; }

	public ShopElement shopElement { get; private set; }

	private bool _locked;

	/// <summary>
	/// A building's skin on sale: its lot's price.
	/// </summary>
	public void SetBuildingSkinPreviewPurchase(BuildingSkinOption skin, BuildingCollectionElementBase lot)
	{
		buildingSkinOption = skin;
		shopElement = lot;
		SetPicture(lot.SkinId);
		SetPrice(lot.Locked ? (int)lot.CostCoins : 0);
	}

	/// <summary>
	/// A building's skin among its options (its lot's price is asked when it is bought).
	/// </summary>
	public void SetBuildingSkin(BuildingSkinOption skin, bool freeCustomization, bool locked)
	{
		buildingSkinOption = skin;
		shopElement = null;
		SetPicture(skin.Name);
		SetPrice(0);
	}

	public void SetPetSkin(AnimalSkinCollectionElement skin, ShopElement lot)
	{
		buildingSkinOption = null;
		shopElement = lot ?? skin;
		SetPicture(skin.SkinId);
		SetPrice(shopElement.Locked ? (int)shopElement.CostCoins : 0);
	}

	public void SetFrameEnabled(bool enabled)
	{
		frame.SetActive(enabled);
	}

	public void SetLocked(bool locked)
	{
		_locked = locked;
		lockObject.SetActive(locked);
	}

	public bool IsLocked()
	{
		return _locked;
	}

	private void SetPicture(string skinId)
	{
		image.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", skinId, true);
	}

	private void SetPrice(int coins)
	{
		priceText.gameObject.SetActive(coins > 0);
		priceText.text = coins.ToString();
	}

	public void Reset()
	{
		SetFrameEnabled(false);
		SetLocked(false);
	}

	public void InitPool()
	{
	}
}
