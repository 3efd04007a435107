/*
 * A persistent singleton MonoBehaviour that posts analytics events as JSON to a web endpoint using
 * WWW coroutines. Init creates the instance once. Login calls CreateAccount and stores the
 * returned user id and access token. Events tracked before login are written to PlayerPrefs and
 * sent once login succeeds; after login they are posted at once, with the token and user id added
 * to each request body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;

public class AnalyticsWeb : MonoBehaviour
{
    public enum SNType
    {
        MOBILE_ANDROID = 1,
        MOBILE_IPHONE = 2,
        FACEBOOK = 3,
        VK = 4
    }

    public enum SNClientType
    {
        WEB = 1,
        IPHONE = 2,
        ANDROID = 3
    }

    private const string URL = "https://ssrv.analytics.example/method/";

    private const string EVENTS_CACHE_KEY = "AnalyticsCache";
    private const string LAST_EVENT_IN_CACHE_KEY = "EventsInCache";

    private static AnalyticsWeb _instance;

    private string _internalToken;
    /// <summary>
    /// Stays -1 until a successful login.
    /// </summary>
    private int _userId = -1;

    /// <summary>
    /// These statics are set only by the first Init call and are read by Login and Request.
    /// </summary>
    private static SNType _snType;
    private static SNClientType _clientType;

    private static int _gameId;

    public bool IsLogin
    {
        get
        {
            if (string.IsNullOrEmpty(_internalToken))
            {
                return false;
            }
            return true;
        }
    }

    public static AnalyticsWeb Init(SNType snType, SNClientType clientType, int clientVersion, int gameId)
    {
        // Later calls return the existing instance and ignore their arguments.
        if (_instance != null)
        {
            return _instance;
        }

        _gameId = gameId;
        _snType = snType;
        _clientType = clientType;

        GameObject go = new GameObject("WebAnalitics");
        AnalyticsWeb web = go.AddComponent<AnalyticsWeb>();
        DontDestroyOnLoad(go);
        _instance = web;
        return web;
    }
    
    public void Login(string userUid, Action<bool> callBack = null)
    {
        JSONObject jo = new JSONObject();
        jo.AddField("snType", (int) _snType);
        jo.AddField("clientType", (int) _clientType);
        jo.AddField("langCode", Application.systemLanguage.ToString());
        jo.AddField("clientVersion", "1.0");
        jo.AddField("snUserId", userUid);
        StartCoroutine(Request("CreateAccount", jo,
            (resp, error) =>
            {
                // Network errors and empty responses both count as failure and report false.
                if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(resp))
                {
                    if (callBack != null)
                    {
                        callBack(false);
                    }
                    return;
                }
                JSONNode node = JSONNode.Parse(resp);
                JSONClass jc = node.AsObject;
                // The callback receives the result before the token fields are read.
                bool success = jc["success"].AsBool;
                if (callBack != null)
                {
                    callBack(success);
                }
                if (!success)
                {
                    return;
                }
                JSONClass token = jc["response"]["token"].AsObject;
                _userId = token["user_id"].AsInt;
                _internalToken = token["access_token"];

                // Runs after the token is stored, so the cached events go out with credentials
                // attached.
                CheckEventsInCache();
            }));
    }

    public void TrackEvent(string eventName)
    {
        TrackEvent(eventName, new Dictionary<string, object>());
    }

    public void TrackEvent(string eventName, Dictionary<string, object> eventParams)
    {
        // Without a token, the event is kept in PlayerPrefs instead of being sent.
        if (!IsLogin)
        {
            CacheEventToLocalStorage(eventName, eventParams);
            return;
        }

        JSONObject jo = new JSONObject();
        foreach (var keyValue in eventParams)
        {
            object val = keyValue.Value;
            jo.AddField(keyValue.Key, val);
        }
        StartCoroutine(Request(eventName, jo));
    }

    private IEnumerator Request(string path, JSONObject json, Action<string, string> callBack = null)
    {
        // Account creation goes out without credentials, because none exist until it succeeds.
        if (path != "CreateAccount")
        {
            json.AddField("access_token", _internalToken);
            json.AddField("userId", _userId);
        }

        var url = URL + path;

        var parameters = new Dictionary<string, string>();
        parameters.Add("game_id", _gameId.ToString());
        // The result looks like URL + "CreateAccount?game_id=5".
        AddParametrsToUrl(parameters, ref url);
        
        Dictionary<string, string> headers = new Dictionary<string, string>
        {
            {"Content-Type", "application/json"}
        };

        byte[] data = Encoding.UTF8.GetBytes(json.ToString());

        using (WWW www = new WWW(url, data, headers))
        {
            yield return www;

            if (callBack != null)
            {
                // On error the callback gets an empty body together with the error text.
                string result = string.Empty;
                if (www.error == null)
                {
                    result = Encoding.UTF8.GetString(www.bytes);
                }
                callBack(result, www.error);
            }
        }
    }

    private void CacheEventToLocalStorage(string eventName, Dictionary<string, object> eventParams)
    {
        var jo = new JSONObject();
        jo.AddField("event", eventName);
        var data = new JSONObject(JSONObject.Type.ARRAY);
        foreach (var keyValue in eventParams)
        {
            var param = new JSONObject();
            param.AddField("name", keyValue.Key);
            param.AddField("value", keyValue.Value);
            data.Add(param);
        }
        jo.AddField("data", data);

        // A counter key holds the number of cached events, and each event is stored under the
        // cache key plus its index. GetInt gives 0 when the counter is absent. Two cached events
        // land in AnalyticsCache0 and AnalyticsCache1 with the counter at 2.
        var evetCashCount = PlayerPrefs.GetInt(LAST_EVENT_IN_CACHE_KEY);
        PlayerPrefs.SetString(EVENTS_CACHE_KEY + evetCashCount, jo.ToString());
        PlayerPrefs.SetInt(LAST_EVENT_IN_CACHE_KEY, evetCashCount + 1);
    }

    private void CheckEventsInCache()
    {
        int evetCashCount = PlayerPrefs.GetInt(LAST_EVENT_IN_CACHE_KEY);

        if (evetCashCount == 0)
        {
            return;
        }
        for (int i = 0; i < evetCashCount; i++)
        {
            var node = JSONNode.Parse(PlayerPrefs.GetString(EVENTS_CACHE_KEY + i));
            var jc = node.AsObject;
            string eventName = jc["event"];
            var json = new JSONObject();
            for (int j = 0; j < jc["data"].Count; j++)
            {
                string paraName = jc["data"][j]["name"];
                object paraValue = jc["data"][j]["value"];
                json.AddField(paraName, paraValue);
            }
            
            // The request is only started here; the entry is deleted without waiting for the
            // response.
            StartCoroutine(Request(eventName, json));

            PlayerPrefs.DeleteKey(EVENTS_CACHE_KEY + i);
            // The counter drops on each pass and reaches 0 after the last entry. With 3 entries it
            // goes 2, 1, 0.
            PlayerPrefs.SetInt(LAST_EVENT_IN_CACHE_KEY, evetCashCount - i - 1);
        }
    }

    private static void AddParametrsToUrl(Dictionary<string, string> parameters, ref string url)
    {
        int parametrsCount = parameters.Count;
        // Pairs are joined with "&", and no "&" follows the last pair. Two parameters give
        // "?a=1&b=2".
        url += "?";
        int k = 0;
        foreach (var parameter in parameters)
        {
            url += parameter.Key + "=" + parameter.Value;
            if (k < parametrsCount - 1)
            {
                url += "&";
            }
            k++;
        }
    }
}
