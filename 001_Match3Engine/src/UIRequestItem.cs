/*
 * A row of the lives inbox: a friend's life request or gift, with the friend's name (the Facebook
 * name of a Facebook friend), a frame that tells a Facebook friend and the marks of a request and a
 * gift. Its button hands the row to the request's click action.
 */
using TMPro;
using UnityEngine;

public class UIRequestItem : UIObject<RequestInfo>, IPoolableObject
{
	[SerializeField]
	private TMP_Text _nameText;

	[SerializeField]
	private GameObject _fbFrame;

	[SerializeField]
	private GameObject _requestMark;

	[SerializeField]
	private GameObject _giftMark;

	public UILivesInboxContainer InboxContainer { get; set; }

	protected override void OnOriginSet()
	{
		bool isFBFriend;
		_nameText.text = InviteController.GetFriendName(Origin.friendInfo, out isFBFriend);
		_fbFrame.SetActive(isFBFriend);
		_requestMark.SetActive(Origin.Type == RequestInfo.RequestType.Request);
		_giftMark.SetActive(Origin.Type == RequestInfo.RequestType.Gift);
	}

	public void OnButtonClick()
	{
		if (Origin.OnItemClick != null)
		{
			Origin.OnItemClick(this);
		}
	}

	public void Reset()
	{
		InboxContainer = null;
	}

	public void InitPool()
	{
	}
}
