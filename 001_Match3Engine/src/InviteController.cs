/*
 * The player's friends in the game and the invitations that bring them: the friends list comes from
 * the game server (friends newly connected since the last request count as invited friends), the
 * Facebook friends among them are matched by their Facebook id for their names, and the invite link
 * (a native share of the InviteFriends type, signed with the social settings' key) is shared or
 * copied to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Assets.Scripts.Core;
using Assets.Scripts.Network.DTOs;
using UnityEngine;

public class InviteController
{
	public static Dictionary<string, FacebookSocialPlatform.FBFriend> GetFacebookFriendsById()
	{
		var result = new Dictionary<string, FacebookSocialPlatform.FBFriend>();
		List<FacebookSocialPlatform.FBFriend> friends = MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends();
		if (friends != null)
		{
			foreach (FacebookSocialPlatform.FBFriend friend in friends)
			{
				result[friend.FriendId] = friend;
			}
		}
		return result;
	}

	/// <summary>
	/// The name to show for a friend in the game: a Facebook friend's Facebook name, else the name
	/// the game server knows.
	/// </summary>
	public static string GetFriendName(ConnectFriendResponse.FriendInfo friendInfo, out bool isFBFriend,
		Dictionary<string, FacebookSocialPlatform.FBFriend> facebookFriendsById = null)
	{
		if (facebookFriendsById == null)
		{
			facebookFriendsById = GetFacebookFriendsById();
		}

		FacebookSocialPlatform.FBFriend fbFriend;
		isFBFriend = !string.IsNullOrEmpty(friendInfo.fbid) && facebookFriendsById.TryGetValue(friendInfo.fbid, out fbFriend);
		return isFBFriend ? facebookFriendsById[friendInfo.fbid].FriendName : friendInfo.name;
	}

	public void ConnectFriends()
	{
		ConnectFriends((Action<bool, ConnectFriendResponse>)null);
	}

	public void ConnectFriends(Action<ConnectFriendResponse> callback)
	{
		ConnectFriends((hasNewFriends, response) => callback.SafeCall(response));
	}

	/// <summary>
	/// Asks the game server for the friends list; the callback gets whether friends were newly
	/// connected, and the list, once the Facebook friends among them are known.
	/// </summary>
	public void ConnectFriends(Action<bool, ConnectFriendResponse> callback)
	{
		GameServer.Instance.Invite.RequestFriendsList(response =>
		{
			int newFriends = response.newIds != null ? response.newIds.Count : 0;
			if (newFriends > 0)
			{
				MonoSingleton<StorageController>.Instance.InvitationHistory.AddInviteFriends(newFriends);
				MonoSingleton<StorageController>.Instance.SaveAll();
			}
			ConnectFBFriends(response, () => EventHelper.SafeCall(callback, newFriends > 0, response));
		});
	}

	/// <summary>
	/// Loads the Facebook friends when the player is logged in to Facebook, so that the friends of
	/// the response are matched to them, then calls onConnected.
	/// </summary>
	public void ConnectFBFriends(ConnectFriendResponse response, Action onConnected)
	{
		FacebookSocialPlatform platform = MonoSingleton<SocialController>.Instance.FriendsPlatform;
		if (platform == null || !platform.IsLoggedIn())
		{
			onConnected.SafeCall();
			return;
		}
		platform.LoadFriends(friends => onConnected.SafeCall());
	}

	/// <summary>
	/// Forgets the friends invited so far.
	/// </summary>
	public void RemoveAllFriendsConnections()
	{
		InvitationHistory history = MonoSingleton<StorageController>.Instance.InvitationHistory;
		history.FriendsInvited = 0;
		history.AllFriendsInvited = false;
		MonoSingleton<StorageController>.Instance.SaveAll();
	}

	public void ShareLink()
	{
		MonoSingleton<SocialController>.Instance.ShareNative(SocialShareType.InviteFriends, string.Empty);
	}

	public void CopyInviteReferenceToClipboard()
	{
		UniClipboard.SetText(GetInviteLink());
	}

	public void OnCopyLinkButtonClicked()
	{
		CopyInviteReferenceToClipboard();
		UIMainController.Instance.GetWindow<UISimplePopupWindow>("InviteLinkCopied").OpenWindow();
	}

	public string GetInviteLink()
	{
		return ResourceManager.GetSocialSettings().GetNativeShareParams(SocialShareType.InviteFriends, string.Empty).GetURI();
	}

	public string Md5Sum(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			var result = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				result.Append(b.ToString("x2"));
			}
			return result.ToString();
		}
	}
}
