using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Network.DTOs;
using UnityEngine;

/// <summary>
/// The friends' messages on the game server: lives given (gifts) and lives asked for (requests).
/// The check tells how many are new; the inbox lists them; accepting a gift or closing a request
/// takes it off the server, and lives are sent or asked for through the server's gifts section.
/// The inbox popup asks what to show (GetInboxStatus) and lists the roulettes' free spins beside the
/// friends' messages (GetRouletteInbox).
/// </summary>
public class MessagesManager : SimpleMonoSingleton<MessagesManager>
{
	private const int LivesTypeId = 1;

	public enum InboxStatus
	{
		Normal,
		Requests,
		NoFBRiends,
		NoFBConnect
	}

	private GiftsGameServerInterface _gifts;
	private int _messagesCount;

	private GiftsGameServerInterface Gifts
	{
		get
		{
			if (_gifts == null)
			{
				_gifts = new GiftsGameServerInterface(GameServerAPI.Instance);
			}
			return _gifts;
		}
	}

	public void UpdateMessagesCount(int count)
	{
		if (_messagesCount == count)
		{
			return;
		}
		_messagesCount = count;
		if (UIMainController.Instance != null)
		{
			UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.MessagesCounterUpdated });
		}
	}

	/// <summary>
	/// Requests while the last check counted friends' messages waiting (they are asked for); with
	/// none, Normal when a roulette has free spins, else why no friend's message comes: no Facebook
	/// log-in, or no friend there.
	/// </summary>
	public InboxStatus GetInboxStatus()
	{
		if (_messagesCount > 0)
		{
			return InboxStatus.Requests;
		}
		if (GetRouletteInbox().Any())
		{
			return InboxStatus.Normal;
		}
		FacebookSocialPlatform facebook = MonoSingleton<SocialController>.Instance.FriendsPlatform;
		if (!facebook.IsLoggedIn())
		{
			return InboxStatus.NoFBConnect;
		}
		return facebook.HaveAnyFriend() ? InboxStatus.Normal : InboxStatus.NoFBRiends;
	}

	/// <summary>
	/// One message for each roulette that has free spins waiting.
	/// </summary>
	public IEnumerable<InboxMessage> GetRouletteInbox()
	{
		RouletteSystem roulettes = MonoSingleton<GameController>.Instance.Roulette;
		return roulettes.Roulettes
			.Where(x => roulettes.GetFreeSpinsCount(x) > 0)
			.Select(x => (InboxMessage)new RouletteInboxMessage(x.Id, roulettes.GetFreeSpinsCount(x)))
			.ToList();
	}

	public void ReceiveInbox()
	{
		Gifts.All(response =>
		{
			var args = new UIEventInboxArgs { eventType = UIEventType.MessagesReceived, inbox = new List<InboxMessage>() };
			args.error = response.status != GameServerResponseStatus.Ok || response.responseData == null || response.responseData.data == null;
			if (!args.error)
			{
				foreach (var gift in response.responseData.data.Where(x => x.typeId == LivesTypeId))
				{
					var sender = new ConnectFriendResponse.FriendInfo
					{
						id = gift.aid,
						fbid = gift.fbid,
						name = gift.name,
						aid = gift.aid.ToString()
					};
					args.inbox.Add(new LivesInboxMessage(sender, gift.isReq ? RequestInfo.RequestType.Request : RequestInfo.RequestType.Gift));
				}
			}
			if (UIMainController.Instance != null)
			{
				UIMainController.Instance.NotifyActiveWindows(args);
			}
		});
	}

	public void AcceptGift(List<string> senders)
	{
		Gifts.Accept(new AcceptRequestData { from = senders.ToArray(), typeId = LivesTypeId }, null);
	}

	public void CloseRequest(List<string> askers)
	{
		Gifts.Accept(new AcceptRequestData { from = askers.ToArray(), typeId = LivesTypeId, requests = true }, null);
	}

	public void SendLives(List<ConnectFriendResponse.FriendInfo> friends, Action callback)
	{
		Gifts.Send(new SendRequestData { to = Ids(friends), typeId = LivesTypeId, amount = 1 }, ok => OnSent(callback));
	}

	public void AskLives(List<ConnectFriendResponse.FriendInfo> friends, Action callback)
	{
		Gifts.Send(new SendRequestData { to = Ids(friends), typeId = LivesTypeId, amount = 1, requests = true }, ok => OnSent(callback));
	}

	private static string[] Ids(List<ConnectFriendResponse.FriendInfo> friends)
	{
		return friends.Select(x => x.id.ToString()).ToArray();
	}

	private static void OnSent(Action callback)
	{
		if (callback != null)
		{
			callback();
		}
	}
}
