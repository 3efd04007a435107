/// <summary>
/// The inbox popup's blocks shown in place of the messages: none (the messages are listed), the
/// requests loading, a lost connection, no friends, and no Facebook connection.
/// </summary>
public enum InboxBlock
{
	none,
	requestsBlock,
	lostConnectionBlock,
	noFriendsBlock,
	noFBConectBlock
}
