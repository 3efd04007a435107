/*
 * The offers section of the game server: the offers with their segments and products. The
 * callback gets null when the player has no session yet or the call failed.
 */
using System;

public class OffersGameServerInterface : BaseGameServerInterface
{
    public OffersGameServerInterface(GameServerAPI api) : base(api)
    {
    }

    public void GetOffers(Action<ServerOffersDto> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }

        var request = new GameServerPostRequest<string, ServerOffersDto>
        {
            path = ConstantsNetwork.SPECIAL_OFFERS_WITH_SEGMENTS,
            callback = x => OnResponse(x, callback)
        };
        DebugRequest("Get offers", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }
}
