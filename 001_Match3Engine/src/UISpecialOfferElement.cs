/*
 * Renders one mini-pack card of a combined special offer popup. SetMiniPack stores the offer and
 * pack, fetches the offer's settings asset and fills the price, percent and coin texts. It then
 * spawns one prefab per non-coin reward from the UI bundle, with plus signs between them, and
 * applies the sold-out look. A buy click is forwarded to the parent popup set through
 * SetParentPopup and marks the pack used; once the pack is sold out, clicks do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class UISpecialOfferElement : MonoBehaviour
{
	[SerializeField]
	private TMP_Text _buttonTextElement;

	[SerializeField]
	private TMP_Text _oldPriceTextElement;

	[SerializeField]
	private TMP_Text _newPriceTextElement;

	[SerializeField]
	private TMP_Text _percentTextElement1;

	[SerializeField]
	private TMP_Text _percentTextElement2;

	[SerializeField]
	private TMP_Text _coinsTextElement;

	[SerializeField]
	private UIAdvancedLayoutGroup _layourGroup;

	private SpecialOffer _specialOffer;

	/// <summary>
	/// The offer's settings asset; it supplies the button texts, the percent label and the reward
	/// prefab name template.
	/// </summary>
	private SpecialOfferSO _specialOfferSO;

	private SpecialOfferMiniPack _miniPack;

	private UICombinedSpecialOfferPopup _parentPopup;

	private List<UISpecialOfferReward> _rewardItems = new List<UISpecialOfferReward>();

	private List<GameObject> _plusItems = new List<GameObject>();

	public void SetParentPopup(UICombinedSpecialOfferPopup parentPopup)
	{
		_parentPopup = parentPopup;
	}

	public void SetMiniPack(SpecialOffer specialOffer, SpecialOfferMiniPack miniPack)
	{
		_specialOffer = specialOffer;
		_specialOfferSO = MonoSingleton<GameController>.Instance.SpecialOffers.GetSpecialOfferSO(_specialOffer);
		_miniPack = miniPack;
		UpdateElements();
		UpdateState();
	}

	public void OnBuyButtonClick()
	{
		if (!_miniPack.IsSoldOut())
		{
			// The parent popup handles the purchase before the pack is marked used, so
			// SetParentPopup must have been called first.
			_parentPopup.OnBuyButtonClick();
			_miniPack.Use();
		}
	}

	private void UpdateState()
	{
		bool isSoldOut = _miniPack.IsSoldOut();
		_buttonTextElement.text = ((!isSoldOut) ? _specialOfferSO.GetLocalizedButtonText() : _specialOfferSO.GetLocalizedSoldOutButtonText());
		// Without an argument this skips inactive children, so hidden images and texts keep their
		// current styling.
		UIImageGrayscale[] componentsInChildren = GetComponentsInChildren<UIImageGrayscale>();
		foreach (UIImageGrayscale uIImageGrayscale in componentsInChildren)
		{
			uIImageGrayscale.EnableGrayscale(isSoldOut);
		}
		TextStyleComponent[] componentsInChildren2 = GetComponentsInChildren<TextStyleComponent>();
		foreach (TextStyleComponent textStyleComponent in componentsInChildren2)
		{
			if (isSoldOut)
			{
				textStyleComponent.ApplyNotActiveStyle();
			}
			else
			{
				textStyleComponent.ApplyStyle();
			}
		}
	}

	private void UpdateElements()
	{
		_oldPriceTextElement.text = _miniPack.GetLocalizedOldPriceText();
		_newPriceTextElement.text = _miniPack.GetLocalizedNewPriceText();
		_percentTextElement1.text = _miniPack.GetPercentText();
		_percentTextElement2.text = _specialOfferSO.GetLocalizedPercentText();
		// Coins get their own text field, so the list passed on below filters out every
		// CoinsReward.
		CoinsReward coinsReward = _miniPack.RewardsList.GetCoinsReward();
		_coinsTextElement.text = coinsReward.GetAmount().ToString();
		CreateNotCoinsRewardElements(_miniPack.RewardsList.Rewards.Where((BaseReward x) => !(x is CoinsReward)).ToList());
	}

	private void CreateNotCoinsRewardElements(List<BaseReward> rewards)
	{
		int index = 0;
		foreach (BaseReward reward in rewards)
		{
			// A plus sign goes before every reward but the first: three rewards give reward, plus,
			// reward, plus, reward.
			if (index != 0)
			{
				// The same template names both kinds of prefab: "plus" here, and the reward's own
				// special-offer prefab name below.
				string bundleAssetName = string.Format(_specialOfferSO.rewardPrefabNameTemplate, "plus");
				GameObject prefabFromBundle = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", bundleAssetName);
				GameObject gameObject = Object.Instantiate(prefabFromBundle, _layourGroup.transform, worldPositionStays: false);
				// LoadAssets runs on each new instance right after it is instantiated.
				AssetReferenceUtils.LoadAssets(gameObject);
				_plusItems.Add(gameObject);
			}
			string bundleAssetName2 = string.Format(_specialOfferSO.rewardPrefabNameTemplate, reward.GetUIPrefabNameSpecialOffers());
			GameObject prefabFromBundle2 = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", bundleAssetName2);
			UISpecialOfferReward component = Object.Instantiate(prefabFromBundle2, _layourGroup.transform, worldPositionStays: false).GetComponent<UISpecialOfferReward>();
			AssetReferenceUtils.LoadAssets(component.gameObject);
			component.SetAmount(reward.GetAmount());
			_rewardItems.Add(component);
			index++;
		}
		// Rebuilt once after all children are added, so the layout accounts for every reward and
		// separator.
		_layourGroup.RebuildLayout();
	}
}
