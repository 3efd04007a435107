/*
 * Inbox entry for a lives request or gift from a friend. The request type picks the accept or send
 * labels. The sender name and the Facebook-friend flag both come from
 * InviteController.GetFriendName.
 */
using System;
using UnityEngine;
using Assets.Scripts.Network.DTOs;

public class LivesInboxMessage : InboxMessage
{
	public RequestInfo.RequestType Type;
    public ConnectFriendResponse.FriendInfo friendInfo;

    public LivesInboxMessage(ConnectFriendResponse.FriendInfo friendInfo, RequestInfo.RequestType requestType)
	{
		Type = requestType;
        this.friendInfo = friendInfo;
	}

    public bool IsSenderFbFriend
    {
        get
        {
            bool fbFriend;
            // The name result is discarded, so each read of this property repeats the whole lookup
            // just to get the flag.
            InviteController.GetFriendName(friendInfo, out fbFriend);
            return fbFriend;
        }
    }

    public override string GetNameText()
	{
        bool fbFriend;
        return InviteController.GetFriendName(friendInfo, out fbFriend);
	}

	public override string GetOperationText()
	{
		// Every type other than Gift falls back to the send labels, here and in GetButtonText.
		if (Type == RequestInfo.RequestType.Gift)
			return Language.Get ("LivesInbox.ItemAcceptLabel", "Facebook");
		else
			return Language.Get ("LivesInbox.ItemSendLabel", "Facebook");
	}

	public override string GetButtonText()
	{
		if (Type == RequestInfo.RequestType.Gift)
			return Language.Get ("LivesInbox.Accept", "Facebook");
		else
			return Language.Get ("LivesInbox.Send", "Facebook");
	}

	public override void OnItemClick()
	{
		Debug.LogError ("TODO: IMPLEMENT IT!");
	}
}
