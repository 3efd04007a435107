/*
 * Base of the game server's sections (tournaments, offers, push rewards, ...): each posts its
 * requests through the shared GameServerAPI with the player's game server account, logs them in
 * DebugMode, and OnResponse hands a typed answer's data on to the caller - null (the type's
 * default) when the call failed.
 */
using System;
using UnityEngine;

public abstract class BaseGameServerInterface
{
    protected BaseGameServerInterface(GameServerAPI api)
    {
        API = api;
    }

    protected GameServerAPI API { get; private set; }

    protected IGameServerCredentials CurrentCredentials
    {
        get { return GameServer.Instance.Account; }
    }

    protected void DebugRequest(string name, object request)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogFormat("GameServer request {0}", name);
        }
    }

    protected void DebugResponse(string name, GameServerResponse response)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogFormat("GameServer response {0}: {1} {2}", name, response.status, response.responseString);
        }
    }

    protected void OnResponse<T>(GameServerResponse<T> response, Action<T> callback)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogFormat("GameServer response {0}: {1} {2}", response.debugRequestPath, response.status, response.responseString);
        }

        bool ok = response.status == GameServerResponseStatus.Ok && response.responseData != null;
        EventHelper.SafeCall(callback, ok ? response.responseData.data : default(T));
    }
}
