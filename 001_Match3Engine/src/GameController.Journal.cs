/*
 * GameController's journal part: the story photos, friends and historical photos unlocked (Journal),
 * made at the start from the saves.
 */
public partial class GameController
{
	public JournalController Journal { get; private set; }

	partial void CreateJournal()
	{
		Journal = new JournalController();
	}
}
