/*
 * Holds the names and numbers the networking code shares: operation names, URL path segments, auth
 * scheme names, timeouts, analytics event names and a server key. The few methods read the server
 * address from an environment variable or the general settings. They cache the key's UTF-8 bytes
 * and always report the platform as android. All state is static.
 */
using UnityEngine;
using System;
using System.Text;

public static class ConstantsNetwork
{
    /// <summary>
    /// Ends in "op=", so an operation name added after it, such as state.load, becomes the value of
    /// the op query parameter.
    /// </summary>
    public const string ADD_API_REQUEST = "api/?op=";
    public const string BUNDLES = "bundles";
    public const string GET_SAVES = "state.load";
    public const string UPLOAD_SAVES = "state.save";
    public const string STATE_CHECK  = "state.check_v2";

    public const string BUNDLES_LOAD = "bundles/";
    public const string BUNDLES_PATH      = "v2-bundles/";
    public const string BUNDLES_LOAD_NEW_API = "bundles_v2/";

    public const string NEW_API_REQUEST = "v2/";

#pragma warning disable CS0618 // ConstantsNetwork.SPECIAL_OFFERS' is obsolete: 'Use SPECIAL_OFFERS_WITH_SEGMENTS instead'
    [Obsolete("Use SPECIAL_OFFERS_WITH_SEGMENTS instead", true)]
    public const string SPECIAL_OFFERS = "offers";
#pragma warning restore CS0618 // ConstantsNetwork.SPECIAL_OFFERS' is obsolete: 'Use SPECIAL_OFFERS_WITH_SEGMENTS instead'
    public const string SPECIAL_OFFERS_WITH_SEGMENTS = "offers.list";
    public const string VERSIONS = "versions";
    public const string ADVERTISING = "advertising";
    public const string EVENTS = "events.list.authorize";
    public const string EVENTS_CALENDAR = "events.calendar";
    public const string DAILY_CHALLENGES = "challenges.list";
    public const string INVITATIONS = "invitations";
    public const string PN_REWARDS = "pnrewards";
    public const string FB_NOTIFICATIONS         = "notifications.enqueue";
    public const string LINK_LOGIN      = "link.login";
    public const string LINK_SERVICE      = "link.service";
    public const string TRACK_EVENT      = "track";
    public const string TRACK_DEPOSIT      = "purchase.verification";
    public const string TRACK_OFFLINE      = "track.offline";

    public const string GIFTS_INCOMING = "gifts_v2.list";
    public const string SUBSCRIPTION_GET = "subscription.get";
    public const string GIFTS_SEND = "gifts_v2.send";
    public const string GIFTS_ACCEPT = "gifts_v2.accept";

    public const string FINISH_TOURNAMENT        = "tournament.finish";
    public const string GET_TOURNAMENT_LEADEARBOARD = "tournament.lb";
    public const string GET_TOURNAMENT_LEADEARBOARD_BY_KEY = "tournament.lb-by-key";
    public const string POST_TOURNAMENT_SCORE_V2 = "tournament.score_v2";
    public const string GET_TOURNAMENT_LIST_V2 = "tournament.list_v2";

    public const string IFRIENDS_CONNECT         = "ifriends.connect";
    public const string IFRIENDS_CONNECT_BY_IP         = "ifriends.connect_by_ip";
    public const string GET_FRIENDS_LIST         = "ifriends.list";
    public const string IFRIENDS_ACCEPT          = "ifriends.accept";
    public const string IFRIENDS_CONNECT_BY_FBID = "ifriends.connect_by_fbids";
    public const string IFRIENDS_REMOVE_ALL_FRIENDS = "ifriends.debug.remove_all_friends";
    public const string IFRIENDS_REMOVE_FRIEND = "ifriends.remove";

    public const int AUTO_CHECKER_DEFAULT_INTERVAL = 20;

    public const int MAX_SERVER_TIME_SPAN = 40;

    public const string FACEBOOK_AUTH = "Facebook";
    public const string BEARER_AUTH = "Bearer";
    public const string SESSION_AUTH = "Session";

    public const string TIMEOUT_ERROR = "Timeout error";

    public const float CHECK_TIMEOUT_TIME = 104f; // 26 sec * 4
    public const int CACHE_DOWNLOAD_RESPONCE_CODE = -200;

    public const float GS_TIMEOUT = 4f;

    public const int MIN_FRAME_COUNT = 5;

    /// <summary>
    /// Names of the load and level milestones reported as events. They are grouped in their own
    /// class, apart from the operation names above.
    /// </summary>
    public static class IEVENTS
    {
        public const string OPEN = "open";
        public const string GAME_LOAD_START = "gameLoadStart";
        public const string GAME_PROMISE1_LOADED = "promise1Loaded";
        public const string GAME_LOADPROGRESS = "progress";
        public const string GAME_FULLRESET = "FullReset";
        public const string GM_RESET_POINT = "gmResetPoint";
        public const string BUNDLES_START = "bundlesStart";
        public const string BUNDLES_END = "bundlesEnd";
        public const string SCENE_LOADED = "sceneLoaded";
        public const string MAIN_SCENE_OPENED = "mainSceneOpened";
        public const string LEVEL_START = "level_start";
        public const string LEVEL_COMPLETED = "level_completed";
        public const string LEVEL_FAILED = "level_failed";
    }

    public const string I_EVENT = "i-event";

    public const string SKILL_CREATE = "skill/create";

    /// <summary>
    /// Read only through GetServerKeyBytes, which returns it as UTF-8 bytes.
    /// </summary>
    private const string SKEY = "YOUR_SERVER_KEY";

    private static byte[] _sKeyBytes;
    /// <summary>
    /// Encodes the key on the first call and caches the result. Later calls return the same array
    /// instance, so every caller shares it, and a change made through one reference shows up for
    /// all later callers.
    /// </summary>
    public static byte[] GetServerKeyBytes()
    {
        if (_sKeyBytes == null)
        {
            _sKeyBytes = Encoding.UTF8.GetBytes(SKEY);
        }
        return _sKeyBytes;
    }

    /// <summary>
    /// GAME_SERVER_URL, when set, names the game server in place of the settings' address.
    /// </summary>
    public static string GetBaseURL()
    {
        // A variable that is unset or set to an empty string counts as absent. In that case the
        // address comes from the general settings. Any other value is returned as it stands.
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        return string.IsNullOrEmpty(url) ? ResourceManager.GetGeneralSettings().GetBaseURL() : url;
    }

    /// <summary>
    /// Returns "android" whatever platform the game actually runs on. GetPlatformType does the
    /// same.
    /// </summary>
    public static string GetBundleType()
    {
        return "android";
    }

    public static string GetPlatformType()
    {
        return "android";
    }
}
