/*
 * Unpooled list of Facebook friends keyed by friend id; each update clears everything and adds one
 * wrapped Friend per entry.
 */
using System.Collections.Generic;
using static FacebookSocialPlatform;

public class UIFrendiesContainer : UIContainer<UIFrendies, Friend>
{
	protected override string GetKey(Friend origin)
	{
		return origin.FriendInfo.FriendId;
	}

	public void UpdateContainer(IEnumerable<FBFriend> list)
	{
		ClearAllItems();
		foreach (FBFriend item in list)
		{
			Friend origin = new Friend
			{
				FriendInfo = item
			};
			Add(origin, false);
		}
	}

	public void ClearAllItems()
	{
		Clear();
	}
}
