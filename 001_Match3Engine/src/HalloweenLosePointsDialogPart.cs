/// <summary>
/// On open, writes the points collected in the current level into the formatted text, leaving the
/// text untouched when the count is zero.
/// </summary>
public class HalloweenLosePointsDialogPart : BaseDialogEventDialog<HalloweenEventItem>
{
	[UnityEngine.SerializeField]
	private FormatTextSetter _pointsTextFormatter;

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);

		SetUIPart();
	}

	private void SetUIPart()
	{
		int count = _specialEvent.GetCollectedNowPoints();
		if (count > 0)
		{
			_pointsTextFormatter.SetText(count);
		}
	}
}
