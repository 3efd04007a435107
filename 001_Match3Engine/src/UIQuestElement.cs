/*
 * A quest on the journal's quests page: its title and its price in stars. Its button asks to confirm
 * the unlock with keys (ConfirmUnlockQuestByKeysPopup); accepted, it takes the price from the stars won
 * in levels (too few stars take nothing and the quest waits), closes the journal and starts the quest,
 * which plays its cutscene. ButtonFrendiesComplete is the button of a quest that the
 * player's friends can complete, which the tutorial points at.
 */
using Assets.Scripts.Quests;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestElement : UIObject<Quest>
{
	private const string CONFIRM_BY_KEYS_WINDOW = "ConfirmUnlockQuestByKeysPopup";

	[SerializeField]
	private TMP_Text _titleText;

	[SerializeField]
	private TMP_Text _priceText;

	[SerializeField]
	private Button _startButton;

	public Button ButtonFrendiesComplete;

	public Quest GetQuest()
	{
		return Origin;
	}

	protected override void OnOriginSet()
	{
		base.OnOriginSet();
		_titleText.text = Origin.Title;
		_priceText.text = Origin.PriceStars.ToString();
		ButtonFrendiesComplete.gameObject.SetActive(Origin.CanPassQuestByFrendies());
		_startButton.onClick.RemoveAllListeners();
		_startButton.onClick.AddListener(OnStartButtonClick);
	}

	public void OnStartButtonClick()
	{
		Quest quest = Origin;
		if (quest == null || quest.Status != Quest.State.Available)
		{
			return;
		}
		UIMainController.Instance.GetWindow<ConfirmUnlockQuestByKeysPopup>(CONFIRM_BY_KEYS_WINDOW).OpenPopup(result =>
		{
			if (result.CallbackType == PopupCallbackType.Accepted)
			{
				UnlockByKeys(quest);
			}
		});
	}

	private static void UnlockByKeys(Quest quest)
	{
		if (quest.Status != Quest.State.Available || !GameManager.Managers.CurrencyGetter.FindForKeys().TrySubstractStars(quest.PriceStars))
		{
			return;
		}
		ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>(UIConstants.DIALOG_JOURNAL).Close();
		quest.Start();
	}
}
