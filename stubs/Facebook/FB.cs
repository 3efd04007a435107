// Stand-in for the Facebook SDK's FB: init, login and logout, graph calls, app requests and app events.
// Login answers as the GAME_SIGNIN setting says: "ok" logs in as a test user, anything else (or unset)
// is a cancelled login. While logged in, the graph answers the user's name, permissions (those the login
// granted) and friends: the friends that the GAME_FB_FRIENDS setting lists ("id:Name,id:Name", none when
// unset). Other graph calls and app requests reach no network: they answer with an error.
// As the SDK keeps its token on the device, a login is kept in PlayerPrefs (its permissions) until the
// logout, and Init logs in with it again at the next start while GAME_SIGNIN is "ok" (else the service
// refuses it, as it refuses a login).
// Every callback is raised during the next frame, on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public static class FB
    {
        private const string NoNetwork = "no network";
        private const string KeptLogin = "FB.KeptLogin";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null)
        {
            Debug.Log("FB.Init");
            MainThread.Post(() =>
            {
                IsInitialized = true;
                if (AccessToken.CurrentAccessToken == null && PlayerPrefs.HasKey(KeptLogin) && Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok")
                    AccessToken.CurrentAccessToken = TestUserToken(PlayerPrefs.GetString(KeptLogin).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList());
                if (onInitComplete != null) onInitComplete();
            });
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        private static AccessToken TestUserToken(List<string> permissions)
        {
            return new AccessToken("test-facebook-token", "test-user", DateTime.Now.AddDays(60), permissions);
        }

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var asked = permissions == null ? new List<string>() : permissions.ToList();
            MainThread.Post(() =>
            {
                var result = new FacebookResult();
                if (Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok")
                {
                    var granted = AccessToken.CurrentAccessToken == null ? new List<string>() : AccessToken.CurrentAccessToken.Permissions.ToList();
                    granted.AddRange(asked.Where(p => !granted.Contains(p)));
                    AccessToken.CurrentAccessToken = TestUserToken(granted);
                    PlayerPrefs.SetString(KeptLogin, string.Join(",", granted));
                    result.AccessToken = AccessToken.CurrentAccessToken;
                    result.RawResult = "{\"access_token\":\"test-facebook-token\",\"user_id\":\"test-user\"}";
                    Debug.Log("FB login: logged in as test-user");
                }
                else
                {
                    result.Cancelled = true;
                    result.RawResult = "{\"cancelled\":true}";
                    Debug.Log("FB login: cancelled");
                }
                result.ResultDictionary = new Dictionary<string, object>();
                if (callback != null) callback(result);
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            PlayerPrefs.DeleteKey(KeptLogin);
            Debug.Log("FB.LogOut");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Dictionary<string, object> answer = IsLoggedIn ? Graph(query.TrimStart('/')) : null;
            Debug.Log("FB.API " + method + " " + query + (answer == null ? ": no network" : ""));
            MainThread.Post(() =>
            {
                if (callback == null) return;
                if (answer == null) callback(ErrorResult());
                else callback(new FacebookResult { ResultDictionary = answer, RawResult = Newtonsoft.Json.JsonConvert.SerializeObject(answer) });
            });
        }

        // The graph's answer about the logged-in user, or null where the stand-in has none.
        private static Dictionary<string, object> Graph(string query)
        {
            if (query.StartsWith("me?fields=name"))
                return new Dictionary<string, object> { { "id", AccessToken.CurrentAccessToken.UserId }, { "name", "Test User" } };
            if (query.StartsWith("me/permissions"))
                return Data(AccessToken.CurrentAccessToken.Permissions.Select(p => (object)new Dictionary<string, object> { { "permission", p }, { "status", "granted" } }));
            if (!query.StartsWith("me/friends")) return null;
            string friends = Environment.GetEnvironmentVariable("GAME_FB_FRIENDS") ?? "";
            return Data(friends.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(new[] { ':' }, 2)).Select(f => (object)new Dictionary<string, object>
            {
                { "id", f[0].Trim() },
                { "name", f.Length > 1 ? f[1].Trim() : f[0].Trim() },
                { "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + f[0].Trim() + "/picture" }, { "is_silhouette", false } } } } }
            }));
        }

        private static Dictionary<string, object> Data(IEnumerable<object> items)
        {
            return new Dictionary<string, object> { { "data", items.ToList() } };
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            API(query, method, callback, (IDictionary<string, string>)null);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("FB.AppRequest \"" + message + "\" to " + (to == null ? 0 : to.Count()) + " friends: no network");
            MainThread.Post(() =>
            {
                var result = ErrorResult();
                result.Cancelled = true;
                if (callback != null) callback(result);
            });
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string text = "FB.LogAppEvent " + logEvent;
            if (valueToSum.HasValue) text += " value " + valueToSum.Value;
            if (parameters != null && parameters.Count > 0)
                text += " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}";
            Debug.Log(text);
        }

        // A result that says the call could not reach Facebook.
        private static FacebookResult ErrorResult()
        {
            var result = new FacebookResult();
            result.Error = NoNetwork;
            result.RawResult = "{\"error\":{\"message\":\"" + NoNetwork + "\"}}";
            result.ResultDictionary = new Dictionary<string, object>
            {
                { "error", new Dictionary<string, object> { { "message", NoNetwork } } }
            };
            return result;
        }
    }
}
