/*
 * Sends game server HTTP requests as Unity coroutines and turns the replies into response objects
 * for request callbacks. The public Post, Get and PostMsgPack methods only start a coroutine, so
 * each returns at once and the callback runs on a later frame. The non-generic path sends a
 * JSONObject body and parses SimpleJSON replies. The generic path leaves encoding and decoding to
 * a content-type object. Every URL is the base URL plus "v2/" plus the request path, and a body is
 * signed with an HMAC header whenever post data is present.
 */
using EncryptStringSample;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameServerAPI : MonoSingleton<GameServerAPI>
{
    /// <summary>
    /// These content-type objects are created once and reused by every generic post this singleton
    /// sends.
    /// </summary>
    private JsonContentType         _jsonContentType         = new JsonContentType();
    private MsgPackContentType      _msgPackContentType      = new MsgPackContentType();
    private MsgPackWithCachedStreamContentType _msgPackSpecialContentType = new MsgPackWithCachedStreamContentType();

    public GameServerAPI() : base() { }

    /// <summary>
    /// Posts a game server request.
    /// </summary>
    /// <param name="gsRequest">Game server request</param>
    /// <param name="authAccount">Game server account</param>
    public void Post(GameServerPostRequest gsRequest, GameServerAccount authAccount = null, GameServerAuthType authType = GameServerAuthType.Session)
    {
        StartCoroutine(PostCoroutine(gsRequest, authAccount, authType));
    }

    /// <summary>
    /// Get the specified gsRequest.
    /// </summary>
    /// <param name="gsRequest">GET Game server request</param>
    public void Get(GameServerGetRequest gsRequest)
    {
        StartCoroutine(GetCoroutine(gsRequest));
    }

    /// <summary>
    /// Post a request with content type JSON.
    /// </summary>
    /// <param name="gsRequest"> Request.</param>
    /// <param name="credentials"> Auth credentials.</param>
    public void Post<TReq,TResp>(GameServerPostRequest<TReq,TResp> gsRequest, IGameServerCredentials credentials = null, GameServerAuthType authType = GameServerAuthType.Session)
    {
        StartCoroutine(PostCoroutine<TReq, TResp>(gsRequest, credentials, _jsonContentType, authType));
    }

    /// <summary>
    /// Post a request with content type MsgPack.
    /// </summary>
    /// <param name="gsRequest"> Request.</param>
    /// <param name="credentials"> Auth credentials.</param>
    public void PostMsgPack<TReq, TResp>(GameServerPostRequest<TReq, TResp> gsRequest, IGameServerCredentials credentials = null, GameServerAuthType authType = GameServerAuthType.Session)
    {
        StartCoroutine(PostCoroutine<TReq, TResp>(gsRequest, credentials, _msgPackContentType, authType));
    }

    /// <summary>
    /// Same as PostMsgPack, but uses the MsgPack content type with a cached stream.
    /// </summary>
    public void PostMsgPackSpecial<TReq, TResp>(GameServerPostRequest<TReq, TResp> gsRequest, IGameServerCredentials credentials = null, GameServerAuthType authType = GameServerAuthType.Session)
    {
        StartCoroutine(PostCoroutine<TReq, TResp>(gsRequest, credentials, _msgPackSpecialContentType, authType));
    }

    private IEnumerator PostCoroutine(GameServerPostRequest gsRequest, GameServerAccount authAccount, GameServerAuthType authType = GameServerAuthType.Session)
    {
        string url = ConstantsNetwork.GetBaseURL() + "v2/" + gsRequest.path;
        // A null postData still sends the body "{}", but that body goes unsigned because the
        // signature check below tests postData, not the body.
        byte[] body = System.Text.Encoding.UTF8.GetBytes(gsRequest.postData == null ? "{}" : gsRequest.postData.ToString());

        Dictionary<string, string> headers = new Dictionary<string, string>();
        if (authAccount != null)
        {
            // Added only when an account is given; posts without an account carry no Authorization
            // header.
            headers.Add("Authorization", authAccount.GetAuthorizationString(authType));
        }
        if (gsRequest.postData != null)
        {
            // The HMAC covers the exact UTF-8 bytes being sent and uses the server key, so any
            // change to body after this line would break the signature.
            headers.Add("X-Signature", StringCipher.ComputeHmac(body, ConstantsNetwork.GetServerKeyBytes()));
        }

        WWW www = new WWW(url, body, headers);

        // Waits until the WWW download finishes; the coroutine resumes on a later frame.
        yield return www;

        // Without a callback the reply is never parsed, errors included.
        if (gsRequest.callback != null)
        {
            ProcessResponse(gsRequest, www);
        }
        www.Dispose();
    }

    private IEnumerator GetCoroutine(GameServerGetRequest gsRequest)
    {
        string url = ConstantsNetwork.GetBaseURL() + "v2/" + gsRequest.path;

        // There are no headers or body, so GET requests are unsigned and carry no Authorization.
        WWW www = new WWW(url);

        yield return www;

        if (gsRequest.callback != null)
        {
            ProcessResponse(gsRequest, www);
        }
        www.Dispose();
    }

    private IEnumerator PostCoroutine<TReq, TResp>(GameServerPostRequest<TReq, TResp> gsRequest, IGameServerCredentials credentials, IGameServerContentType contentType, GameServerAuthType authType = GameServerAuthType.Session)
    {
        string url = ConstantsNetwork.GetBaseURL() + "v2/" + gsRequest.path;

        // The content type does the serializing, and the same bytes are both sent and signed.
        byte[] body = contentType.GetBytes<TReq>(gsRequest.postData);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        if (credentials != null)
        {
            headers.Add("Authorization", credentials.GetAuthorizationString(authType));
        }
        if (gsRequest.postData != null)
        {
            headers.Add("X-Signature", StringCipher.ComputeHmac(body, ConstantsNetwork.GetServerKeyBytes()));
        }
        if (contentType.GetContentTypeHeader() != null)
        {
            headers.Add("Content-Type", contentType.GetContentTypeHeader());
        }
        WWW www = new WWW(url, body, headers);

        yield return www;

        if (gsRequest.callback != null)
        {
            ProcessResponse(gsRequest, www, contentType);
        }
        www.Dispose();
    }

    /// <summary>
    /// Processes server response
    /// Uses json's
    /// </summary>
    /// <param name="gsRequest"></param>
    /// <param name="www"></param>
    private void ProcessResponse(GameServerRequest gsRequest, WWW www)
    {
        GameServerResponse gsResponse = new GameServerResponse();

        gsResponse.dataType = gsRequest.responseDataType;

        // A transport failure sets WWWError and leaves the data, array and message fields unset;
        // the callback fires before the error is logged.
        if (www.error != null)
        {
            gsResponse.status = GameServerResponseStatus.WWWError;

            gsRequest.callback(gsResponse);

            Debug.LogError("Error: " + www.error);
        }
        else
        {
            gsResponse.responseString = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);

            // The reply is parsed as JSON. A status of "error" marks a game-level failure, whose
            // message and code come from the reply: {"status":"error","code":5} gives GameError
            // with errorCode 5.
            JSONNode data = JSONNode.Parse(gsResponse.responseString);
            string status = (string)data["status"];
            if ("error".Equals(status))
            {
                Debug.LogError(" Error msg: " + gsResponse.responseString);
                gsResponse.status = GameServerResponseStatus.GameError;
                gsResponse.gameErrorMessage = (string)data["message"];
                gsResponse.errorCode = data["code"].AsInt;
            }
            else
            {
                gsResponse.status = GameServerResponseStatus.Ok;
                // Any other status counts as Ok. Data is read as an object or an array according
                // to the request's expected type; a mismatched shape gives null from the as-cast.
                switch (gsRequest.responseDataType)
                {
                    case GameServerResponseDataType.JSONClass:
                        gsResponse.data = data["data"] as JSONClass;
                        break;
                    case GameServerResponseDataType.JSONArray:
                        gsResponse.arrayData = data["data"] as JSONArray;
                        break;
                }
            }

            gsRequest.callback(gsResponse);
        }
    }

    private void ProcessResponse<T>(GameServerRequest<T> gsRequest, WWW www, IGameServerContentType contentType)
    {
        GameServerResponse<T> gsResponse = new GameServerResponse<T>();
        // Copies the request path onto the response so handlers can log which call it came from.
        gsResponse.debugRequestPath = gsRequest.path;

        if (www.error != null)
        {
            gsResponse.status = GameServerResponseStatus.WWWError;

            gsRequest.callback(gsResponse);
        }
        else
        {
            // The content type decodes both the raw string and the typed envelope, so JSON and
            // MsgPack replies share this logic.
            gsResponse.responseString = contentType.GetResponseString(www);
            gsResponse.responseData = contentType.GetResponse<ResponseData<T>>(www);

            // Only the envelope status is checked; any value other than "error" is Ok.
            if ("error".Equals(gsResponse.responseData.status))
            {
                Debug.LogError(gsResponse.responseString);
                gsResponse.status = GameServerResponseStatus.GameError;
            }
            else
            {
                gsResponse.status = GameServerResponseStatus.Ok;
            }

            gsRequest.callback(gsResponse);
        }
    }
}
