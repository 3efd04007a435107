/*
 * Request types for GET and POST calls; the POST variants add a body, either untyped JSON or typed
 * by TReq.
 */
using SimpleJSON;

public class GameServerGetRequest : GameServerRequest
{

}

public class GameServerGetRequest<T> : GameServerRequest<T>
{

}

public class GameServerPostRequest : GameServerRequest
{
    /// <value>Post data</value>
    public JSONObject postData;
}

public class GameServerPostRequest<TReq, TResp> : GameServerRequest<TResp>
{
    /// <value>Post data</value>
    public TReq postData;
}
