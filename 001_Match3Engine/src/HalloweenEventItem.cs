/*
 * Event configuration and save access for the Halloween event. ApplyData and UpdateData copy
 * goalId between the item and its HalloweenEventSaveItem. UpdateData also stores the player's
 * country and grants the main prize once the qualifying lot is bought. SaveItem supplies the point
 * balance and shop unlocks, and PurchaseItem spends points, unlocks the lot and reports it to
 * analytics. goalId, 1-based once chosen, selects the goal's art and decides which dialog opens.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using UnityEngine;

public class HalloweenEventItem : SpecialEventItem
{
	[Header("HalloweenEventItem")]
	public string firstStartPopupName;

	public string firstStartPopupNameVar2;
	public string notJoinedPopupName;
	public string hintPopupName;
	public string purchaseInfoPopupName;

	[SerializeField]
	private AssetBundleScriptableObject _goalSpritesCollection;

	[SerializeField]
	private AssetBundleGameObject[] _goalSpines;

	[SerializeField]
	private string[] _goalSpinesBoneIds;

	[SerializeField]
	private Vector3[] _goalSpineTextPoses;

	[Header("Main Prize Settings:")]
	[SerializeField]
	private string _purchasedLotIdForRecieveMainPrize;

	[SerializeField]
	private UIShopElementData _mainPrize;

	/// <summary>
	/// Comma-separated country codes that get the second first-start popup; the saved code must
	/// equal one listed entry.
	/// </summary>
	public string countryVar2 = "MX,MEX";
	/// <summary>
	/// Starts at -1 and is restored from the save. Values above zero mean a goal was chosen, which
	/// GetDialogName and the task logic's IsEnabled both test.
	/// </summary>
	[System.NonSerialized]
	public int goalId = -1;

	public int LastAddedScores { get; set; }

	private SpriteCollection GoalSprites => _goalSpritesCollection.GetSource() as SpriteCollection;

	public override void ApplyData(SpecialEventSaveItem eventItem)
	{
		// Created before the base call so a missing save gets a HalloweenEventSaveItem to read
		// goalId from.
		if (eventItem.universalSave == null)
		{
			eventItem.universalSave = new HalloweenEventSaveItem();
		}

		base.ApplyData(eventItem);
		var data = eventItem.universalSave as HalloweenEventSaveItem;
		goalId = data.goalId;
	}

	public override void UpdateData(SpecialEventSaveItem eventItem)
	{
		if (eventItem.universalSave == null)
		{
			eventItem.universalSave = new HalloweenEventSaveItem();
		}

		base.UpdateData(eventItem);
		var data = eventItem.universalSave as HalloweenEventSaveItem;
		data.goalId = goalId;

		// The country is stored uppercased and written only when it differs, so an empty server
		// answer keeps the previous code.
		var country = GameServer.Instance.GetCurrentCountry();
		if (!string.IsNullOrEmpty(country) && data.countryCode != country.ToUpper())
		{
			data.countryCode = country.ToUpper();
		}

		ShopElement purchasedLot = MonoSingleton<GameController>.Instance.MagicBox
			.GetShopElementById(_purchasedLotIdForRecieveMainPrize);

		// If the qualifying lot is bought but the main prize is not, the prize is granted during
		// this save pass.
		if (purchasedLot != null && purchasedLot.IsPurchased())
		{
			ShopElement mainPrize = GetShopElementByData(_mainPrize);
			if (!mainPrize.IsPurchased())
			{
				RecieveMainPrize();
			}
		}
	}

	public HalloweenEventSaveItem SaveItem
	{
		get
		{
			var saveItem = MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents.GetOrCreateById(id);
			// A missing save, or one of another type, is replaced by a fresh one and its content
			// is discarded.
			if (saveItem.universalSave == null || !(saveItem.universalSave is HalloweenEventSaveItem))
			{
				saveItem.universalSave = new HalloweenEventSaveItem();
			}

			return saveItem.universalSave as HalloweenEventSaveItem;
		}
	}

	public void AddCollectedPointsToSave(int count)
	{
		HalloweenEventSaveItem saveItem = SaveItem;
		// Negative counts spend points: with 100 saved, buying a 30-point lot through PurchaseItem
		// leaves 70.
		saveItem.goalCount += count;
		if (count > 0)
		{
			LastAddedScores = count;
		}
	}

	public int GetCollectedPointsFromSave()
	{
		HalloweenEventSaveItem saveItem = SaveItem;
		return SaveItem.goalCount;
	}

	public int GetCollectedNowPoints()
	{
		var partLogic = GetPart<HalloweenMatch3TaskLogic>();
		if (partLogic == null)
		{
			return 0;
		}

		return partLogic.Points;
	}

	public Sprite GetGoalSprite()
	{
		SpriteCollection.SpriteGroup spriteGroup = GoalSprites.GetDefaultSpriteGroup();
		// Falls back to the first sprite for unset or out-of-range ids: goalId 2 with three
		// sprites picks index 1, while goalId 0 or 5 picks index 0.
		int index = goalId <= 0 || goalId > spriteGroup.sprites.Length ? 0 : goalId - 1;
		return spriteGroup.sprites[index];
	}

	public GameObject GetGoalSpine()
	{
		// Unlike the sprite lookup, these methods index goalId - 1 directly, so goalId must be
		// between 1 and the array length.
		return _goalSpines[goalId - 1].GetSource();
	}

	public string GetGoalSpineBoneId()
	{
		return _goalSpinesBoneIds[goalId - 1];
	}

	public Vector3 GetGoalSpineTextPos()
	{
		return _goalSpineTextPoses[goalId - 1];
	}

	public override void ShowPopupImmediately()
	{
		var language = Language.CurrentLanguage();
		string countryCode = SaveItem.countryCode;
		if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			Debug.LogFormat("Halloween: country: {0}", countryCode);
		}

		// Spanish language alone selects the second popup; otherwise the saved country must match
		// the list.
		if (language == LanguageCode.ES ||
		    !string.IsNullOrEmpty(countryCode) && countryVar2.Split(',').Any(c => c.Trim() == countryCode.ToUpper()))
		{
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(firstStartPopupNameVar2, null, this);
		}
		else
		{
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(firstStartPopupName, null, this);
		}

	}

	public override string GetDialogName()
	{
		if (goalId > 0)
		{
			return popupName;
		}

		return notJoinedPopupName;
	}

	public void PurchaseItem(ShopElement shopElement)
	{
		int lotPoints = shopElement.GetPrice(SoftCurrencyType.CrossCurrency);
		AddCollectedPointsToSave(-lotPoints);
		ManagerLocator.Get<IDialogManager>().CloseAllOpenedDialogs();
		// The main prize is granted from the unlock callback when the bought lot is the qualifying
		// one.
		MonoSingleton<GameController>.Instance.MyShop.UnlockElement(shopElement, delegate(Quest x)
		{
			if (shopElement.Id.Equals(_purchasedLotIdForRecieveMainPrize))
			{
				RecieveMainPrize();
			}
		});
		// Multi elements also get an unlocked entry in the event save, which GetShopElementByData
		// reads back.
		if (shopElement is MultiHalloweenShopElement)
		{
			UnlockShopElement(shopElement);
		}
		EventManager.Instance.Call<IHalloweenAnalytics>(x =>
			x.OnHalloweenPrizeReceived(shopElement.Id, shopElement.GetPrice(SoftCurrencyType.CrossCurrency)));
	}

	private void RecieveMainPrize()
	{
		ShopElement mainPrize = GetShopElementByData(_mainPrize);
		MonoSingleton<GameController>.Instance.MyShop.UnlockElement(mainPrize);
		UnlockShopElement(mainPrize);
	}

	private void UnlockShopElement(ShopElement shopElement)
	{
		HalloweenEventSaveItem saveItem = SaveItem;
		if (saveItem.ShopItems == null)
		{
			saveItem.ShopItems = new List<CollectionItemSave>();
		}

		CollectionItemSave itemSave = null;
		// Matches on SaveId. An existing entry is unlocked in place and otherwise a new unlocked
		// entry is appended, so repeated calls do not duplicate entries.
		for (int i = 0; i < saveItem.ShopItems.Count; i++)
		{
			CollectionItemSave item = saveItem.ShopItems[i];
			if (item.SaveId == shopElement.SaveId)
			{
				itemSave = item;
				break;
			}
		}

		if (itemSave != null)
		{
			itemSave.Locked = false;
		}
		else
		{
			saveItem.ShopItems.Add(new CollectionItemSave
			{
				SaveId = shopElement.SaveId,
				Locked = false
			});
		}
	}

	public ShopElement GetShopElementByData(UIShopElementData data)
	{
		HalloweenEventSaveItem saveItem = SaveItem;
		ShopElement shopElementById = null;
		// Builds a new element on each call, with Multi data giving a MultiHalloweenShopElement.
		// Any saved entry with the same SaveId marks the element unlocked.
		switch (data.shopElementType)
		{
			case ShopElementType.Multi:
				shopElementById = new MultiHalloweenShopElement(data);
				break;
			default:
				shopElementById = new ShopElement(data);
				break;
		}

		if (saveItem.ShopItems != null)
		{
			for (int i = 0; i < saveItem.ShopItems.Count; i++)
			{
				CollectionItemSave item = saveItem.ShopItems[i];
				if (item.SaveId == data.SaveId)
				{
					shopElementById.Locked = false;
				}
			}
		}

		return shopElementById;
	}

	public void ShowWarningInfoPopUp(bool isLocked)
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(purchaseInfoPopupName, null, isLocked);
	}
}
