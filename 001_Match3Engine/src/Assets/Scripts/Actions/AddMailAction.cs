/*
 * Quest action that delivers a mail by id. With instantDisplay it claims the mail and opens its
 * popup, and Update keeps the action running until that popup window reports Closed.
 */
namespace Assets.Scripts.Actions
{
	public class AddMailAction : ScActionBase
	{
		public string mailId;

		public bool instantDisplay;

		Mail _mail;

		UIBaseMailPopup _mailDialog;

		public override void Start()
		{
			base.Start();	
			AddMail();
		}

		public override void ForceFinish()
		{
			base.ForceFinish();	
	
			AddMail();
		}

		public override void Update()
		{
			// Without instant display no dialog is stored, so the action finishes on its first
			// update.
			if (_mailDialog == null || _mailDialog.CurrentState == UIBaseWindow.WindowState.Closed)
			{
				Finish();
			}
		}

		private void AddMail()
		{
			if (instantDisplay)
			{
				_mail = GameController.Instance.MailSystem.GetMailById(mailId);
				GameController.Instance.MailSystem.ClaimMail(_mail, true);
				GameController.Instance.MailSystem.AddMailAndOpen(_mail);
				// The popup is looked up by the mail's prefab name; a null mail leaves no dialog
				// to wait on.
				_mailDialog = _mail != null ? UIMainController.Instance.GetWindow<UIBaseMailPopup>(_mail.PrefabName) : null;
			}
			else
				GameController.Instance.MailSystem.AddMail(mailId);
		}
	}
}
