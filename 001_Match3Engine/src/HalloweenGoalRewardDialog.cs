/*
 * On open, shows the event goal sprite and the points collected in the current level, formatted as
 * "+ N".
 */
using UnityEngine;
using UnityEngine.UI;

public class HalloweenGoalRewardDialog : BaseDialogEventDialog<HalloweenEventItem>
{
	[SerializeField]
	private Image _goalImage;

	[SerializeField]
	private TMPro.TextMeshProUGUI _goalText;

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		SetUI();
	}

	private void SetUI()
	{
		_goalImage.sprite = _specialEvent.GetGoalSprite();
		_goalText.text = string.Format("+ {0}", _specialEvent.GetCollectedNowPoints());
	}
}
