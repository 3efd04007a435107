/*
 * Owns the player's account state. At Init it creates the server client and local storage,
 * restores any cached account and asks the server to confirm or replace it. Every account change
 * goes through SetAccount, which passes the token to the server client and updates the analytics
 * id, and most changes are then written back to local storage. Server and LocalStorage stay null
 * until Init has passed the BackOffice check, so the account-changing methods assume Init ran
 * first.
 */
using System;

namespace BackOfficeSDK
{
    internal class DorberoIdService
    {
        #region ---------- Properties ----------

        /// <summary>
        /// Set only when an init response succeeds, not when Init is called.
        /// </summary>
        public bool IsInitialized { get; private set; }

        public Account Account { get; private set; }

        public short ApplicationId { get; private set; }

        public DorberoIdServer Server { get; private set; }

        public DorberoIdLocalStorage LocalStorage { get; private set; }

        #endregion

        #region ---------- Readonly Fields ----------

        public readonly IUserAppsService userAppsService;
        public readonly ISocialLoginFactory socialLoginFactory;

        #endregion

        #region ---------- Private Fields ----------

        private readonly IDorberoIdFactory _factory;
        
        private OverlayController _overlay;

        #endregion

        #region ---------- #ctor ----------

        public DorberoIdService(IDorberoIdFactory factory)
        {
            _factory = factory;

            userAppsService = _factory.CreateUserAppsService();
            socialLoginFactory = _factory.CreateSocialLoginFactory();
        }

        #endregion

        #region ---------- Public Methods ----------

        public void Init(short applicationId, bool isProduction, IDorberoIdInitializationListener initializationListener)
        {
            // A repeat call fails through the listener with the current account and leaves the
            // state alone.
            if (IsInitialized)
            {
                if (initializationListener != null)
                {
                    initializationListener.OnInitializationFailed(Account, "DorberoId has been already initialized");
                }
            }
            else if (IsBackOfficeInitialized())
            {
                LogVersion();
                ApplicationId = applicationId;
                Server = _factory.CreateServer(applicationId, isProduction);
                LocalStorage = _factory.CreateLocalStorage(isProduction);
                // This must come after the server is created, because SetAccount hands the cached
                // token to it.
                UpdateAccountByLocalStorage();
                
                bool forceLogin = ShouldForceAccountRequest();
                var initRequest = Server.Init(forceLogin);
                // The request goes out with the cached token already set, and its result is
                // handled only in OnInitRequestDone.
                initRequest.Send().Done(x => OnInitRequestDone(x, initializationListener));
            }
            else if (initializationListener != null)
            {
                initializationListener.OnInitializationFailed(Account, "DorberoId requires BackOffice initialization");
            }
        }

        public void Show(IDorberoIdOverlayListener overlayListener)
        {
            if (IsInitialized)
            {
                // One overlay is built on the first Show and reused afterwards.
                if (_overlay == null)
                {
                    _overlay = new OverlayController(this, _factory.CreateCanvasManager());
                }
                _overlay.Show(overlayListener);
            }
            else if (overlayListener != null)
            {
                overlayListener.OnOverlayError("DorberoId init required");
            }
        }

        public void LinkFacebook(string facebookToken, Action<LinkServiceResult> resultCallback)
        {
            // The request runs whether or not a callback is given; the callback only observes its
            // result.
            var request = new LinkFacebookPromise(this, facebookToken);
            request.Send();

            if (resultCallback != null)
            {
                request.Done(resultCallback);
            }
        }

        public void LinkGooglePlay(string authCode, Action<LinkServiceResult> resultCallback)
        {
            var request = new LinkGooglePlayPromise(this, authCode);
            request.Send();

            if (resultCallback != null)
            {
                request.Done(resultCallback);
            }
        }

        public void UpdateToken(string token)
        {
            if (Account != null)
            {
                // Only the token changes. The id, links and the rest of the cached account are
                // kept and saved again.
                Account.internalAccount.token = token;
                Server.SetToken(Account.Token);
                SaveAccountToLocalStorage();
            }
        }

