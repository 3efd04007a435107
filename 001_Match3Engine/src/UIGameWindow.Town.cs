/*
 * The rest of the garden's main window: the members that lead to the town's and the
 * match-3 level's classes (the plantation icons, the characters' icons, a level's window, the customization of
 * a building or a pet, the invitation of friends).
 */
using System;
using Match3Engine;
using UnityEngine;

public partial class UIGameWindow
{
	private const string LEVEL_WINDOW = "TasksForLevelAdvanced";

	private const string CUSTOMIZE_WINDOW = "CustomizeBuilding";

	private const string INVITE_FRIENDS_WINDOW = "InviteFriends";

	public UIPlantationIconsContainer plantationIconsContainer;

	public UICharacterIconsContainer charactersIconsContainer;

	// Sets up the level of that kind of match-3 and opens its window.
	public void OnStartMatch3ButtonClick(Match3Type type = Match3Type.Default, string promoType = null)
	{
		AdditionalMatch3Data data = MonoSingleton<GameController>.Instance.GetMatch3Data(type, promoType);
		LevelLoadController.Match3Type = data.type;
		LevelLoadController.PromoType = data.promoType;
		LevelLoadController.CurrentLevel = data.level;
		UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(LEVEL_WINDOW).OpenWindow();
	}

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
