/*
 * The avatars that a player picks from in the name window: the game's own avatars (ProfileSettings),
 * one AvatarOrigin each. The avatar saved in the progress is the applied one; a pick is only
 * selected until the window's changes are applied, which saves it as the player's avatar.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

public class AvatarContainer : MonoBehaviour
{
	private readonly List<AvatarOrigin> _avatars = new List<AvatarOrigin>();

	private AvatarOrigin _selected;

	public void Init()
	{
		_avatars.Clear();
		foreach (ProfileSettings.Avatar avatar in ResourceManager.GetProfileSettings().Avatars)
		{
			_avatars.Add(new AvatarOrigin
			{
				Key = avatar.key,
				Sprite = avatar.sprite,
				avatarType = AvatarOrigin.AvatarType.Normal,
				Container = this
			});
		}
	}

	// Drops a pick that was not applied: the saved avatar is selected again.
	public void Reset()
	{
		_selected = _avatars.Find(x => x.Key == MonoSingleton<StorageController>.Instance.Progress.AvatarId);
	}

	public void UpdateContainer()
	{
		int applied = MonoSingleton<StorageController>.Instance.Progress.AvatarId;
		foreach (AvatarOrigin avatar in _avatars)
		{
			avatar.Applied = avatar.Key == applied;
		}
	}

	public void SelectAvatar(AvatarOrigin avatar, bool select)
	{
		if (select)
		{
			_selected = avatar;
		}
		else if (_selected == avatar)
		{
			_selected = null;
		}
	}

	public void ApplyChanges()
	{
		StorageController storage = MonoSingleton<StorageController>.Instance;
		if (_selected == null || _selected.Key == storage.Progress.AvatarId)
		{
			return;
		}
		storage.Progress.AvatarId = _selected.Key;
		storage.SaveAll(false);
		UpdateContainer();
	}
}
