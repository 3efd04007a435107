/*
 * GameController's mailbox (MailSystem), made at the start: the story's reward actions send their mails
 * through it.
 */
public partial class GameController
{
	public MailSystem MailSystem { get; private set; }

	partial void CreateMailSystem()
	{
		MailSystem = new MailSystem();
	}
}
