/*
 * The friends section of the game server: the list of the player's friends in the game. The
 * callback runs only when the server has sent a list, not without a session or when the call failed.
 */
using System;
using Assets.Scripts.Network.DTOs;

public class InviteGameServerInterface : BaseGameServerInterface
{
    public InviteGameServerInterface(GameServerAPI api) : base(api)
    {
    }

    public void RequestFriendsList(Action<ConnectFriendResponse> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            return;
        }

        var request = new GameServerPostRequest<string, ConnectFriendResponse>
        {
            path = ConstantsNetwork.GET_FRIENDS_LIST,
            callback = x => OnResponse<ConnectFriendResponse>(x, data =>
            {
                if (data != null)
                {
                    callback(data);
                }
            })
        };
        DebugRequest("Get friends list", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }
}
