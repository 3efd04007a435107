/*
 * Main event window. On open it shows the goal sprite and the saved point balance, refreshes the
 * shop container from the event item, and sets the progress slider to the number of shop items
 * already purchased. Accept returns to the match-3 start window, and info swaps this dialog for
 * the hint popup.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HalloweenDialog : BaseDialogEventDialog<HalloweenEventItem>
{
	[SerializeField]
	private Image _goalImage;

	[SerializeField]
	private TMPro.TextMeshProUGUI _goalText;

	[SerializeField]
	private UIHalloweenShopContainer _shopContainer;

	[SerializeField]
	private Slider _progressSlider;

	[SerializeField]
	private GameObject _mainPrize;

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		RefreshUI();
	}

	private void RefreshUI()
	{
		_goalImage.sprite = _specialEvent.GetGoalSprite();
		_goalText.text = $"{_specialEvent.GetCollectedPointsFromSave()}";
		_shopContainer.Init();
		_shopContainer.UpdateContainer(_specialEvent);
		var shopItems = _shopContainer.GetShopItems();
		// Counts purchased items, so with 3 of 5 bought the slider sits at 3.
		int receivedItems = shopItems.Count(x => x.CastOrigin<ShopElement>().IsPurchased());
		_progressSlider.value = receivedItems;
	}

	public override void OnAcceptButtonClick()
	{
		if (!IsOpened)
		{
			return;
		}

		// Cleared first so that repeated clicks return early.
		IsOpened = false;
		GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true);
		Close();
	}

	private IEnumerator Match3StartDelay()
	{
		yield return new WaitUntil(() => this == null);
	}

	public void OnInfoButtonClick()
	{
		if (!IsOpened)
		{
			return;
		}

		// The callback given to the hint popup reopens this dialog by its nameId.
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(
			_specialEvent.hintPopupName,
			(x) =>
			{
				ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null, _specialEvent);
			});
		Close();
	}

	public void ShowMainPrize()
	{
		_mainPrize.SetActive(!_mainPrize.activeInHierarchy);
	}
}
