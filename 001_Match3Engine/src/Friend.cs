/*
 * A friend shown in a friends list: the Facebook friend (FriendInfo) or the game server's friend
 * (FriendInfo2), with the name to show and whether the friend is a Facebook friend.
 */
using Assets.Scripts.Network.DTOs;

public class Friend
{
	public FacebookSocialPlatform.FBFriend FriendInfo;

	public ConnectFriendResponse.FriendInfo FriendInfo2;

	public string DisplayName;

	public bool IsFBFriend;
}
