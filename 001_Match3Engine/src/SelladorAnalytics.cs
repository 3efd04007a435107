using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class SelladorAnalytics : MonoBehaviour
{
    private static SelladorAnalytics instance;
    private string user_id, access_token;

    public enum UpdateVersion {
		NOT_REQUIRED,
		RECOMMEND,
		CRTITICAL
	}

	public delegate void SelladorEvent(UpdateVersion code);

    public static SelladorAnalytics Instance
    {
        get
        {
            return instance;
        }
    }

	public static event SelladorEvent onGameUpdateRequired;

    [Tooltip("Use DEBUG mode for Editor's log.")]
    public Mode MODE;

    //Maybe you don't need to change this(!)
    public string SERVER_PATH = "https://api.analytics.example/method/";
    
	//Using for reports through public dashboard
	[Tooltip("Use -1 for test server")]
	public int GAME_ID = -1;

	public enum Mode
    {
        Debug, Release
    }

    public enum Method { 
        CreateAccount, OnUserActive, OnLevelStart, OnLevelEnd, OnItemPurchased, OnItemPurchasedWithValidation, OnItemUsed, InsertUserBonus, InsertUserCheat, OnQuestCompleted, OnBuildUpSpeed, 
        OnUserRateApp, OnUserInviteFriends, OnUserLivesAction, OnUserLivesReaction, OnBuildingCustomized, OnPnReaction, UpdateUserInfo, OnUserSNConnect, OnUserSNDisconnect, SetUserPnToken, OnSubscribe,
        SetMapData, DeleteMapData, GetMapData, SystemInfo, SocialLogin, EditorLevelSave, SaveState, LoadState, OnErrorSDK, OnError, OpenTicket
    }

    private enum Errors
	{
		INVALID_ACCESS_TOKEN = 403
	}

    private UTF8Encoding encoding = new UTF8Encoding();
    private Dictionary<string, string> headers = new Dictionary<string, string>(); 

    [SerializeField] public bool SEND_SDK_ERRORS;
    [SerializeField] public bool SEND_GAME_ERRORS;

    public enum SNTypeEnum
    {
        UNDEFINED = -1,
        MOBILE_ANDROID = 1,
        MOBILE_IPHONE = 2,
        FACEBOOK = 3,
        VK = 4
    }

	public enum ClientTypeEnum
    {
        UNDEFINED = -1,
        WEB = 1,
        IPHONE = 2,
        ANDROID = 3
    }

    public enum PnType
    {
        UNDEFINED = -1,
        GCM = 1,
        IPHONE = 2
    }

    public enum BonusType
    {
        UNDEFINED = -1,
        SOFT = 1,
        HARD = 2,
        OTHER = 3
    }

    private readonly string SYSINFO = "__SELLADOR_ANALYTICS__sysInfo";
    private readonly string PROFILEID = "__SELLADOR_ANALYTICS__snUserId";
    private readonly string SDK_VERSION = "0.0.14";

    private bool isReady;
    private List<DelayedRequest> waitLine = new List<DelayedRequest>();
    private DelayedRequest socialLoginRequest;

    private class DelayedRequest
    {
        public JSONObject param;
        public Method type;
        public Action<WWW> callback;
    }

    public enum SnType
    {
        UNDEFINED = -1,
        YOUTUBE = 1,
        INSTAGRAM = 2,
        FACEBOOK = 3,
        VK = 4,
        TW = 5
    }


    void Awake()
    {
        if (null != instance && this != instance)
        {
            DestroyImmediate(gameObject);
            return;
        }        
        instance = this;
        DontDestroyOnLoad(gameObject);
        
        trace("Sellador Lab AnalyticsSDK version: " + SDK_VERSION);

        headers.Add("Content-Type", "application/json");
        Application.logMessageReceived += ApplicationOnLogMessageReceived;
        Invoke("CheckInLine", 1.0f);
    }

    private LogsReport _logsTmpReport;

    private void ApplicationOnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        if(type == LogType.Log || type == LogType.Assert)
            return;
        
        _logsTmpReport = new LogsReport();
        _logsTmpReport.DayTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        _logsTmpReport.DeviceModel = SystemInfo.deviceModel;
        _logsTmpReport.Condition = condition;
        _logsTmpReport.Type = type.ToString();
		UnityEngine.Debug.Log("En" + type + "message:" + JsonUtility.ToJson(_logsTmpReport, true));

        if (string.IsNullOrEmpty(stackTrace))
        {
            SendGameError(type + ":" + condition);
        }
        else
        {
            SendGameError(string.Format("{0}:{1} (STACK TRACE: {2})", type, condition, stackTrace));
        }
        
    }

    void OnApplicationQuit()
    {
        Application.logMessageReceived -= ApplicationOnLogMessageReceived;
    }


    private string cachedAndroidId;

    public string GetAndroidID()
    {
        if (cachedAndroidId != null)
            return cachedAndroidId;
		using (AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	    using (AndroidJavaObject currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity"))
 
	    using (AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver"))
	    using (AndroidJavaClass settingsSecure = new AndroidJavaClass("android.provider.Settings$Secure"))
	    return cachedAndroidId = settingsSecure.CallStatic<string>("getString", contentResolver, "android_id");
    }

    public string profileID {
        get {
            return PlayerPrefs.GetString(PROFILEID, string.Empty);
        }
    }

    /*
     * PUSH
    */

    public void SetUserPnToken(string pnToken, Action<WWW> callbackData = null)
    {
        var pnType = PnType.UNDEFINED;
        #if UNITY_ANDROID
        pnType = PnType.GCM;
        #elif UNITY_IOS
        pnType = PnType.IPHONE;
        #endif
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("pnType", (int)pnType);
        param.AddField("pnToken", pnToken);
        Request(param, Method.SetUserPnToken, callbackData);
    }



    public void CreateAccount(Action<WWW> callbackData = null)
    {
        string profileId = PlayerPrefs.GetString(PROFILEID, string.Empty);

        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("profileId", profileId);
        Request(obj, Method.CreateAccount, callbackData);
    }

    public void CreateAccount(string deepLink, Action<WWW> callbackData = null)
    {
        string profileId = PlayerPrefs.GetString(PROFILEID, string.Empty);

        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("profileId", profileId);
        obj.AddField("deepLink", deepLink);
        Request(obj, Method.CreateAccount, callbackData);
    }

    public void OnUserSNConnect(SNTypeEnum connectedSNType, string userId, Action<WWW> callbackData = null)
    {
        var obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("connectedSNType", (int)connectedSNType);
        obj.AddField("connectedSNUserId", userId);
        Request(obj, Method.OnUserSNConnect, callbackData);

    }

    public void OnUserSNDisconnect( Action<WWW> callbackData = null)
    {
        var obj = new JSONObject(JSONObject.Type.OBJECT);
        Request(obj, Method.OnUserSNDisconnect, callbackData);

    }

    public void OnSystemInfo(Action<WWW> callbackData = null)
    {
        if (PlayerPrefs.GetInt(SYSINFO, 0) == 0)
        {
            PlayerPrefs.SetInt(SYSINFO, 1);
            PlayerPrefs.Save();
            JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
            obj.AddField("deviceModel", SystemInfo.deviceModel);
            obj.AddField("deviceName", SystemInfo.deviceName);
            obj.AddField("deviceType", (int)SystemInfo.deviceType);
            obj.AddField("operatingSystem", SystemInfo.operatingSystem);
            obj.AddField("systemMemorySize", SystemInfo.systemMemorySize);
            obj.AddField("unityVersion", Application.unityVersion);
            obj.AddField("platform", (int)Application.platform);
            obj.AddField("graphicsDeviceType", (int)SystemInfo.graphicsDeviceType);
            obj.AddField("graphicsDeviceName", SystemInfo.graphicsDeviceName);

            string androidId = string.Empty;

            #if UNITY_ANDROID
            androidId = GetAndroidID();
            #endif

            obj.AddField("deviceid", androidId);
            Request(obj, Method.SystemInfo, callbackData);
        }
    }

    public void SocialLogin(SnType connectedSNType, string authToken, Action<WWW> callbackData = null)
    {
        var obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("snType", (int)connectedSNType);
        obj.AddField("authToken", authToken);
        Request(obj, Method.SocialLogin, callbackData);
    }

    public void OpenTicket(string message, Action<WWW> callbackData = null)
    {
        var obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("message", message);
        obj.AddField("profileId", profileID);
        obj.AddField("deviceModel", SystemInfo.deviceModel);
        obj.AddField("deviceName", SystemInfo.deviceName);
        obj.AddField("deviceType", (int)SystemInfo.deviceType);
        obj.AddField("operatingSystem", SystemInfo.operatingSystem);
        obj.AddField("systemMemorySize", SystemInfo.systemMemorySize);
        obj.AddField("unityVersion", Application.unityVersion);
        obj.AddField("platform", (int)Application.platform);
        obj.AddField("graphicsDeviceType", (int)SystemInfo.graphicsDeviceType);
        obj.AddField("graphicsDeviceName", SystemInfo.graphicsDeviceName);
        string androidId = string.Empty;
        #if UNITY_ANDROID
        androidId = GetAndroidID();
        #endif
        Request(obj, Method.OpenTicket, callbackData);
    }

    private string activeUserLastTime
    {
        get
        {
            return PlayerPrefs.GetString("activeUserLastTime", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("activeUserLastTime", value);
            PlayerPrefs.Save();
        }
    }

    private bool CheckActiveUserValid()
    {
        var lastDayActiveString = activeUserLastTime;
        var now = DateTime.Now;
        DateTime lastDayActive = !String.IsNullOrEmpty(lastDayActiveString) 
            ? DateTime.Parse(lastDayActiveString) : DateTime.MinValue;
        return (now.Year != lastDayActive.Year || now.DayOfYear != lastDayActive.DayOfYear);
    }

    public void OnUserActive(Action<WWW> callbackData = null)
    {
        if(CheckActiveUserValid())
        {
            activeUserLastTime = DateTime.Now.ToString();
            JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
            obj.AddField("snUserId", user_id);
            Request(obj, Method.OnUserActive, callbackData);
        }
        else
        {
            trace("[OnUserActive] User is active already");
        }
    }

    public void OnLevelStart(int levelId, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("levelId", levelId);
        Request(obj, Method.OnLevelStart, callbackData);
    }

    public void OnLevelEnd(int levelId, bool won, int movesLeft, int duration, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("levelId", levelId);
        obj.AddField("won", won);
        obj.AddField("movesLeft", movesLeft);
        obj.AddField("duration", duration);
        Request(obj, Method.OnLevelEnd, callbackData);
    }

    public void OnLevelEnd(int levelId, bool won, int movesLeft, int duration, int avg, int fuuu, bool nwa, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("levelId", levelId);
        obj.AddField("won", won);
        obj.AddField("movesLeft", movesLeft);
        obj.AddField("duration", duration);
        obj.AddField("avg", avg);
        obj.AddField("fuuu", fuuu);
        obj.AddField("nwa", nwa);
        Request(obj, Method.OnLevelEnd, callbackData);
    }

    public void OnLevelEnd(int levelId, bool won, int movesLeft, int duration, int avg, int fuuu, bool nwa,
        LevelEndAnalyticsData data, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("levelId", levelId);
        obj.AddField("won", won);
        obj.AddField("movesLeft", movesLeft);
        obj.AddField("duration", duration);
        obj.AddField("avg", avg);
        obj.AddField("fuuu", fuuu);
        obj.AddField("nwa", nwa);
        if(data.isTimerSession)
        {
            obj.AddField("timeTotal", data.timeTotal);
            obj.AddField("timeSpent", data.timeSpent);
            obj.AddField("addTimeSpent", data.addTimeSpent);
        }
        else
        {
            obj.AddField("movesTotal", data.movesTotal);
            obj.AddField("movesSpent", data.movesSpent);
            obj.AddField("addMovesSpent", data.addMovesSpent);
        }
        
        Request(obj, Method.OnLevelEnd, callbackData);
    }

    public void OnItemPurchased(string itemName, float itemPrice, int levelId, bool hardCurrency, int coinsAfterBuy, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("itemName", itemName);
        obj.AddField("itemPrice", itemPrice);
        obj.AddField("levelId", levelId);
        obj.AddField("hardCurrency", hardCurrency);
        obj.AddField("coinsAfterBuy", coinsAfterBuy);
        Request(obj, Method.OnItemPurchased, callbackData);
    }

    public void OnItemPurchasedWithValidation(SNTypeEnum snType, bool testing, string receipt, string itemName, float itemPrice, int levelId, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);

        obj.AddField("snType", (int)snType);
        obj.AddField("testing", testing);
        obj.AddField("receipt", receipt);
        obj.AddField("itemName", itemName);
        obj.AddField("itemPrice", itemPrice);
        obj.AddField("levelId", levelId);
        Request(obj, Method.OnItemPurchasedWithValidation, callbackData);
     }

    public void OnItemUsed(string itemName, int levelId, int beforeUsingCount, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("itemName", itemName);
        obj.AddField("levelId", levelId);
        obj.AddField("beforeUsingCount", beforeUsingCount);

        Request(obj, Method.OnItemUsed, callbackData);
    }

    public void InsertUserBonus(BonusType bonusType, int amount, string description, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("type", (int)bonusType);
        obj.AddField("amount", amount);
        obj.AddField("description", description);

        Request(obj, Method.InsertUserBonus, callbackData);
    }

    public void InsertUserCheat(string description, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("description", description);

        Request(obj, Method.InsertUserCheat, callbackData);
    }

    public void OnQuestCompleted(string questId, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("questId", questId);

        Request(obj, Method.OnQuestCompleted, callbackData);
    }

    public void OnBuildUpSpeed(string questId, int timeTotal, int timeWhenSpeedUpHappened, int coinsSpent, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("questId", questId);
        obj.AddField("timeTotal", timeTotal);
        obj.AddField("timeWhenSpeedUpHappened", timeWhenSpeedUpHappened);
        obj.AddField("coinsSpent", coinsSpent);

        Request(obj, Method.OnBuildUpSpeed, callbackData);
    }

    public void OnBuildingCustomized(string buildingId, string skinId, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("buildingId", buildingId);
        obj.AddField("skinId", skinId);

        Request(obj, Method.OnBuildingCustomized, callbackData);
    }

    public void OnUserRateApp(Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        Request(obj, Method.OnUserRateApp, callbackData);
    }

    public void OnUserInviteFriends(Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        Request(obj, Method.OnUserInviteFriends, callbackData);
    }

    public void OnUserLivesAction(bool isSend, int amount, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("isSend", isSend);
        obj.AddField("amount", amount);
        Request(obj, Method.OnUserLivesAction, callbackData);
    }

    public void OnUserLivesReaction(Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        Request(obj, Method.OnUserLivesReaction, callbackData);
    }

    public void OnPnReaction(bool pushTriggered, int pushType, int pushMessageId, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("pushTriggered", pushTriggered);
        obj.AddField("pushType", pushType);
        obj.AddField("pushMessageId", pushMessageId);
        Request(obj, Method.OnPnReaction, callbackData);
    }

    public void UpdateUserInfo(string imageUrl, string name, string email, int score, int lives, int softCurrency, int hardCurrency, int energy, Action<WWW> callbackData = null)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("imageUrl", imageUrl);
        obj.AddField("name", name);
        obj.AddField("email", email);
        obj.AddField("score", score);
        obj.AddField("lives", lives);
        obj.AddField("softCurrency", softCurrency);
        obj.AddField("hardCurrency", hardCurrency);
        obj.AddField("energy", energy);
        Request(obj, Method.UpdateUserInfo, callbackData);
    }

    public void OnSubscribe(SnType snType, Action<WWW> callbackData = null)
    {
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("snType", (int)snType);
        Request(param, Method.OnSubscribe, callbackData);
    }

	//Save state
	public void SaveState(string gameState, Action<WWW> callbackData = null)
	{
		var param = new JSONObject(JSONObject.Type.OBJECT);
		
		byte[] toEncodeAsBytes = Encoding.UTF8.GetBytes(gameState);
		param.AddField("gameState", Convert.ToBase64String(toEncodeAsBytes));

		Request(param, Method.SaveState, callbackData);
	}

	public void LoadState(string friendId = "", Action<WWW> callbackData = null)
	{
		var param = new JSONObject(JSONObject.Type.OBJECT);
		param.AddField("friendId", friendId);
		Request(param, Method.LoadState, callbackData);
	}

    public void EditorLevelSave(int levelId, string levelData, Action<WWW> callbackData = null)
    {
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("levelId", levelId);
        param.AddField("levelData", levelData);
        Request(param, Method.EditorLevelSave, callbackData);
    }

    public void SetMapData(int x, int y, int objectId, string name, string m, Action<WWW> callbackData = null)
    {
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("x", x);
        param.AddField("y", y);
        param.AddField("objectId", objectId);
        param.AddField("name", name);
        param.AddField("m", m);
        Request(param, Method.SetMapData, callbackData);
    }

    public void DeleteMapData(int objectId, Action<WWW> callbackData = null)
    {
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("objectId", objectId);
        Request(param, Method.DeleteMapData, callbackData);
    }

    public void GetMapData(string friend, Action<WWW> callbackData = null)
    {
        var param = new JSONObject(JSONObject.Type.OBJECT);
        param.AddField("friend", friend);
        Request(param, Method.GetMapData, callbackData);
    }

    public void SendSDKError(string value, Action<WWW> callbackData = null)
    {
        if (SEND_SDK_ERRORS)
        {
            var param = new JSONObject(JSONObject.Type.OBJECT);
            param.AddField("value", value);
            Request(param, Method.OnErrorSDK, callbackData);
        }
    }

    public void SendGameError(string value, Action<WWW> callbackData = null)
    {
        if (SEND_GAME_ERRORS)
        {
            var param = new JSONObject(JSONObject.Type.OBJECT);
            var str = value.Replace("\"", string.Empty);
            param.AddField("value", str);
            Request(param, Method.OnError, callbackData);
        }
    }

    private void Request(JSONObject param, Method type, Action<WWW> callbackData = null)
    {
        trace("REQUEST --------->>>", type.ToString(), param.ToString());

        if (type != Method.CreateAccount && type != Method.SocialLogin && type != Method.OnUserSNConnect && !isReady)
        {
            DelayedRequest delayed = new DelayedRequest();
            delayed.param = param;
            delayed.type = type;
            delayed.callback = callbackData;
            waitLine.Add(delayed);
            trace("add to waitline", type);
            return;
        }

        if (type == Method.SocialLogin)
        {
            socialLoginRequest = new DelayedRequest();
            socialLoginRequest.param = param;
            socialLoginRequest.type = type;
        }

        byte[] bytes = encoding.GetBytes(param.ToString());
        string androidId = string.Empty;
        ClientTypeEnum tmpEnum = ClientTypeEnum.UNDEFINED;
        #if UNITY_ANDROID
        tmpEnum = ClientTypeEnum.ANDROID;
        androidId = GetAndroidID();
        #endif
        
        WWW www = new WWW(SERVER_PATH + type.ToString() + "?game_id=" + GAME_ID + "&sdk=" + SDK_VERSION + "&v=" + UnityEngine.Application.version + "&deviceid=" + androidId + "&langCode=" + Application.systemLanguage.ToString() + "&clientType=" +
            (int)tmpEnum + "&access_token=" + access_token, bytes, headers);

        trace(HideToken(www.url));
        
        StartCoroutine(POST(www, (bool done) =>
        {
            Response(type, www, done);
            if (callbackData != null)
            {
                callbackData(www);
            }
        }));
    }

    private void CheckInvalidToken(JSONObject obj, Method type)
    {
        if (type != Method.CreateAccount && obj != null && obj.HasField("error") && obj.GetField("error").HasField("error_code")
            && (int)obj.GetField("error").GetField("error_code").n == (int)Errors.INVALID_ACCESS_TOKEN)
        {
            trace("INVALID_ACCESS_TOKEN");
            CreateAccount();
            isReady = false;
        }
    }

    private string HideToken(string url)
    {
        if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(access_token))
            return url;
        return url.Replace(access_token, "***");
    }

    private void CheckInLine()
    {
        if (waitLine.Count > 0)
        {
            var req = waitLine[0];
            trace("CheckInLine, trying send delayed request...", req.type);
            Request(req.param, req.type, req.callback);
            waitLine.RemoveAt(0);
        }
        Invoke("CheckInLine", 5);
    }

    void accessData(JSONObject obj)
    {
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = (string)obj.keys[i];
                    JSONObject j = (JSONObject)obj.list[i];
                    Debug.Log(key);
                    accessData(j);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    accessData(j);
                }
                break;
            case JSONObject.Type.STRING:
                Debug.Log(obj.str);
                break;
            case JSONObject.Type.NUMBER:
                Debug.Log(obj.n);
                break;
            case JSONObject.Type.BOOL:
                Debug.Log(obj.b);
                break;
            case JSONObject.Type.NULL:
                Debug.Log("NULL");
                break;

        }
    }

    void Response(Method type, WWW www, bool done)
    {
        trace("RESPONSE <<<---------", type.ToString());
        trace(HideToken(www.url));
        trace(www.text);
        try
        {
            JSONObject obj = new JSONObject(www.text, -2, false, false);

            //Response
            if (www.error == null)
            {

                if (obj != null && obj.HasField("success") && bool.Parse(obj.GetField("success").ToString()))
                {
                    var dicObj = new Dictionary<string, JSONObject>();
                    for (int i = 0; i < obj.list.Count; i++)
                    {
                        string key = (string)obj.keys[i];

                        JSONObject j = (JSONObject)obj.list[i];
                        dicObj.Add(key, j);

                        if (key == "update")
                        {
                            switch ((int)j["require"].n)
                            {
                                case 1: if (onGameUpdateRequired != null) onGameUpdateRequired(UpdateVersion.RECOMMEND);
                                    break;
                                case 2: if (onGameUpdateRequired != null) onGameUpdateRequired(UpdateVersion.CRTITICAL);
                                    break;
                            }
                        }
                    }

                    switch (type)
                    {
                        case Method.CreateAccount:
                        case Method.OnUserSNConnect:
                        case Method.SocialLogin:
                            {
                                JSONObject JO = dicObj["response"];
                                Dictionary<string, JSONObject> dicResp = new Dictionary<string, JSONObject>();
                                for (int i = 0; i < JO.list.Count; i++)
                                {
                                    string key = (string)JO.keys[i];
                                    JSONObject j = (JSONObject)JO.list[i];
                                    dicResp.Add(key, j);
                                }

                                JSONObject JOResp = dicResp["token"];
                                access_token = JOResp["access_token"].str;
                                user_id = JOResp["user_id"].str;

                                string snUserId = JOResp["snUserId"].str;

                                trace("access_token", string.IsNullOrEmpty(access_token) ? "empty" : "received");
                                trace("user_id", user_id);
                                if (!string.IsNullOrEmpty(snUserId)) {
                                    PlayerPrefs.SetString(PROFILEID, snUserId);
                                    PlayerPrefs.Save();
                                    trace("user_id saved", PlayerPrefs.GetString(PROFILEID));
                                }
                                OnSystemInfo();
                                isReady = true;
                                break;
                            }
             
                        default: break;
                    }
                }
                else
                {
                    trace("token is wrong, maybe");
                    if (type != Method.OnErrorSDK)
                        SendSDKError(www.text);
                    CheckInvalidToken(obj, type);
                }
                CheckInLine();
            }
            else
            {
                trace("RESPONSE IS WRONG:", www.text);
                CheckInvalidToken(obj, type);
                if (type != Method.OnErrorSDK)
                SendSDKError(www.text);              
            }
        }
        catch (Exception e)
        {
            //Trying resend with new access_token
            if (type != Method.OnErrorSDK)
            SendSDKError(e.ToString() + "|" + www.text);
            try
            {
                JSONObject obj = new JSONObject(www.text, -2, false, false);
                Dictionary<string, JSONObject> dicObj = new Dictionary<string, JSONObject>();
                for (int i = 0; i < obj.list.Count; i++)
                {
                    string key = (string)obj.keys[i];

                    JSONObject j = (JSONObject)obj.list[i];
                    dicObj.Add(key, j);
                }

                JSONObject JOError = dicObj["error"];
                int err_code = (int)JOError["error_code"].n;
                if (err_code == (int)Errors.INVALID_ACCESS_TOKEN)
                {
                    trace("INVALID_ACCESS_TOKEN");
					if (type != Method.OnErrorSDK)
					SendSDKError(www.text);
                    CreateAccount();
                    isReady = false;
                }
                trace("RESPONSE IS WRONG:", e);
                if (type != Method.OnErrorSDK)
                SendSDKError(e.ToString() + "|" + www.text);
            }
            catch (Exception e2)
            {
                trace("RESPONSE IS WRONG:", e2);
				if (type != Method.OnErrorSDK)
				SendSDKError(e2.ToString() + "|" + www.text);
            }
        }
    }

    public IEnumerator POST(WWW www, Action<bool> done)
    {
        yield return www;
        // check for errors
        if (www.error != null)
        {
            done(false);
        }
        else
        {
            done(true);
        }
    }

    public void trace(params object[] a) {
	if (MODE == Mode.Debug)
	{
	    string str = "[JALDATOR] " + a[0].ToString();
	    for (int i = 1; i < a.Length; i++) {
		str += " ";
		if (a[i] != null)
		    str += a[i].ToString();
		else
		    str += "null";
	    }
	    UnityEngine.Debug.Log(str);
	}
    }
}