        public void UpdateRegisteredAccount(UserResponseData userResponseData)
        {
            // Cached responses return here without touching the current or the stored account.
            if (userResponseData.cached)
            {
                return;
            }

            // The account is built from scratch, so anything held only in the old account is
            // dropped. cacheVersion 2 is the value ShouldForceAccountRequest checks for.
            var account = new InternalAccount
            {
                id = userResponseData.id,
                token = userResponseData.token,
                isRegistered = true,
                email = userResponseData.email,
                applications = userResponseData.applications,
                links = userResponseData.links,
                cacheVersion = 2
            };
            SetAccount(new Account(account, false));
            SaveAccountToLocalStorage();
        }

        public void UpdateGuestAccount(long id, string token)
        {
            // A guest has only an id and a token; isRegistered and cacheVersion keep whatever
            // defaults InternalAccount gives them.
            var account = new InternalAccount
            {
                id = id,
                token = token
            };
            SetAccount(new Account(account, false));
            SaveAccountToLocalStorage();
        }

        public void UpdateAccountByLocalStorage()
        {
            SetAccount(LocalStorage.GetAccount());
        }

        public void RemoveAccount()
        {
            // Clears memory first, which also resets the analytics id to 0, then deletes the
            // stored copy.
            SetAccount(null);
            LocalStorage.RemoveAccount();
        }

        public void SaveAccountToLocalStorage()
        {
            LocalStorage.SaveAccount(Account);
        }

        public bool ShouldForceAccountRequest()
        {
            // Only UpdateRegisteredAccount in this class writes cacheVersion 2. Whether a restored
            // guest account forces the request therefore depends on InternalAccount's default.
            return Account == null || Account.internalAccount.cacheVersion != 2;
        }

        public void AddServiceToAccount(UserServiceData newService)
        {
            if (Account != null)
            {
                // Does nothing without an account. Otherwise the service is added and the whole
                // account is saved.
                Account.AddSerice(newService);
                SaveAccountToLocalStorage();
            }
        }

        #endregion

        #region ---------- Private Methods ----------

        private void SetAccount(Account newAccount)
        {
            Account = newAccount;
            if (Account != null)
            {
                Server.SetToken(Account.Token);
            }
            UpdateAnalyticsId();
        }

        private void UpdateAnalyticsId()
        {
            // Guests and the signed-out state both report 0; only registered accounts report their
            // id.
            if (Account != null && Account.IsRegistered)
            {
                BackOffice.SetDorberoId(Account.Id);
            }
            else
            {
                BackOffice.SetDorberoId(0);
            }
        }

        private bool IsBackOfficeInitialized()
        {
            return UnityEngine.Application.isEditor || BackOffice.IsInitialized;
        }

        private static void LogVersion()
        {
            if (DorberoIdDebug.IsEnabled())
            {
                var versions = string.Format("versions: {0}", DorberoIdConstants.GetUserAgentString());
                DorberoIdDebug.LogDebug(versions);
            }
        }

        private void OnInitRequestDone(ServerResponse<InitResponseData> initResponse, IDorberoIdInitializationListener initializationListener)
        {
            if (initResponse.isError)
            {
                // With an internal client error, the listener gets its code and message; otherwise
                // it gets a generic network error. Either way it receives the account restored
                // from the cache, which may be null.
                if (initResponse.internalClientError != null)
                {
                    var errorMessage = string.Format("Internal error code: {0} message: {1}", initResponse.internalClientError.code, initResponse.internalClientError.msg);

                    if (initializationListener != null)
                    {
                        initializationListener.OnInitializationFailed(Account, errorMessage);
                    }
                }
                else if (initializationListener != null)
                {
                    initializationListener.OnInitializationFailed(Account, "Network error");
                }
            }
            else
            {
                // There are three outcomes. Cached keeps the local account and only refreshes its
                // token, registered rebuilds the account from the response, and anything else
                // becomes a guest with the returned id and token.
                if (initResponse.data.cached)
                {
                    UpdateToken(initResponse.data.token);
                }
                else if (initResponse.data.isRegistered)
                {
                    UpdateRegisteredAccount(initResponse.data);
                }
                else
                {
                    UpdateGuestAccount(initResponse.data.id, initResponse.data.token);
                }

                // Set after the account update, so the listener and anyone reading IsInitialized
                // see the new account.
                IsInitialized = true;

                if (initializationListener != null)
                {
                    initializationListener.OnInitialized(Account);
                }
            }
        }

        #endregion
    }
}
