/*
 * Shows a popup offering to skip a quest's timer. It fills the texts, refreshes the countdown and
 * skip price every second, and shows the quest's optional character image. Accepting either skips
 * the timer and closes with Accepted or, when skipping fails, opens the bank popup on its offers
 * tab.
 */
using UnityEngine;
using TMPro;
using System;
using Assets.Scripts.Quests;

public class UISpeedUpPopup : UIPopupWindow
{
	public TMP_Text titleTextElement;
	public TMP_Text descriptionTextElement;
	public TMP_Text timerTextElement;
	public TMP_Text buttonTextElement;
	public TMP_Text skipPriceTextElement;
	public UIUpdater timerUpdater;
	public Transform characterImageRoot;
	
	private Quest _targetQuest;
	private GameObject _goCharacterImage;

	public void OpenPopup (Action<PopupCallbackParameters> callback, Quest targetQuest)
	{
		var defaultTitleKey = string.Format ("{0}.SpeedUpPopup.Title", targetQuest.Id);
		// Quest-specific text is used when the Quests table has <questId>.SpeedUpPopup.Title;
		// otherwise the shared Common entry is used.
		var titleText = Language.Has (defaultTitleKey, "Quests") ? Language.Get(defaultTitleKey, "Quests") : Language.Get ("SpeedUpPopup.Title", "Common");
		
		var defaultDescriptionKey = string.Format ("{0}.SpeedUpPopup.Text", targetQuest.Id);
		var descriptionText = Language.Has (defaultDescriptionKey, "Quests") ? Language.Get(defaultDescriptionKey, "Quests") : Language.Get ("SpeedUpPopup.Text", "Common");
		
		var buttonText = Language.Get ("SpeedUpPopup.ButtonText", "Common");
		
		OpenPopup (callback, targetQuest, titleText, descriptionText, buttonText);
	}
	
	public void OpenPopup (Action<PopupCallbackParameters> callback, Quest targetQuest, string titleText, string descriptionText, string buttonText)
	{
		// The base popup opens first, then the quest is stored before the updater starts, because
		// UpdateTimer reads it.
		OpenPopup (callback);
		
		_targetQuest = targetQuest;
		titleTextElement.text = titleText;
		descriptionTextElement.text = descriptionText;
		buttonTextElement.text = buttonText;
		
		timerUpdater.StartUpdater (UpdateTimer, 1f);
		
		UpdateCharacterImage ();
	}
	
	public void OnAcceptButtonClick ()
	{
		var status = _targetQuest.SkipTimer();
		// When SkipTimer returns false, this popup stays open beneath the bank popup.
		if (status)
		{
			CloseWindow (new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
		}
		else
		{
			var window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
			
			window.OpenPopup (x => {});
			window.OnOffersTabClick ();
			window.HideHUDAndShowOnClose ();
		}
	}
	
	private void UpdateTimer ()
	{
		var seconds = _targetQuest.GetRemainingTime ();

		// At zero or below the last shown time stays, but the skip price is still refreshed on
		// every tick.
		if (seconds > 0)
		{
			timerTextElement.text = TextUtils.SecondsToText (seconds);
		}
		
		var skipPrice = _targetQuest.GetSkipPrice ();
		
		skipPriceTextElement.text = skipPrice.ToString ();
	}
	
	private void UpdateCharacterImage ()
	{
		// Any previous image is removed in both branches, and a missing prefab leaves the root
		// empty.
		if (String.IsNullOrEmpty (_targetQuest.SpeedupCharacter))
		{
			RemovePreviousCharacterImage ();
		}
		else
		{
			RemovePreviousCharacterImage ();
			
			var prefab = ResourceManager.GetDialogunAsset<GameObject> (_targetQuest.SpeedupCharacter);
			
			if (prefab == null)
			{
				return;
			}
			
			_goCharacterImage = Instantiate (prefab);
			_goCharacterImage.transform.SetParent (characterImageRoot, false);
			
			SetCharacterImageDirty ();
		}
	}
	
	private void RemovePreviousCharacterImage ()
	{
		if (_goCharacterImage != null)
		{
			Destroy (_goCharacterImage);
			_goCharacterImage = null;
		}
	}
	
	private void SetCharacterImageDirty ()
	{
		// Toggling the root off and on runs OnDisable and OnEnable on the newly added image.
		characterImageRoot.gameObject.SetActive (false);
		characterImageRoot.gameObject.SetActive (true);
	}
}
