/*
 * Pooled list of friends keyed by their numeric id. Each update clears the list, then adds entries
 * whose display name and Facebook flag come from InviteController.
 */
using System.Collections.Generic;
using static Assets.Scripts.Network.DTOs.ConnectFriendResponse;
using static FacebookSocialPlatform;

public class UIFriendsContainer : UIContainerWithPool<UIFriend, Friend>
{
	protected override string GetKey(Friend origin)
	{
		return origin.FriendInfo2.id.ToString();
	}

	public void UpdateContainer(List<FriendInfo> objFriends)
	{
		ClearAllItems();
		// Fetched once per update and shared by every name lookup below.
		Dictionary<string, FBFriend> facebookFriendsById = InviteController.GetFacebookFriendsById();
		foreach (FriendInfo objFriend in objFriends)
		{
			bool isFBFriend;
			string friendName = InviteController.GetFriendName(objFriend, out isFBFriend, facebookFriendsById);
			Add(new Friend
			{
				FriendInfo2 = objFriend,
				DisplayName = friendName,
				IsFBFriend = isFBFriend
			}, false);
		}
	}

	public void ClearAllItems()
	{
		Clear();
	}
}
