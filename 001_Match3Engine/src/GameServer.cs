/*
 * The game server's client. UpdateAccountData logs the player in with the account that
 * UserAccountController reports (the device, or Facebook once the player has logged in there) and
 * keeps the session, account id, country and AB groups that the server gives back; the local
 * progress is then reconciled through the conflict resolver. While logged in, the server is
 * checked every few seconds (state.check_v2): each answer sets the server time, and its payments,
 * message counts and Match3 tournaments go to the IGameServerEventHandler hooks. The game counts
 * as online while the last call got an answer; a change is told to the hooks and to the game, and
 * once the server answers again after a call got none (the start's among them), a Facebook
 * player's progress is reconciled (OnConnectResolverBehaviour), unless the answer is a log-in's
 * that reconciles on its own (UpdateAccountData's).
 * With no session a check logs in again, so the connection comes back by itself. The sections of
 * the server's API share the one GameServerAPI and the account. Its other parts stand beside this
 * file: the reconciliation of the progress (GameServer.Resolver.cs) and the
 * offers, the offline session events and the check's payment hooks (GameServer.Shop.cs).
 */
using System;
using SimpleJSON;
using UnityEngine;

public partial class GameServer : MonoSingleton<GameServer>
{
    private const string UNAUTHORIZED_SESSION_ID = "UNAUTH";

    private readonly GameServerTimer _timer = new GameServerTimer();
    private GameServerAPI _api;
    private GameServerAccount _account;
    private PNGameServerInterface _pnInterface;
    private FBGameServerInterface _fbInterface;
    private bool _isOnline;
    private bool _isLost;
    private bool _isLoggingIn;
    private bool _isChecking;
    private float _checkInterval;
    private float _nextCheckTime;
    private string _country;
    private string[] _abGroups;

    public GameServerAccount Account
    {
        get { return _account; }
    }

    public M3TournamentsGameServerInterface M3Tournament { get; private set; }

    public SpecialEventsGameServerInterface SpecialEvents { get; private set; }

    public InviteGameServerInterface Invite { get; private set; }

