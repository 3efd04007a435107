/*
 * A friend of the journal's friends page: a character whom the player has met (unlocked by the
 * story's UnlockJournalFriendAction), found by its id.
 */
public class JournalFriend
{
	public string Id { get; set; }

	public bool Unlocked { get; set; }

	public string SpriteName
	{
		get { return Id; }
	}
}
