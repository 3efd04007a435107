/*
 * The garden's journal (GameController.Journal): the story photos, the friends met and the historical
 * photos that the player holds. The story's actions unlock a story photo or a friend by its id; each
 * one unlocked goes into the saves' journal block (SavesData.JB, JournalBlock.UpdateBlock), is read
 * back from it (at the start, or when the saves are replaced), and sets the journal's "new" mark of
 * its page.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;

public class JournalController
{
	private readonly List<StoryPhoto> _storyPhotos = new List<StoryPhoto>();

	private readonly List<JournalFriend> _friends = new List<JournalFriend>();

	private readonly List<HistoricalPhoto> _historicalPhotos = new List<HistoricalPhoto>();

	private JournalBlock _block;

	private static StorageController Storage
	{
		get { return MonoSingleton<StorageController>.Instance; }
	}

	/// <summary>
	/// Reads the saves' journal block again whenever the saves are another's (a new save taken).
	/// </summary>
	private void Load()
	{
		JournalBlock block = Storage.SavesData.JB;
		if (block == _block)
		{
			return;
		}
		_block = block;
		_storyPhotos.Clear();
		_friends.Clear();
		_historicalPhotos.Clear();
		foreach (string id in block.stories)
		{
			_storyPhotos.Add(new StoryPhoto { Id = id, Unlocked = true });
		}
		foreach (string id in block.friends)
		{
			_friends.Add(new JournalFriend { Id = id, Unlocked = true });
		}
		foreach (HistoricalPhotoSaveItem item in block.historical)
		{
			HistoricalPhoto photo = new HistoricalPhoto { Id = item.Id };
			for (int i = 0; i < 64; i++)
			{
				if ((item.Frags & (1L << i)) != 0)
				{
					photo.fragments.Add(new PhotoFragment { Id = i + 1 });
				}
			}
			photo.ApplyProgress(item.Frags);
			_historicalPhotos.Add(photo);
		}
	}

	public IEnumerable<StoryPhoto> GetUnlockedStoryPhotos()
	{
		Load();
		return _storyPhotos.Where(x => x.Unlocked);
	}

	public IEnumerable<JournalFriend> GetAllJournalFriends()
	{
		Load();
		return _friends;
	}

	public IEnumerable<HistoricalPhoto> GetAllHistoricalPhotos()
	{
		Load();
		return _historicalPhotos;
	}

	public void UnlockStoryPhoto(string photoId)
	{
		Load();
		if (_storyPhotos.Any(x => x.Id == photoId))
		{
			return;
		}
		_storyPhotos.Add(new StoryPhoto { Id = photoId, Unlocked = true });
		OnUnlocked(UIConstants.UI_NOTIFICATION_KEY_STORY_PHOTOS);
	}

	public void UnlockJournalFriend(string friendId)
	{
		Load();
		if (_friends.Any(x => x.Id == friendId))
		{
			return;
		}
		_friends.Add(new JournalFriend { Id = friendId, Unlocked = true });
		OnUnlocked(UIConstants.UI_NOTIFICATION_KEY_FRIENDS);
	}

	private void OnUnlocked(string notificationKey)
	{
		Storage.SavesData.JB.UpdateBlock();
		Storage.SaveAll();
		MonoSingleton<GameController>.Instance.UINotifications.SetViewedNotifier(notificationKey, false);
	}
}
