/*
 * Shop element base for building skins. It caches the building found by element name and reports
 * the object enabled once the building leaves its default state. On an icon click it pans the
 * camera to the building, then opens the customization window for preview when unlocked. When
 * locked, it opens the purchase window instead, but only if no condition blocks it and it is
 * purchasable. The camera target is the building's icon attach point, or else the skin object
 * whose name equals the skin id.
 */
using System;
using System.Linq;
using UnityEngine;

public abstract class BuildingCollectionElementBase : ShopElement
{
	private Building _building;

	public Building Building
	{
		get
		{
			// Only a non-null result is cached; if the lookup returns null, the next access
			// searches again.
			return _building ?? (_building = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(base.ElementName));
		}
	}

	protected BuildingCollectionElementBase(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}

	public override bool IsObjectEnabled()
	{
		// This does its own lookup instead of using the cached Building property.
		Building buildingByName = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(base.ElementName);
		return !buildingByName.IsDefaultState();
	}

	protected override void FocusOnTarget(Action targetReachedCallback = null)
	{
		Vector3 targetPosition = ShopElement.CalcTargetPosition(GetTargetPosition());
		CameraController mainCamera = MonoSingleton<GameController>.Instance.GetMainCamera();
		mainCamera.MoveCameraByTargetPosition(targetPosition, mainCamera.defaultLerpValue);
		if (targetReachedCallback != null)
		{
			InvokeHelper.Invoke(targetReachedCallback, new CameraIsMovingToTargetYieldInstruction(mainCamera));
		}
	}

	public override bool OnIconSkinClick()
	{
		if (!Locked)
		{
			EventHelper.SafeCall(BeforePreviewAction);
			FocusOnTarget(OpenCustomizationForPreview);
		}
		// A locked element that is blocked by a condition or not purchasable gets no camera move
		// and no window, yet the click still returns true.
		if (Locked && !IsLockedByCondition() && IsPurchaseable())
		{
			EventHelper.SafeCall(BeforePreviewAction);
			FocusOnTarget(OpenCustomizationForPurchase);
		}
		return true;
	}

	protected override void OpenCustomizationForPurchase()
	{
		BuildingSkinOption buildingSkinOptionById = Building.GetBuildingSkinOptionById(base.SkinId);
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OpenCustomizeBuildingWindowForPurchase(delegate(PopupCallbackParameters x)
		{
			EventHelper.SafeCall(AfterPreviewAction, x);
		}, this);
	}

	protected override void OpenCustomizationForPreview()
	{
		BuildingSkinOption buildingSkinOptionById = Building.GetBuildingSkinOptionById(base.SkinId);
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OpenCustomizeBuildingWindow(Building, delegate
		{
		}, false, null, buildingSkinOptionById);
	}

	public BuildingSkinOption GetBuildingSkinOption()
	{
		return Building.GetBuildingSkinOptionById(base.SkinId);
	}

	protected override Vector3 GetTargetPosition()
	{
		Transform iconAttachPoint = Building.Object.iconAttachPoint;
		// First throws InvalidOperationException when no skin object has a name equal to the skin
		// id, so such a skin needs an icon attach point.
		return (!(iconAttachPoint != null)) ? Building.Object.buildingSkins.First((GameObject x) => x.name == base.SkinId).transform.position : iconAttachPoint.transform.position;
	}
}
