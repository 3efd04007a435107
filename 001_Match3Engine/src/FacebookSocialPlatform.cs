/*
 * Connects the game to Facebook: it initialises the SDK, runs login and logout, caches friends,
 * invitable friends and their pictures, and sends invites and life requests. A login goes through
 * three steps. LoginToFbWithInternetChecking checks the connection, LoginToFb asks for read
 * permissions, and FacebookOnLogin grants any coin reward, loads friends, raises OnFbLogin and
 * runs the pending _internalFbLoginCallBack. Graph queries go through GraphAPIRequester, and their
 * callbacks parse the JSON into FBFriend lists, then call the single stored caller callback once
 * and clear it. Recipient lists go out in batches of MAX_RECIPIENTS, and each batch is sent from
 * the previous batch's result.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine;

#endregion

public class FacebookSocialPlatform : ISocialPlatform, ISFBFriends
{
    /// <summary>
    /// Chosen by the caller of LoginToFbWithInternetChecking. RewardedCoins makes the next
    /// successful login add the configured coin reward and open the reward dialog, after which the
    /// type goes back to None.
    /// </summary>
    public enum FbLoginRewardedType
    {
        None,
        RewardedCoins
    }

    #region Callbacks
    /// <summary>
    /// Upper bound on recipients per FB.AppRequest call; GetRange cuts longer lists into batches of
    /// this size.
    /// </summary>
    private const int MAX_RECIPIENTS = 50;

    /// <summary>
    /// Raised with the login state after every login attempt that reaches FacebookOnLogin, and with
    /// true from FacebookOnInit when the SDK starts with a session already open.
    /// </summary>
    public Action<bool> OnFbLogin;
    public Action OnFbLogout;

    /// <summary>
    /// Each field holds one pending caller for a friends load. A newer request replaces the older
    /// one, and the Invoke methods clear it after a single call.
    /// </summary>
    private Action<List<FBFriend>> _callbackFriendsReady;
    private Action<List<FBFriend>> _callbackInvitableFriendsReady;

    /// <summary>
    /// Action to run after the next successful login, from FacebookOnLogin or OnGetPermissions. The
    /// TryOpen methods set it; a failed login or ClearInternalFbCallBack drops it.
    /// </summary>
    private Action _internalFbLoginCallBack;
    private Action<bool> _checkPermissionCallBack;
    /// <summary>
    /// Result handler for the current ask or send lives request, called once with true unless the
    /// first batch was cancelled.
    /// </summary>
    private Action<bool> _FbRequestCallBack;

    /// <summary>
    /// Raised when the Facebook login reminder closes without a login, so that the login button shows.
    /// </summary>
    public event Action OnCallFbReminder;

    /// <summary>
    /// Becomes true once the first friends response is parsed, even when it held no friends;
    /// nothing here sets it back to false.
    /// </summary>
    public bool IsFriendsReceived { get; private set; }

    #endregion

    public IFBGraphAPIRequester GraphAPIRequester { get; private set; }

    public string NamePlayer;

    /// <summary>
    /// Inviter ids collected by GetFBRequestInfo after it has walked all request ids;
    /// GetFBInviterId returns the first.
    /// </summary>
    private List<string> _fbInvitersIds;

    private bool _isLoggedIn;
    private bool _isInit;

    #region Friends

    /// <summary>
    /// ParseFriends fills these caches by replacing the whole list. An empty list counts as not
    /// loaded, so the Load methods query the Graph API again.
    /// </summary>
    private List<FBFriend> _friends = new List<FBFriend>();
    private List<FBFriend> _invitableFriends = new List<FBFriend>();

    #endregion

    #region Permissions

    /// <summary>
    /// Read permissions asked for on every login; user_friends is the one PermissionsCallBack looks
    /// for.
    /// </summary>
    private List<string> _readPermissions = new List<string> { "public_profile", "email", "user_friends" };

    #endregion

    private FbLoginRewardedType _rewardedType;

    /// <summary>
    /// Set to false when TryOpenInviteFriends starts, and back to true whenever the invitable
    /// friends delivery runs.
    /// </summary>
    public bool canFrendiesFueCheckWindows;

    /// <summary>
    /// Texture cache for GetUserImage, keyed by Facebook id and cleared on logout.
    /// </summary>
    private Dictionary<string, Texture2D> _friendsPictures = new Dictionary<string, Texture2D>();

    public FacebookSocialPlatform()
    {
        // This requester calls FB.API directly. Every Graph query in this class goes through
        // GraphAPIRequester; the picture downloads do not.
        GraphAPIRequester = new FBSDKGraphAPIRequester();
    }

    public int GetFriendsAmount()
    {
        // Returns -1 rather than 0 when logged out, so callers can tell no session apart from a
        // session with no friends.
        return _isLoggedIn ? _friends.Count : -1;
    }

    public void LoadFriends(Action<List<FBFriend>> callback = null)
    {
        Debug.Log("Load friends " + _friends.Count());

        // Stored before branching because every path ends in InvokeFBFriendsReady, which calls it
        // once and clears it.
        _callbackFriendsReady = callback;

        if (!_isLoggedIn)
        {
            // When logged out the callback still runs, with null instead of a list.
            InvokeFBFriendsReady(null);
        }
        else
        {
            // An empty cache is treated as not loaded, so a player with no friends starts a fresh
            // Graph request on every call.
            if (_friends.Count == 0)
            {
                GetFbFriends();
            }
            else
            {
                InvokeFBFriendsReady(_friends);
            }
        }
    }

    public FBFriend GetFriendById(string id)
    { 
        return _friends.FirstOrDefault(x => x.FriendId == id);
    }
    
    public List<FBFriend> GetFriends()
    {
        return _friends;
    }

    public void LoadInvitableFriends(Action<List<FBFriend>> callback = null)
    {
        // Unlike LoadFriends, a logged-out call returns without running the callback and without
        // replacing a stored one.
        if (!_isLoggedIn)
            return;

        _callbackInvitableFriendsReady = callback;

        if (_invitableFriends.Count == 0)
        {
            GetFBInvitableFriends();
        }
        else
        {
            InvokeFBInvitableFriendsReady(_invitableFriends);
        }
    }

    public List<FBFriend> GetInvitableFriends()
    {
        return _invitableFriends;
    }

    public FBFriend GetInvitableFriendById(string id)
    {
        return _invitableFriends.FirstOrDefault(x => x.FriendId == id);
    }

    public void CallFbReminderCb()
    {
        if (OnCallFbReminder != null)
        {
            OnCallFbReminder();
        }
    }

    public void Login(Action callback)
    {
        // The callback runs only on a successful login; a false result reaches this handler and is
        // ignored.
        LoginToFbWithInternetChecking(FbLoginRewardedType.None, res => {
            if (res && callback != null)
            {
                callback();
            }
        });
    }

    public bool IsLoggedIn()
    {
        return _isLoggedIn;
    }

    public void InitFbSdk(Action callback)
    {
        Debug.Log("Init Fb Sdk " + FB.IsInitialized);

        // FB.Init completes asynchronously, so FacebookOnInit runs from its completion callback.
        // If the SDK is already initialised, it runs straight away.
        if (!FB.IsInitialized)
        {
            FB.Init(
                () => FacebookOnInit(callback)
            );
        }
        else
        {
            FacebookOnInit(callback);
        }
    }

    private void FacebookOnInit(Action callback)
    {
        Debug.Log("Facebook on init");
        // Both flags are copied from the SDK here; later code reads _isLoggedIn rather than asking
        // FB again.
        _isInit = FB.IsInitialized;
        _isLoggedIn = FB.IsLoggedIn;

        if (_isInit)
        {
            // ActivateApp only runs when initialisation succeeded.
            FB.ActivateApp();

            if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.Log("fb is logged in:" + FB.IsLoggedIn + " " + Time.time);

            if (_isLoggedIn)
            {
                AppUtils.ShowInviteButton();

                if (OnFbLogin != null)
                {
                    // A session restored at start-up is announced through the same OnFbLogin event
                    // as an interactive login, so handlers added by LoginToFbWithInternetChecking
                    // or TryLoginToFB also fire here.
                    OnFbLogin(_isLoggedIn);
                }
            }
        }
        else
        {
            Debug.Log("Problem starting Facebook API");
        }

        // The caller's callback runs whether or not initialisation succeeded.
        EventHelper.SafeCall(callback);
    }

    public void FacebookLogout()
    {
        // Without an initialised SDK there is no session to end, so nothing is cleared and no
        // event is raised.
        if (!FB.IsInitialized)
            return;

        FB.LogOut();
        _isLoggedIn = false;

        if (OnFbLogout != null)
        {
            OnFbLogout();
        }

        // Clearing the caches makes the next login fetch friends, invitable friends and pictures
        // again.
        _friends.Clear();
        _invitableFriends.Clear();
        _friendsPictures.Clear();

        GameServer.Instance.UpdateAccountData();
    }

    public void LoginToFbWithInternetChecking(FbLoginRewardedType rewardedType = FbLoginRewardedType.None, Action<bool> onLogin = null)
    {
        // The reward type is stored even when the early return below follows. When the SDK already
        // reports a session, nothing else happens and onLogin is not called.
        _rewardedType = rewardedType;

        if (FB.IsLoggedIn)
            return;

        if (onLogin != null)
        {
            // Self-removing handler: it unsubscribes before calling onLogin, so onLogin sees only
            // the next OnFbLogin raise, true or false. If the connection check fails, it stays
            // subscribed until some later raise.
            Action<bool> once = null;
            once = r => { OnFbLogin -= once; onLogin(r); };
            OnFbLogin += once;
        }

        NetworkUtilities.CheckFBInternetConnection(res => {
            if (res)
            {
                LoginToFb();
            }
            else
            {
                // With no connection, a dialog is shown and no login is attempted.
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null, TypeMessage.CheckConnectionFB);
            }
        });
    }

    private void LoginToFb(Action callback = null)
    {
        FB.LogInWithReadPermissions(_readPermissions,
            res => FacebookOnLogin(res, callback));
    }

    private void LoginWithPermissions()
    {
        // Asks again for the same read permissions; PermissionsCallBack calls this when
        // user_friends is not granted.
        FB.LogInWithReadPermissions(_readPermissions, OnGetPermissions );
    }

    private void OnGetPermissions(ILoginResult result)
    {
        // Friends are loaded whatever the login result says, then the pending action runs once and
        // is cleared.
        LoadFriends();

        if (_internalFbLoginCallBack != null)
        {
            _internalFbLoginCallBack();
            _internalFbLoginCallBack = null;
        }
    }

    private void FacebookOnLogin(ILoginResult result, Action callback)
    {
        // The SDK state, not the result object, decides success.
        _isLoggedIn = FB.IsLoggedIn;
        // The private callback runs before the outcome is checked, so it runs on failure too.
        EventHelper.SafeCall(callback);

        if (ResourceManager.GetGeneralSettings().DebugMode)
            Debug.Log("fb on login:" + FB.IsLoggedIn);

        if (FB.IsLoggedIn)
        {
            // This flag makes TryLoginToFB skip the sign-in dialog on later attempts.
            MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.EverLoginToFacebook = true;

            AppUtils.ShowInviteButton();

            if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.Log("Facebook login ok");

            GameServer.Instance.UpdateAccountData();

            if (_rewardedType == FbLoginRewardedType.RewardedCoins)
            {
                var amount = ResourceManager.GetGameSettings().facebook_login_reward_coins;
                MonoSingleton<GameController>.Instance.AddFbRewardCoins(amount);

                // The windows are told the current total minus the reward. For example, a total of
                // 500 coins after a reward of 100 is sent as 400.
                var currentValue = GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - amount;
            
                UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
                {
                    eventType = UIEventType.CoinsUpdated,
                    NewValue = currentValue
                });

                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RewardReceivedDialog", null, UIRewardType.Coins, amount, 0);
                _rewardedType = FbLoginRewardedType.None;
            }

            // The friends load starts here but completes later through FriendsListCallback.
            // OnFbLogin is raised with true before the referral record and the pending action.
            LoadFriends();
            CheckFbLoginCallBack();
            
            FBCheckInvitee();

            // Every argument except the Facebook user id is null or int.MinValue.
            WSDK.Referrals.RefferalsManager.GetInstance().
                    SaveUser(null,       //description = null,
                             null,     //email = null,
                             int.MinValue,      //age = int.MinValue,
                             int.MinValue,      //gender = int.MinValue,
                             int.MinValue,      //coins = int.MinValue,
                             int.MinValue,      //level = int.MinValue,
                             null,                //role = null,
                             int.MinValue,      //xp = int.MinValue,
                             AccessToken.CurrentAccessToken.UserId,       //id = null,
                             null,       //locale = null,
                             null,       //phone = null,
                             null);      //who = null)

            if (_internalFbLoginCallBack != null)
            {
                _internalFbLoginCallBack();
                _internalFbLoginCallBack = null;
            }
        }
        else
        {
            // A failed login drops the pending action, so it never runs later, and OnFbLogin is
            // raised with false.
            _internalFbLoginCallBack = null;
            if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.Log("Problem logging in to facebook");

            CheckFbLoginCallBack();
        }
    }

    private void CheckFbLoginCallBack()
    {
        if (OnFbLogin == null) return;

        OnFbLogin(_isLoggedIn);
    }

    public void CheckForInviteFriendsByLevelCompleted()
    {
        var gameSettings = ResourceManager.GetGameSettings();
        var sController = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance;

        var fLevel = gameSettings.inviteFriendsMinLevel;
        var completedLevel = sController.Progress.Match3Level;
        var betweenLevels = gameSettings.levels_between_invite_friends;
        var maxDisplayAttempts = gameSettings.max_display_attempts_invite_friends;
        var countOfOpenings = sController.Progress.InviteFriendsAttemtsCount;
        var lastLevel = sController.Progress.LastLevelWithInviteFriends;
        // A maximum of 0 means no limit on showings. Otherwise the dialog stops once it has been
        // shown that many times.
        if (maxDisplayAttempts != 0 && maxDisplayAttempts <= countOfOpenings)
            return;

        // Completing the same level again does not reopen the dialog.
        if (completedLevel == lastLevel)
            return;

        // The dialog shows at exactly the first level, or above it once betweenLevels have passed
        // since the last showing. With fLevel 5, betweenLevels 10 and lastLevel 5, levels 6 to 14
        // are skipped and level 15 shows it.
        if (completedLevel == fLevel || (completedLevel > fLevel && completedLevel >= lastLevel + betweenLevels))
        {
            // The level and the attempt count are recorded before the dialog is queued, so a
            // repeated call for the same level returns at the check above.
            sController.Progress.LastLevelWithInviteFriends = completedLevel;
            sController.Progress.InviteFriendsAttemtsCount++;

            sController.SaveAll(false);
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("InviteDialog");
        }
    }

    public void CheckForInviteFriendsAfterMessenges(int acceptedMessenges, int sendedMessenges)
    {
        // Once the flag is set, the invite dialog is queued on every call, even when both counts
        // are zero.
        bool isUsedMessegesEver = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.UsedMessegesEver;

        if (isUsedMessegesEver == true)
        {
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("InviteDialog");
        }
        else
        {
            // First use needs at least one accepted or sent message; the flag is then set so this
            // check is skipped on later calls.
            if (acceptedMessenges + sendedMessenges <= 0)
                return;

            MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.UsedMessegesEver = true;
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("InviteDialog");
        }
    }

    public void TryOpenInviteFriends(InvitationType type)
    {
        // Cleared here and set again in InvokeFBInvitableFriendsReady.
        this.canFrendiesFueCheckWindows = false;

        // Needs both a session and a live connection. Otherwise a login is started and opening the
        // dialog is deferred to _internalFbLoginCallBack, which runs only after a successful
        // login.
        if (_isLoggedIn && MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
        {
            OpenFbInviteFriends(type);
        }
        else
        {
            TryLoginToFB();
            // Replaces any earlier pending action, so only the latest requested window opens after
            // login.
            _internalFbLoginCallBack = () => { OpenFbInviteFriends(type); };
        }
    }

    public void TryOpenFrendiesPopUp()
    {
        if (_isLoggedIn && MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
        {
            OpenFbFrendiesPopUp();
        }
        else
        {
            TryLoginToFB();
            _internalFbLoginCallBack = () => { OpenFbFrendiesPopUp(); };
        }
    }

    public void TryOpenAskLives()
    {
        // Only the connection is checked here, not the login.
        if (MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
            OpenAskLives();
        else
            Debug.LogWarning("no internet, can't open ask lifes");
    }

    private void OpenAskLives()
    {
        OpenAskSendLifes(true);
    }

    public void TryOpenSendLifes()
    {
        if (MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
            OpenSendLives();
        else
            Debug.LogWarning("no internet, can't open send lifes");
    }

    public void TryLoginToFB(Action<bool> onLogin = null)
    {
        // onLogin stays subscribed to OnFbLogin after it runs; adding null leaves the event
        // unchanged.
        OnFbLogin += onLogin;

        // A player who has never logged in sees the sign-in dialog instead of a direct login.
        if (!MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.EverLoginToFacebook)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("FacebookSignInDialog");
        }
        else
        {
            LoginToFbWithInternetChecking();
        }
    }

    void OpenSendLives()
    {
        OpenAskSendLifes(false);
    }

    // The ask or send lives popup is a window of that name (UIAskSendLifesPopup), told which of the two it is.
    private void OpenAskSendLifes(bool isAsk)
    {
        var popup = UIMainController.Instance.GetWindow<UIAskSendLifesPopup>(UIConstants.DIALOG_ASK_SEND_LIVES);
        popup.Init(isAsk);
        popup.OpenWindow();
    }

    public void OpenFbInviteFriends(InvitationType type)
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("InviteFriendsDialog");
    }

    public void OpenFbFrendiesPopUp()
    {
        UIMainController.Instance.GetWindow<UIFrendiesPopUp>(UIConstants.POPUP_FRENDIES).OpenWindow();
    }

    public void InviteFriends(string[] to, InvitationType type, int startIndex = 0, bool firstRequest = true)
    {
        // Ends the recursion once every recipient has been sent; an empty array sends nothing.
        if (startIndex >= to.Length)
            return;

        var message = Language.Get("FacebookInviteFriends", "Facebook");

        // Sends one batch of up to MAX_RECIPIENTS ids, tagged with the data string inv that
        // GetFBRequestInfo later looks for. With 120 ids the batches are 0 to 49, 50 to 99 and 100
        // to 119, each sent from the previous result.
        FB.AppRequest(
                    message,
                    GetRange(to, startIndex, MAX_RECIPIENTS),
                    null,
                    null,
                    MAX_RECIPIENTS,
                    "inv",
                    string.Empty,
                    result => {
                        Debug.Log(result.RequestID + " " + result.RawResult);
                        // Analytics counts only the first batch, reporting the full recipient
                        // count and whether it equals the number of cached friends.
                        if (firstRequest && !result.Cancelled && MonoSingleton<AnalyticsController>.HasInstance)
                        {
                            MonoSingleton<AnalyticsController>.Instance.TrackFriendsInvite(type, (_friends.Count == to.Length), to.Length);
                        }
                          
                        // A cancelled batch stops the remaining ones and refocuses the app.
                        if(!result.Cancelled)
                            InviteFriends(to, type, startIndex + MAX_RECIPIENTS, false);
                        else
                            WebGLUtils.AppFocus();
                        });
    }
    
    public void GetFbName(Action<string> callback = null)
    {
        // UserCallBack updates NamePlayer before the callback reads it. If the result has no name,
        // the previous value is passed.
        GraphAPIRequester.API("me?fields=name", HttpMethod.GET,
        res => {
                      UserCallBack(res);
                      if (callback != null)
                      {
                          callback(NamePlayer);
                      }
         });
    }

    private void GetFbFriends()
    {
        // The fields match what ParseFriends reads: id, name, and picture.data with url and
        // is_silhouette. The limit caps this single request at 100 entries.
        GraphAPIRequester.API("/me/friends?limit=100&fields=id,name,picture.width(128).height(128)",
            HttpMethod.GET, FriendsListCallback);
    }

    private void GetFBInvitableFriends()
    {
        GraphAPIRequester.API("/me/invitable_friends?limit=100&fields=id,name,picture.width(128).height(128)",
            HttpMethod.GET, InvitableFriendsCallback);
    }

    //проверка наличия галочки "Друзья" на фейсбуке
    public void CheckPermissions(Action<bool> callBack)
    {
        // Only one permission check is tracked; a second call before the answer replaces the first
        // callback.
        _checkPermissionCallBack = callBack;

        GraphAPIRequester.API("/me/permissions", HttpMethod.GET, PermissionsCallBack);
    }

    private void PermissionsCallBack(IGraphResult data)
    {
        bool isAllowed = false;

        // The expected shape is a data array of objects with permission and status strings.
        var jsObj = JSONNode.Parse(data.RawResult);

        for (int i = 0; i < jsObj["data"].Count; ++i)
        {
            JSONClass obj = jsObj["data"][i].AsObject;
            // Stops at the first user_friends entry. isAllowed stays false if that entry is
            // missing or its status is anything other than granted.
            if (String.Compare(obj["permission"], "user_friends") == 0)
            {
                string mode = obj["status"];
                if (String.Compare(mode, "granted") == 0)
                {
                    isAllowed = true;
                }
                break;
            }
        }

        _checkPermissionCallBack(isAllowed);

        if (!isAllowed)
        {
            // Without the permission, the login is repeated to ask for it, and OnGetPermissions
            // then reloads friends.
            LoginWithPermissions();
        }
    }

    public string GetUserId()
    {
        string id = AccessToken.CurrentAccessToken.UserId;
        Debug.Log("fb id:" + id);

        return id;
    }

    public void FBCheckInvitee()
    {
    }

    public string GetFBInviterId()
    {
        // Null until GetFBRequestInfo has finished, or when it found no inviter.
        return _fbInvitersIds != null && _fbInvitersIds.Count > 0 ? _fbInvitersIds[0] : null;
    }

    public void GetFBRequestInfo(string[] requestsIds, List<string> friendsIds, int index = 0)
    {
        // Walks requestsIds one at a time, using each id as the Graph path and sending the next
        // request from the previous response. Index 0 is read without a check, so the array needs
        // at least one entry.
        GraphAPIRequester.API(requestsIds[index], HttpMethod.GET,
            res => {
                Debug.Log(res.RawResult);

                if (!string.IsNullOrEmpty(res.RawResult))
                {
                    JSONClass node = JSONNode.Parse(res.RawResult) as JSONClass;
                    string data = node["data"];

                    // Only requests whose data contains inv, the tag InviteFriends sets, count as
                    // invitations, and each sender id is added once.
                    if (data != null && data.Contains("inv"))
                    {
                        string friendId = node["from"]["id"];

                        if (!friendsIds.Contains(friendId))
                        {
                            Debug.Log("Add inviter " + friendId);
                            friendsIds.Add(friendId);
                        }
                    }
                }

                index++;

                if (index < requestsIds.Length)
                {
                    GetFBRequestInfo(requestsIds, friendsIds, index);
                }
                else
                {
                    // After the last id, the accumulated list becomes the inviter list and the
                    // invitation history is told to update.
                    _fbInvitersIds = friendsIds;

                     if (MonoSingleton<Assets.Scripts.Core.StorageController>.HasInstance
                        && MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.InvitationHistory != null)
                        MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.InvitationHistory.UpdateFBInviterId();

                }
            }
        );
    }

    private void CheckForFriendsRequests()
    {
        GameServer.Instance.EnableAutoChecker(20);
    }

    private void UserCallBack(IGraphResult data)
    {
        object name;
        // A missing or null name leaves NamePlayer as it was.
        if (data.ResultDictionary != null && data.ResultDictionary.TryGetValue("name", out name) && name != null)
            NamePlayer = name.ToString();
    }

    private void FriendsListCallback(IGraphResult data)
    {
        Debug.Log("FriendsListCallback " + data.RawResult);
        // The field is replaced through ParseFriends' ref parameter rather than filled in place,
        // so lists handed out earlier by GetFriends keep their old contents.
        _friends = new List<FBFriend>();

        Dictionary<string, object> dict = new Dictionary<string, object>(data.ResultDictionary);

        // The friends callback runs inside ParseFriends, before IsFriendsReceived is set, so a
        // callback reading that flag on the first load still sees false.
        ParseFriends(dict, ref _friends);
        IsFriendsReceived = true;
    }

    private void InvitableFriendsCallback(IGraphResult data)
    {
        // If the response has no data, this fresh empty list is what the invitable callback
        // receives.
        _invitableFriends = new List<FBFriend>();

        Dictionary<string, object> dict = new Dictionary<string, object>(data.ResultDictionary);

        ParseFriends(dict, ref _invitableFriends, true);
    }

    private void ParseFriends(Dictionary<string, object> dict, ref List<FBFriend> targetList, bool isInvitable = false)
    {
        if (dict.ContainsKey("data"))
        {
            // Each entry is read as a dictionary with id, name and a nested picture.data
            // dictionary holding url and is_silhouette.
            List<object> lData = dict["data"] as List<object>;
            List<FBFriend> tmpFriends = new List<FBFriend>();
            foreach (object obj in lData)
            {
                var userDict = obj as Dictionary<string, object>;
                Dictionary<string, object> pictureData =
                    (Dictionary<string, object>)((Dictionary<string, object>)userDict["picture"])["data"];
                FBFriend f = new FBFriend(userDict["id"].ToString(),
                    userDict["name"].ToString(),
                    pictureData["url"].ToString(),
                    (bool)pictureData["is_silhouette"]);
                tmpFriends.Add(f);
            }

            // Writing through ref replaces the caller's field, so _invitableFriends below already
            // refers to the new list.
            targetList = tmpFriends;

            if (isInvitable == true)
            {
                InvokeFBInvitableFriendsReady(_invitableFriends);
                return;
            }

            // Friends callers get the parsed list, or null when the response has no data;
            // invitable callers always get a list.
            InvokeFBFriendsReady(tmpFriends);

        }
        else
        {
            if (isInvitable == true)
            {
                InvokeFBInvitableFriendsReady(_invitableFriends);
                return;
            }

            InvokeFBFriendsReady(null);

        }
    }

    #region Facebook requests

    public void FacebookAskLives(List<string> targets, Action<bool> action)
    {
        if (_isLoggedIn)
        {
            _FbRequestCallBack = action;
            string message = Language.Get("FacebookIncomingRequest", "Facebook");

            MakeFacebookAppRequests(
                targets.ToArray(),
                message,
                FacebookGameRequestResult
                );
        }
    }

    public void FacebookSendLives(List<string> targets, Action<bool> action)
    {
        if (_isLoggedIn)
        {
            _FbRequestCallBack = action;
            var message = Language.Get("FacebookIncomingGift", "Facebook");
            MakeFacebookAppRequests(
                targets.ToArray(),
                message,
                FacebookGameRequestResult
                );
        }
    }

    private void MakeFacebookAppRequests(
        string[] targets,
        string text,
        FacebookDelegate<IAppRequestResult> callback = null,
        int startIndex = 0)
    {
        // Stops once all targets are sent; batches follow each other as in InviteFriends.
        if (startIndex >= targets.Length)
            return;

        FB.AppRequest(
                    text,
                    GetRange(targets, startIndex, MAX_RECIPIENTS),
                    null,
                    null,
                    MAX_RECIPIENTS,
                    string.Empty,
                    string.Empty,
                    result => {
                        if (callback != null)
                            callback(result);

                        if (!result.Cancelled)
                        {
                            // Later batches pass a null callback, so the caller's callback sees
                            // only the first batch's result.
                            MakeFacebookAppRequests(
                                targets,
                                text,
                                null,
                                startIndex + MAX_RECIPIENTS
                            );
                        }
                    });
    }
    #endregion

    private IEnumerable<string> GetRange(string[] to, int startIndex, int limit)
    {
        // Lazy slice clamped to the array end: with 120 ids, index 100 and limit 50, it yields
        // indexes 100 to 119.
        var max = Mathf.Min(to.Length, startIndex + limit);
        for (var x = startIndex; x < max; x++)
            yield return to[x];
    }
    
    public bool HaveAnyFriend()
    {
        // Counts only cached friends, so it stays false until LoadFriends has received some.
        if (!_isLoggedIn) return false;

        return _friends.Count > 0;
    }

    private void InvokeFBFriendsReady(List<FBFriend> friends)
    {
        // Called on every friends delivery, including logged-out and empty ones.
        CheckForFriendsRequests();
        if (_callbackFriendsReady != null)
        {
            _callbackFriendsReady(friends);
            // Cleared after the call so a later delivery does not reach the same caller twice.
            _callbackFriendsReady = null;
        }
    }

    private void InvokeFBInvitableFriendsReady(List<FBFriend> friends)
    {
        if (_callbackInvitableFriendsReady != null)
        {
            _callbackInvitableFriendsReady(friends);
            _callbackInvitableFriendsReady = null;
        }
        // Set even when no callback was waiting.
        this.canFrendiesFueCheckWindows = true;
    }

    private void FacebookGameRequestResult(IAppRequestResult res)
    {
        if (_FbRequestCallBack != null)
        {
            // Success means the first request dialog was not cancelled.
            _FbRequestCallBack(!res.Cancelled);
            _FbRequestCallBack = null;
        }
    }

    public void ClearInternalFbCallBack()
    {
        _internalFbLoginCallBack = null;
    }

    public void GetUserImage(string fbId, string id, Action<string, Texture2D> callback)
    {
        // Cached textures are returned synchronously; the first callback argument is always an
        // empty string.
        if (_friendsPictures.ContainsKey(fbId))
        {
            callback(string.Empty, _friendsPictures[fbId]);
        }
        else
        {
            // The download runs as a coroutine on the GameController instance, since this class is
            // not a MonoBehaviour.
            MonoSingleton<GameController>.Instance.StartCoroutine(LoadUserImage(fbId, id, callback));
        }
    }

    private IEnumerator LoadUserImage(string fbId, string id, Action<string, Texture2D> callback)
    {
        var imgUrl = "https://graph.facebook.com/" + fbId + "/picture?type=square";
        var www = new WWW(imgUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogFormat("Error: {0}", www.error);
            // A failed download passes a null texture and caches nothing.
            callback(string.Empty, null);
        }
        else
        {
            // do not destroy the texture if it will be cached by other object
            Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
            // Fills the placeholder texture with the downloaded image.
            www.LoadImageIntoTexture(img);
            // Two downloads for the same id can overlap. The first stored texture stays cached,
            // and the later caller still receives its own texture.
            if (!_friendsPictures.ContainsKey(fbId))
            {
                _friendsPictures.Add(fbId, img);
            }
            callback(string.Empty, img);
        }
        www.Dispose();
    }

    /// <summary>
    /// Friend entry built from a Graph response. It holds the id, name, picture URL and silhouette
    /// flag, and downloads its picture as a Sprite on demand.
    /// </summary>
    public class FBFriend
    {
        string _friendId;

        string _friendName;

        string _friendPictureUrl;

        bool _pictureIsSilhouette;

        Sprite _friendPicture;

        float _lastUpdateTime = 0;
        float _updateInterval = 30; // 30 secs

        public FBFriend(string id, string name, string url, bool isSilhouette)
        {
            _friendId = id;
            _friendName = name;
            _friendPictureUrl = url;
            _pictureIsSilhouette = isSilhouette;
        }

        public Sprite Icon
        {
            get { return _friendPicture; }
        }

        public string FriendId
        {
            get { return _friendId; }
        }

        public string FriendName
        {
            get { return _friendName; }
        }

        public string FriendPictureUrl
        {
            get { return _friendPictureUrl; }
        }

        public bool IsSilhouetteStatus
        {
            get { return _pictureIsSilhouette; }
        }

        public IEnumerator GetUserImage(Action<Sprite> callback = null)
        {
            // A downloaded sprite is reused for _updateInterval seconds of game time, then
            // downloaded again. With 30, a request 31 seconds after the last download fetches the
            // picture anew.
            if (_friendPicture != null && Time.time - _lastUpdateTime < _updateInterval)
            {
                if (callback != null)
                    callback(_friendPicture);
                yield break;
            }

            var www = new WWW(_friendPictureUrl);
            yield return www;

            // On error the callback is not called and any older sprite is kept.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogFormat("Error: {0}", www.error);
            }
            else
            {
                Texture2D img = www.texture;
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                _friendPicture = Sprite.Create(img, new Rect(0, 0, img.width, img.height), Vector2.zero);
                _lastUpdateTime = Time.time;
                if (callback != null)
                    callback(_friendPicture);
            }
            www.Dispose();
        }
    }
}
