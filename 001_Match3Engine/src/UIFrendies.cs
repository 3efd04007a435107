/*
 * A Facebook friend in the Frendies popup: the friend's name and picture (loaded from Facebook).
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIFrendies : UIObject<Friend>
{
	[SerializeField]
	private TMP_Text _nameText;

	[SerializeField]
	private Image _picture;

	protected override void OnOriginSet()
	{
		_nameText.text = Origin.FriendInfo.FriendName;
		if (Origin.FriendInfo.Icon != null)
		{
			_picture.sprite = Origin.FriendInfo.Icon;
		}
		else if (isActiveAndEnabled)
		{
			StartCoroutine(Origin.FriendInfo.GetUserImage(sprite => _picture.sprite = sprite));
		}
	}
}
