/*
 * The garden's main window (GameUI): its top and bottom panels of buttons (the HUD), which slide out
 * while other windows need the screen, the plantation icons, the characters' dialogue bubble, the
 * magic box and teams buttons, and the tournament points just won. Its buttons lead on: to a match-3
 * level (the level's window), the journal and the wardrobe dialogs, the customization of a building
 * or a pet, the invitation of friends. The back key does not close it. The members that lead to the
 * town's and the match-3 level's classes stand in UIGameWindow.Town.cs. The top panel shows the
 * player's coins, stars and lives, read as the window opens and kept up by the UI events that
 * GameController sends as they change; the special events' icons are made and refreshed as the window
 * opens and as the events are updated; the Play Games button's icons (sign in, or the achievements once
 * signed in) as the window opens and as the social services' sign-in changes.
 */
using System;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGameWindow : UIBaseWindow
{
	public RewardAnimController RewardAnimation
	{
		get { return MonoSingleton<RewardAnimController>.Instance; }
	}

	public Button MagicBoxButton;

	[SerializeField]
	private UITweenMoveAnimation _topElements;

	[SerializeField]
	private UITweenMoveAnimation _bottomElements;

	[SerializeField]
	private TMP_Text _addedTPointsText;

	[SerializeField]
	private TMP_Text _coinsCountText;

	[SerializeField]
	private TMP_Text _starsCountText;

	[SerializeField]
	private TMP_Text _heartsCountText;

	[SerializeField]
	private GooglePlayButton _googlePlayButton;

	public override void OpenWindow()
	{
		base.OpenWindow();
		GameController game = MonoSingleton<GameController>.Instance;
		_coinsCountText.text = game.GetCoins().ToString();
		_starsCountText.text = game.GetStars().ToString();
		_heartsCountText.text = game.GetHearts().ToString();
		specialEventPlacements.UpdateIcons();
		_googlePlayButton.UpdateIcons();
	}

	public override void ReceiveUIEvents(UIEventsArgs args)
	{
		base.ReceiveUIEvents(args);
		if (args.eventType == UIEventType.SpecialEventsUpdated)
		{
			specialEventPlacements.UpdateIcons();
		}
		if (args.eventType == UIEventType.SocialServicesUpdated)
		{
			_googlePlayButton.UpdateIcons();
		}
		UIEventsValueChangedArgs valueArgs = args as UIEventsValueChangedArgs;
		if (valueArgs == null)
		{
			return;
		}
		switch (args.eventType)
		{
		case UIEventType.CoinsUpdated:
			_coinsCountText.text = valueArgs.NewValue.ToString();
			break;
		case UIEventType.StarsUpdated:
			_starsCountText.text = valueArgs.NewValue.ToString();
			break;
		case UIEventType.HeartsUpdated:
			_heartsCountText.text = valueArgs.NewValue.ToString();
			break;
		}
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

	// Shows the tournament points that the last level added.
	public void SetAddedTPointsCount(int count)
	{
		_addedTPointsText.text = "+" + count;
		_addedTPointsText.gameObject.SetActive(count > 0);
	}
}
