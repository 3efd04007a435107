/// <summary>
/// On accept, opens whichever dialog the event item picks (joined or not-joined) before the base
/// accept runs. Info opens the hint popup, whose callback reopens this dialog.
/// </summary>
public class HalloweenFirstDialog : BaseDialogEventDialog<HalloweenEventItem>
{
	public override void OnAcceptButtonClick()
	{
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.GetDialogName(), null, _specialEvent, null, true);

		base.OnAcceptButtonClick();
	}

	public void OnInfoButtonClick()
	{
		if (!IsOpened)
		{
			return;
		}

		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(
			_specialEvent.hintPopupName,
			(x) =>
			{
				ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null, _specialEvent);
			});
		Close();
	}
}
