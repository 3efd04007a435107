/*
 * The garden's main window (GameUI): its top and bottom panels of buttons (the HUD), which slide out
 * while other windows need the screen, the plantation icons, the characters' dialogue bubble, the
 * magic box and teams buttons, and the tournament points just won. Its buttons lead on: to a match-3
 * level (the level's window), the journal and the wardrobe dialogs, the customization of a building
 * or a pet, the invitation of friends. The back key does not close it.
 */
using System;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIGameWindow : UIBaseWindow
{
	private const string LEVEL_WINDOW = "TasksForLevelAdvanced";

	private const string CUSTOMIZE_WINDOW = "CustomizeBuilding";

	private const string INVITE_FRIENDS_WINDOW = "InviteFriends";

	public UIPlantationIconsContainer plantationIconsContainer;

	public UIDialogueBubble dialogueBubble;

	public Button MagicBoxButton;

	[SerializeField]
	private UITweenMoveAnimation _topElements;

	[SerializeField]
	private UITweenMoveAnimation _bottomElements;

	[SerializeField]
	private HUDTeamsButton _teamsButton;

	[SerializeField]
	private TMP_Text _addedTPointsText;

	public RewardAnimController RewardAnimation
	{
		get { return MonoSingleton<RewardAnimController>.Instance; }
	}

	public override void TryCloseWindowByEscapeButton()
	{
	}

	public void ShowHUD(bool animated = true)
	{
		UIAnimationMode mode = animated ? UIAnimationMode.Default : UIAnimationMode.Immediate;
		ShowTopElements(mode);
		ShowBottomElements(mode);
	}

	public void HideHUD(UIAnimationMode mode = UIAnimationMode.Default)
	{
		HideTopElements(mode);
		HideBottomElements(mode);
	}

	public void ShowDefaultPanel()
	{
		ShowHUD();
	}

	public void ShowTopElements(UIAnimationMode mode = UIAnimationMode.Default)
	{
		_topElements.ShowElement(mode);
	}

	public void HideTopElements(UIAnimationMode mode = UIAnimationMode.Default)
	{
		_topElements.HideElement(mode);
	}

	public void ShowBottomElements(UIAnimationMode mode = UIAnimationMode.Default)
	{
		_bottomElements.ShowElement(mode);
	}

	public void HideBottomElements(UIAnimationMode mode = UIAnimationMode.Default)
	{
		_bottomElements.HideElement(mode);
	}

	// Sets up the level of that kind of match-3 and opens its window.
	public void OnStartMatch3ButtonClick(Match3Type type = Match3Type.Default, string promoType = null)
	{
		AdditionalMatch3Data data = MonoSingleton<GameController>.Instance.GetMatch3Data(type, promoType);
		LevelLoadController.Match3Type = data.type;
		LevelLoadController.PromoType = data.promoType;
		LevelLoadController.CurrentLevel = data.level;
		UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(LEVEL_WINDOW).OpenWindow();
	}

	public void OpenJournal()
	{
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(UIConstants.DIALOG_JOURNAL);
	}

	// Opens the journal now, not after the dialogs queued before it.
	public void ForceOpenJournal()
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(UIConstants.DIALOG_JOURNAL);
	}

	public void OpenWardrobe(string categoryId, string itemId)
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(UIConstants.WINDOW_WARDROBE, null, categoryId, itemId);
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

	public void InitTeamsIcon()
	{
		_teamsButton.Init();
	}

	public void UpdateTeamsIcon()
	{
		_teamsButton.gameObject.SetActive(true);
	}

	// Shows the tournament points that the last level added.
	public void SetAddedTPointsCount(int count)
	{
		_addedTPointsText.text = "+" + count;
		_addedTPointsText.gameObject.SetActive(count > 0);
	}

	private UICustomizeBuildingWindow CustomizeWindow()
	{
		return UIMainController.Instance.GetWindow<UICustomizeBuildingWindow>(CUSTOMIZE_WINDOW);
	}
}
