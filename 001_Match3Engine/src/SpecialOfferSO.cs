/*
 * Asset-driven description of one special offer's UI. It names the bundle prefabs, the
 * notification element and the localization keys an offer uses, and builds the matching UI objects
 * from the "uibundle" asset bundle, loading each instance's asset references before returning it.
 * GetSpecialOfferPopup is the central step: it creates or finds one popup per offer id and places
 * it in the bank popup or on the game window depending on the offer's location. ShowPopup and
 * AddToBank both go through it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using SimpleJSON;
using UnityEngine;

public class SpecialOfferSO : ScriptableObject
{
	public UINewBankOfferElement GetNewBankOfferPrefab()
	{
		return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", this.newBankElement, true).GetComponent<UINewBankOfferElement>();
	}

	public UINewBankOfferElement GetNewBankOfferElement()
	{
		var newBankOfferPrefab = this.GetNewBankOfferPrefab();
		var thematicPrefab = newBankOfferPrefab.GetThematicPrefab();
		// Uses the prefab's thematic variant when it has one, otherwise the base bank element
		// prefab.
		var original = (!(thematicPrefab != null)) ? newBankOfferPrefab.gameObject : thematicPrefab.gameObject;
		var component = UnityEngine.Object.Instantiate<GameObject>(original).GetComponent<UINewBankOfferElement>();
		AssetReferenceUtils.LoadAssets(component.gameObject);
		return component;
	}

	public UISpecialOfferReward GetNewRewardPrefab(BaseReward reward)
	{
		// The template's {0} is filled with the reward's special-offer prefab name; e.g. a
		// template "Reward_{0}" and a name "Coins" give "Reward_Coins".
		var name = string.Format(this.newRewardPrefabNameTemplate, reward.GetUIPrefabNameSpecialOffers());
		return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", name, true).GetComponent<UISpecialOfferReward>();
	}

	public UISpecialOfferReward GetNewRewardElement(BaseReward reward)
	{
		var component = UnityEngine.Object.Instantiate<GameObject>(this.GetNewRewardPrefab(reward).gameObject).GetComponent<UISpecialOfferReward>();
		AssetReferenceUtils.LoadAssets(component.gameObject);
		return component;
	}

	public void ShowPopup(SpecialOffer specialOffer)
	{
		var specialOfferPopup = this.GetSpecialOfferPopup(specialOffer);
		specialOfferPopup.OpenWindow(specialOffer, this);
	}

	public void ShowNotificationItem(SpecialOffer specialOffer)
	{
		var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
		window.notificationsPanel.saleNotificationContainer.ShowNotification(specialOffer);
	}

	public UISaleNotificationElement GetNotificationElementPrefab()
	{
		var bundleAssetByName = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", this.saleNotificationName, true);
		return bundleAssetByName.GetComponent<UISaleNotificationElement>();
	}

	public string GetLocalizedTitleText()
	{
		// All text getters look up their keys in the "SpecialOffers" localization section.
		return Language.Get(this.titleTextKey, "SpecialOffers");
	}

	public string GetLocalizedDescriptionText()
	{
		return Language.Get(this.descriptionTextKey, "SpecialOffers");
	}

	public string GetLocalizedButtonText()
	{
		return Language.Get(this.buttonTextKey, "SpecialOffers");
	}

	public string GetLocalizedSoldOutButtonText()
	{
		return Language.Get(this.soldOutButtonTextKey, "SpecialOffers");
	}

	public string GetLocalizedPercentText()
	{
		return Language.Get(this.percentTextKey, "SpecialOffers");
	}

	public string GetLocalizedSaleText()
	{
		return Language.Get(this.saleTextKey, "SpecialOffers");
	}

	public void AddToBank(SpecialOffer specialOffer)
	{
		// Called for its side effect: GetSpecialOfferPopup creates and attaches the popup if it
		// does not exist yet, and the returned popup is not needed here.
		var specialOfferPopup = this.GetSpecialOfferPopup(specialOffer); 
	}

	public UIBaseSpecialOfferPopup GetSpecialOfferPopup(ISpecialOffer specialOffer)
	{
		var specialOfferPopup = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("uibundle", this.popupName, true).GetComponent<UIBaseSpecialOfferPopup>();

		// The window id is the prefab's id followed by the offer id; e.g. "SalePopup" and offer
		// "a1" give "SalePopupa1", so each offer gets its own popup window.
		var newNameId = specialOfferPopup.nameId + specialOffer.Id;
		var prevNameId = specialOfferPopup.nameId;
		// The shared prefab's id is changed temporarily so that a popup created from it on the
		// game window carries the per-offer id. It is restored before returning.
		specialOfferPopup.nameId = newNameId;
		UIBaseSpecialOfferPopup uibaseSpecialOfferPopup;
		if (!UIMainController.Instance.HasWindow(newNameId))
		{
			// Any location other than exactly Game, including combinations that contain Game, puts
			// the popup into the bank popup.
			if (specialOffer.LocationFlags != SpecialOfferLocation.Game)
			{
				// show in bank window
				var window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
				var original = specialOfferPopup.gameObject;
				uibaseSpecialOfferPopup = UnityEngine.Object.Instantiate<GameObject>(original).GetComponent<UIBaseSpecialOfferPopup>();
				uibaseSpecialOfferPopup.nameId = newNameId;
				window.AddChildPopupDirectly(uibaseSpecialOfferPopup);
				AssetReferenceUtils.LoadAssets(uibaseSpecialOfferPopup.gameObject);
				window.AddPack(uibaseSpecialOfferPopup);
				uibaseSpecialOfferPopup.Init(specialOffer, this);
			}
			else
			{
				// show on game window
				var window2 = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
				window2.AddChildPopupByPrefab(specialOfferPopup, true);
				// After the popup has been added from the prefab, it is fetched by its per-offer
				// id so that it can be initialized.
				uibaseSpecialOfferPopup = UIMainController.Instance.GetWindow<UIBaseSpecialOfferPopup>(newNameId);
				uibaseSpecialOfferPopup.Init(specialOffer, this);
			}
		}
		else
		{
			// An existing popup is returned as it is, without calling Init again.
			uibaseSpecialOfferPopup = UIMainController.Instance.GetWindow<UIBaseSpecialOfferPopup>(newNameId);
		}
		// Restoring the prefab id stops the next offer's id from being appended to this one, which
		// would give ids such as "SalePopupa1b2".
		specialOfferPopup.nameId = prevNameId;
		return uibaseSpecialOfferPopup;
	}

	public string popupName;

	public string newBankElement;

	public string titleTextKey;

	public string descriptionTextKey;

	public string buttonTextKey;

	public string soldOutButtonTextKey;

	public string percentTextKey;

	public string saleNotificationName;

	public string saleTextKey;

	public string rewardPrefabNameTemplate;

	public string newRewardPrefabNameTemplate;

	public List<AssetBundleSprite> additionalImages = new List<AssetBundleSprite>();
}
