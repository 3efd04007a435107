/*
 * The rest of the garden's main window: the members that lead to the town's classes (the
 * plantation icons, the customization of a building or a pet, the invitation of friends). The
 * level's window stands in UIGameWindow.Level.cs.
 */
using System;
using UnityEngine;

public partial class UIGameWindow
{
	private const string CUSTOMIZE_WINDOW = "CustomizeBuilding";

	private const string INVITE_FRIENDS_WINDOW = "InviteFriends";

	public UIPlantationIconsContainer plantationIconsContainer;

	public void OpenCustomizeBuildingWindow(Building building, Action<PopupCallbackParameters> callback, bool freeCustomization = false, string questId = null, BuildingSkinOption selectedSkinOverride = null)
	{
		CustomizeWindow().OpenForBuildingsChoose(building, callback, freeCustomization, questId, selectedSkinOverride);
	}

	public void OpenCustomizeBuildingWindowForPurchase(Action<PopupCallbackParameters> callback, BuildingCollectionElementBase lot)
	{
		CustomizeWindow().OpenForBuildingPurchase(callback, lot);
	}

	public void OpenCustomizePetWindowForPurchase(Action<PopupCallbackParameters> callback, bool freeCustomization, string questId, AnimalSkinCollectionElement skinToPurchase)
	{
		CustomizeWindow().OpenAnimalPurchase(callback, skinToPurchase, freeCustomization, questId);
	}

	public void OnInviteFriendsButtonClick()
	{
		UIMainController.Instance.GetWindow<UIInviteFriendsPopUp>(INVITE_FRIENDS_WINDOW).OpenPopUpWithRewardSet();
	}

	private UICustomizeBuildingWindow CustomizeWindow()
	{
		return UIMainController.Instance.GetWindow<UICustomizeBuildingWindow>(CUSTOMIZE_WINDOW);
	}
}
