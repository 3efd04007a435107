/// <summary>
/// Receives the deep link string carried by an invite.
/// </summary>
public interface IDeepLinkingEventHandler
{
	void OnInviteReceived(string deepLink);
}
