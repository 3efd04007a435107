/*
 * Keeps a pooled container of journal friend items in step with the game's journal. Each friend
 * missing from the container is added, then every friend's image is refreshed before the base
 * update runs.
 */
using ItemsSystem;
using System.Collections.Generic;
using UnityEngine;

public class UIJournalFriendsContainer : UIContainerWithPool<UIJournalFriend, JournalFriend>
{
	protected override string GetKey(JournalFriend origin)
	{
		// Friends are keyed by their Id.
		return origin.Id;
	}

	public override void UpdateContainer()
	{
		IEnumerable<JournalFriend> allJournalFriends = GameController.Instance.Journal.GetAllJournalFriends();
		foreach (JournalFriend journalFriend in allJournalFriends)
		{
			if (!Contains(journalFriend))
			{
				Add(journalFriend);
			}
            // Runs for new and existing entries alike, so images of friends already shown are
            // refreshed too.
            GetByOrigin(journalFriend).UpdateImage();
        }
		base.UpdateContainer();
	}
}
