/// <summary>
/// Dialog whose invite button declines it, then queues the invitation dialog.
/// </summary>
public class ConfirmUnlockQuestByKeysDialog : BaseDialog
{
	protected override void OnOpen(params object[] param)
	{
	}

	public void OnInviteButtonClick()
	{
		OnDeclineButtonClick();
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("InvitationDialog");
	}
}