    /// <summary>
    /// The player's account id on the game server, or the id of the local account until a login
    /// has been answered.
    /// </summary>
    public string GetActualId
    {
        get { return string.IsNullOrEmpty(_account.UserId) ? UserAccountController.Instance.GetActualUserId() : _account.UserId; }
    }

    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);

        _api = GameServerAPI.Instance;
        DontDestroyOnLoad(_api.gameObject);
        _account = new GameServerAccount();
        M3Tournament = new M3TournamentsGameServerInterface(_api);
        SpecialEvents = new SpecialEventsGameServerInterface(_api);
        Invite = new InviteGameServerInterface(_api);
        _pnInterface = new PNGameServerInterface(_api);
        _fbInterface = new FBGameServerInterface(_api);
        OnInit();

        _checkInterval = ConstantsNetwork.AUTO_CHECKER_DEFAULT_INTERVAL;
        LogIn(null);
    }

    partial void OnInit();

    partial void OnLoggedIn();

    private void Update()
    {
        if (_checkInterval > 0f && Time.realtimeSinceStartup >= _nextCheckTime)
        {
            CheckServerForce();
        }
    }

    /// <summary>
    /// Logs in again with the current account; onComplete runs once the server has answered or
    /// could not be reached.
    /// </summary>
    private void LogIn(Action onComplete)
    {
        UserAccountController.Instance.UpdateUserAccount();
        GameServerAuthType authType = ConstantsNetwork.FACEBOOK_AUTH.Equals(UserAccountController.Instance.GetServerAuthType())
            ? GameServerAuthType.Facebook
            : GameServerAuthType.Device;

        _isLoggingIn = true;
        _nextCheckTime = Time.realtimeSinceStartup + _checkInterval;
        var request = new GameServerPostRequest
        {
            path = ConstantsNetwork.LINK_LOGIN,
            callback = response => OnLogin(response, onComplete)
        };
        _api.Post(request, _account, authType);
    }

    private void OnLogin(GameServerResponse response, Action onComplete)
    {
        _isLoggingIn = false;
        bool loggedIn = response.status == GameServerResponseStatus.Ok && response.data != null;
        if (loggedIn)
        {
            _account.SessionId = response.data["sid"].Value;
            _account.UserId = response.data["id"].Value;
            _country = response.data["country"].Value;
            JSONArray ab = response.data["ab"].AsArray;
            _abGroups = new string[ab == null ? 0 : ab.Count];
            for (int i = 0; i < _abGroups.Length; i++)
            {
                _abGroups[i] = ab[i].Value;
            }
        }

        // The session is kept before the game hears that it is online, so its calls then go with it. A
        // log-in with onComplete is UpdateAccountData's, which reconciles on its own.
        SetOnline(response.status != GameServerResponseStatus.WWWError, onComplete == null);
        if (loggedIn)
        {
            OnLoggedIn();
            CheckServerForce();
        }

        EventHelper.SafeCall(onComplete);
    }

    /// <summary>
    /// Checks the server at once (logs in first when there is no session); later checks follow
    /// every interval.
    /// </summary>
    public void CheckServerForce()
    {
        _nextCheckTime = Time.realtimeSinceStartup + _checkInterval;
        if (!_account.IsAuthorized(GameServerAuthType.Session))
        {
            if (!_isLoggingIn)
            {
                LogIn(null);
            }
            return;
        }
        if (_isChecking)
        {
            return;
        }

        _isChecking = true;
        var request = new GameServerPostRequest<string, CheckData>
        {
            path = ConstantsNetwork.STATE_CHECK,
            callback = OnCheck
        };
        _api.Post(request, _account, GameServerAuthType.Session);
    }

    private void OnCheck(GameServerResponse<CheckData> response)
    {
        _isChecking = false;
        SetOnline(response.status != GameServerResponseStatus.WWWError);
        if (response.status != GameServerResponseStatus.Ok)
        {
            // A session the server no longer knows is dropped, so the next check logs in again.
            if (response.responseData != null && response.responseData.code == GameServerResponseStatuses.INVALID_TOKEN_ERROR_CODE)
            {
                _account.SessionId = null;
            }
            return;
        }

        CheckData checkData = response.responseData.data;
        if (checkData == null)
        {
            return;
        }
        _timer.UpdateServerTS(checkData.ts);
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnGameServerTimerUpdated());
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnCheckDataReceived(checkData));
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnM3TournamentDataReceived(checkData.m3Tournaments));
    }

    private void SetOnline(bool isOnline, bool resolveOnReturn = true)
    {
        bool isBack = isOnline && _isLost;
        _isLost = !isOnline;
        if (_isOnline != isOnline)
        {
            _isOnline = isOnline;
            EventManager.Instance.Call<IGameServerEventHandler>(x => x.ConnectionStatusChanged(isOnline));
            if (GameController.HasInstance)
            {
                GameController.Instance.RaiseEvent(new ConnectionStatusChangedGameEventArgs
                {
                    eventType = GameEventType.ConnectionStatusChanged,
                    isOnline = isOnline
                });
            }
        }
        if (isBack && resolveOnReturn && Facebook.Unity.FB.IsLoggedIn)
        {
            conflictResolver.Resolve(new OnConnectResolverBehaviour());
        }
    }

    /// <summary>
    /// Checks the server every intervalSeconds from now on.
    /// </summary>
    public void EnableAutoChecker(int intervalSeconds)
    {
        _checkInterval = intervalSeconds;
        _nextCheckTime = Time.realtimeSinceStartup + _checkInterval;
    }

    public bool IsOnline()
    {
        return _isOnline;
    }

    public GameServerTimerResult GetServerTime()
    {
        return _timer.GetCurrentServerTS();
    }

    public string GetCurrentSessionId()
    {
        return string.IsNullOrEmpty(_account.SessionId) ? UNAUTHORIZED_SESSION_ID : _account.SessionId;
    }

    public string GetCurrentCountry()
    {
        return _country;
    }

    /// <summary>
    /// The AB groups that the server put the player in; null until a login has been answered.
    /// </summary>
    public string[] GetCurrentABGroups()
    {
        return _abGroups;
    }

    /// <summary>
    /// Asks for the invitation settings; false when there is no session to ask with.
    /// </summary>
    public bool GetInvitations(GameServerCallback callback)
    {
        if (!_account.IsAuthorized(GameServerAuthType.Session))
        {
            return false;
        }

        var request = new GameServerPostRequest
        {
            path = ConstantsNetwork.INVITATIONS,
            callback = callback
        };
        _api.Post(request, _account, GameServerAuthType.Session);
        return true;
    }

    public void GetPNRewards(Action<PNRewardDTO[]> callback)
    {
        _pnInterface.GetPNRewards(callback);
    }

    public void ScheduleFBNotification(string key, int timeInSeconds)
    {
        _fbInterface.ScheduleFBNotification(key, _account, timeInSeconds);
    }

    /// <summary>
    /// Sends a session's offline events, authorized by that session; the callback gets the status
    /// of the answer.
    /// </summary>
    public void TrackOfflineEvent(GameServerOfflineEventsPack pack, Action<GameServerResponseStatus> callback)
    {
        var request = new GameServerPostRequest<GameServerOfflineEventsPack, object>
        {
            path = ConstantsNetwork.TRACK_OFFLINE,
            postData = pack,
            callback = response => callback(response.status)
        };
        _api.Post(request, pack, GameServerAuthType.Session);
    }

    /// <summary>
    /// Has the server verify a store purchase. Error: the server could not be asked (no session or
    /// no answer); Failed: the server refused the purchase; Success, or SuccessTest for a test
    /// purchase, when it accepted it.
    /// </summary>
    public void ValidatePurchase(JSONObject depositData, Action<ValidationResult> callback)
    {
        if (!_account.IsAuthorized(GameServerAuthType.Session))
        {
            callback(ValidationResult.Error);
            return;
        }

        var request = new GameServerPostRequest
        {
            path = ConstantsNetwork.TRACK_DEPOSIT,
            postData = depositData,
            callback = response =>
            {
                switch (response.status)
                {
                    case GameServerResponseStatus.Ok:
                        callback(response.data != null && response.data["test"].AsBool ? ValidationResult.SuccessTest : ValidationResult.Success);
                        break;
                    case GameServerResponseStatus.WWWError:
                        callback(ValidationResult.Error);
                        break;
                    default:
                        callback(ValidationResult.Failed);
                        break;
                }
            }
        };
        _api.Post(request, _account, GameServerAuthType.Session);
    }
}
