/*
 * Makes gift calls to the game server. Each public method builds a typed POST request with its
 * route path, an optional body and a callback. It then posts the request through the shared API
 * with the current credentials and session authentication. All and List pass the full typed
 * response to the caller, while Send and Accept reduce it to whether the status was Ok.
 * GetAllGifts runs All with a private handler as its callback.
 */
using System;

public class GiftsGameServerInterface : BaseGameServerInterface
{
	/// <summary>
	/// These route names go into each request's path, and each method pairs one route with its own
	/// request class.
	/// </summary>
	public const string GIFTS_ALL = "gifts_v2.all";
	public const string GIFTS_SEND = "gifts_v2.send";
	public const string GIFTS_ACCEPT = "gifts_v2.accept";
	public const string GIFTS_LIST = "gifts_v2.list";

	public GiftsGameServerInterface(GameServerAPI api) : base(api)
	{
	}

	public void All(Action<GameServerResponse<GiftsResponseData[]>> callback)
	{
		AllGiftsRequest request = new AllGiftsRequest() 
		{
			path = GIFTS_ALL,
			callback = (data) =>
			{
				callback(data);
			},
		};

		API.Post(request, CurrentCredentials, GameServerAuthType.Session);
	}

	public void List(ListRequestData data, Action<GameServerResponse<GiftsResponseData[]>> callback)
	{
		ListGiftsRequest request = new ListGiftsRequest() 
		{
			path = GIFTS_LIST,
			postData = data,
			callback = (y) =>
			{
				callback(y);
			},
		};

		API.Post(request, CurrentCredentials, GameServerAuthType.Session);
	}

	public void Send(SendRequestData data, Action<bool> callback)
	{
		GameServerDataCallback<bool> requestCallback = null;

		// With no caller callback, the request is posted with a null callback and its status is
		// never turned into a bool.
		if (callback != null)
		{
			requestCallback = (x) =>
			{
				// Only an Ok status gives true; any other status gives false.
				callback(x.status == GameServerResponseStatus.Ok);
			};
		}

		SendGiftsRequest request = new SendGiftsRequest() 
		{
			path = GIFTS_SEND,
			postData = data,
			callback = requestCallback,
		};

		API.Post(request, CurrentCredentials, GameServerAuthType.Session);
	}

	public void Accept(AcceptRequestData data, Action<bool> callback)
	{
		GameServerDataCallback<bool> requestCallback = null;

		if (callback != null)
		{
			requestCallback = (x) =>
			{
				callback(x.status == GameServerResponseStatus.Ok);
			};
		}

		AcceptGiftsRequest request = new AcceptGiftsRequest() 
		{
			path = GIFTS_ACCEPT,
			postData = data,
			callback = requestCallback
		};

		API.Post(request, CurrentCredentials, GameServerAuthType.Session);
	}

	public void GetAllGifts()
	{
		All(OnGetAllGifts);
	}

	private void OnGetAllGifts(GameServerResponse<GiftsResponseData[]> data)
	{
	}
}
