/*
 * Queues Facebook notifications and sends other Facebook posts through the shared game server API.
 * ScheduleFBNotification builds a JSON body naming a template and an optional timeout, then hands
 * it to SendFBRequest. SendFBRequest picks an auth type, wraps the body in a post request and
 * posts it. The reply passes through OnSendFBRequest for debug logging before it reaches the
 * caller's callback.
 */
using System;

public class FBGameServerInterface : BaseGameServerInterface
{
    public FBGameServerInterface(GameServerAPI api) : base(api) { }

    public void ScheduleFBNotification(string key, GameServerAccount account, int timeInSeconds = 0)
    {
        SendFBRequest(
            "notifications.enqueue",
            GetFBNotificationPostData(key, timeInSeconds),
            account,
            GameServerResponseDataType.JSONClass
        );
    }


    public void SendFBRequest(
        string path,
        JSONObject json,
        GameServerAccount account,
        GameServerResponseDataType respDataType = GameServerResponseDataType.JSONClass,
        Action<GameServerResponse> callback = null
    )
    {
        GameServerAuthType authType = GameServerAuthType.Session;
        // Session auth is preferred and Facebook auth is the fallback; with neither, the request
        // is dropped and the callback is never invoked.
        if (!account.IsAuthorized(GameServerAuthType.Session))
        {
            if (account.IsAuthorized(GameServerAuthType.Facebook))
            {
                authType = GameServerAuthType.Facebook;
            }
            else
            {
                return;
            }
        }

        GameServerPostRequest r = new GameServerPostRequest();
        r.path = path;
        r.callback = _ => OnSendFBRequest(path, _, callback);
        r.postData = json;
        r.responseDataType = respDataType;

        DebugRequest("FB_REQUEST_" + path, r);

        API.Post(r, account, authType);
    }

    void OnSendFBRequest(string path, GameServerResponse response, Action<GameServerResponse> callback)
    {
        DebugResponse("ON_FB_RESPONSE_" + path, response);

        if (callback != null) callback(response);
    }

    private JSONObject GetFBNotificationPostData(string key, int timeInSeconds = 0)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("template", key);
        // A zero or negative time omits the timeout, so 0 sends only the template.
        if (timeInSeconds > 0)
        {
            json.AddField("timeout", timeInSeconds);
        }
        return json;
    }
}
