/*
 * A lot of the customisation catalogue, made from its shop data (UIShopElementData): locked until
 * the player buys or is given it. Its prices are its data's, one a currency. The kinds that
 * customise a building or an animal move the camera to their object and open its customisation (the
 * preview of an owned lot, the purchase of one not owned): the window that lists the lots (the
 * wardrobe) is told before it opens (BeforePreviewAction) and when it closes (AfterPreviewAction).
 * It is its own customization (CreateCustomization): the camera's focus, the preview and the purchase
 * are its own; a reward given (ReceiveReward) tells its caller, who unlocks the lot, at once.
 */
using System;
using UnityEngine;

public class ShopElement : BaseLockedObject, ICustomization
{
	private const string WARDROBE_WINDOW = UIConstants.WINDOW_WARDROBE;

	public bool skinApplied;

	public UIShopElementData Data { get; private set; }

	public Action BeforePreviewAction;

	public Action<PopupCallbackParameters> AfterPreviewAction;

	/// <summary>
	/// Whether the lot may be bought now (kept in the saves with its lock).
	/// </summary>
	public bool CanBuy = true;

	public ShopElementType shopElementType
	{
		get { return Data.shopElementType; }
	}

	public int SaveId
	{
		get { return Data.SaveId; }
	}

	public string SkinId
	{
		get { return Data.SkinId; }
	}

	public Sprite Sprite
	{
		get { return Data.AssetBundleSprite == null ? null : Data.AssetBundleSprite.GetSource(); }
	}

	public float CostCoins
	{
		get { return GetPrice(SoftCurrencyType.Coins); }
	}

	public ShopElement(UIShopElementData shopElementData)
	{
		Data = shopElementData;
		Id = shopElementData.id;
		ElementName = shopElementData.elementName;
		Locked = true;
	}

	/// <summary>
	/// The price in that currency; 0 where the lot has none in it.
	/// </summary>
	public int GetPrice(SoftCurrencyType currency)
	{
		UIShopElementData.Price price = Data.prices.Find(x => x.currencyType == currency);
		return price == null ? 0 : price.value;
	}

	public bool CanPurchase(SoftCurrencyType currency, int amount)
	{
		return Locked && amount >= GetPrice(currency);
	}

	public bool IsPurchased()
	{
		return !Locked;
	}

	public bool IsDress()
	{
		return shopElementType == ShopElementType.CharacterSkin || shopElementType == ShopElementType.PetSkin;
	}

	public virtual void UnlockElementSilent()
	{
		Locked = false;
	}

	/// <summary>
	/// A purchase without the customisation's preview: the camera goes to the object, then the
	/// purchase is made.
	/// </summary>
	public void OnFastPurchase(bool preview, Action targetReachedCallback)
	{
		FocusOnTarget(targetReachedCallback);
	}

	protected virtual void FocusOnTarget(Action targetReachedCallback = null)
	{
		EventHelper.SafeCall(targetReachedCallback);
	}

	/// <summary>
	/// The lot's icon clicked in the wardrobe; true where the lot applied changes what is applied.
	/// </summary>
	public virtual bool OnIconSkinClick()
	{
		return false;
	}

	public virtual bool IsObjectEnabled()
	{
		return true;
	}

	public virtual void EnableObject()
	{
	}

	public virtual void DisableObject()
	{
	}

	public virtual void OnCutSceneComplete()
	{
	}

	protected virtual void OpenCustomizationForPurchase()
	{
	}

	protected virtual void OpenCustomizationForPreview()
	{
	}

	protected virtual Vector3 GetTargetPosition()
	{
		return Vector3.zero;
	}

	/// <summary>
	/// A lot not owned yet may be given as a reward.
	/// </summary>
	public bool CanReceiveAsReward()
	{
		return Locked;
	}

	/// <summary>
	/// Whether the lot's object stands in that scene: the catalogue's lots stand in the garden.
	/// </summary>
	public bool IsAvailableOnScene(string sceneName)
	{
		return sceneName == "GardenScene";
	}

	public bool IsLockedByCondition()
	{
		return !CanBuy;
	}

	public bool IsPurchaseable()
	{
		return CostCoins > 0f;
	}

	public bool IsPreviewAvaliable()
	{
		return IsObjectEnabled();
	}

	/// <summary>
	/// Closes the wardrobe that lists the lots, when it is open.
	/// </summary>
	protected void CloseContainerWindow()
	{
		if (UIMainController.Instance.HasWindow(WARDROBE_WINDOW))
		{
			UIBaseWindow window = UIMainController.Instance.GetWindow(WARDROBE_WINDOW);
			if (window.IsWindowVisible())
			{
				window.CloseWindow();
			}
		}
	}

	public ICustomization CreateCustomization()
	{
		return this;
	}

	ShopElement ICustomization.ShopElement
	{
		get { return this; }
	}

	void ICustomization.FastPurchase(Action onComplete, bool focusCamera)
	{
		if (focusCamera)
		{
			FocusOnTarget(onComplete);
		}
		else
		{
			EventHelper.SafeCall(onComplete);
		}
	}

	bool ICustomization.OpenCustomization()
	{
		if (!Locked)
		{
			return false;
		}
		OpenCustomizationForPurchase();
		return true;
	}

	void ICustomization.SetCustomizationPreview()
	{
		OpenCustomizationForPreview();
	}

	void ICustomization.ReceiveReward(Action onComplete)
	{
		EventHelper.SafeCall(onComplete);
	}

	void ICustomization.FocusCamera(Action onComplete)
	{
		FocusOnTarget(onComplete);
	}

	Vector3 ICustomization.GetPosition()
	{
		return GetTargetPosition();
	}

	/// <summary>
	/// The lot's own windows apply, decline and reset what they show: nothing more here.
	/// </summary>
	void ICustomization.ApplyCustomization()
	{
	}

	void ICustomization.DeclineCustomization()
	{
	}

	void ICustomization.SetCustomization(bool focusCamera)
	{
	}

	void ICustomization.ResetCustomization()
	{
	}

	/// <summary>
	/// The camera's position that shows the point (the camera keeps its own depth).
	/// </summary>
	public static Vector3 CalcTargetPosition(Vector3 position)
	{
		CameraController camera = MonoSingleton<GameController>.Instance.GetMainCamera();
		return new Vector3(position.x, position.y, camera == null ? position.z : camera.transform.position.z);
	}
}
