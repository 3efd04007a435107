/// <summary>
/// Event arguments carrying the identifier of a single mail as a property.
/// </summary>
public class UIEventsMailsArgs : UIEventsArgs
{
	public	string	MailId
	{
		get;
		set;
	}
}
