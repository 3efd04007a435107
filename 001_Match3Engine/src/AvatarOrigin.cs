/*
 * Holds one avatar's integer key, type, sprite and applied flag; selecting it passes the avatar to
 * its container's SelectAvatar with true.
 */
using UnityEngine;

public class AvatarOrigin
{
	public enum AvatarType
	{
		Normal,
		Facebook
	}

	public int Key;

	public bool Applied;

	public AvatarType avatarType;

	public AvatarContainer Container;

	public Sprite Sprite { get; set; }

	public string KeyStr
	{
		get
		{
			return Key.ToString();
		}
	}

	public string FbId { get; set; }

	public bool IsApplied()
	{
		return Applied;
	}

	public bool IsFBAvatar()
	{
		return avatarType == AvatarType.Facebook;
	}

	public void OnSelect()
	{
		Container.SelectAvatar(this, true);
	}
}
