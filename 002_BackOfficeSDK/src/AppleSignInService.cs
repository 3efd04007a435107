/*
 * Runs Apple sign-in through an IAppleAuthManager and turns its callbacks into a promise of
 * AppleSignInResponse. AppleSignInService adds one disabled AppleAuthManagerUpdater to the shared
 * DorberoIdUnityComponent game object. Each Login builds an AppleSignInRequest, which enables that
 * updater so Update pumps the manager every frame, starts the login, and switches the updater off
 * again in a Done callback. A success with an Apple ID authorization code resolves with that code
 * as a UTF-8 string. A missing code, another credential type, or the error callback all resolve
 * with an error response instead of rejecting.
 */
using System;
using AppleAuth;
using AppleAuth.Enums;
using AppleAuth.Interfaces;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class AppleAuthManagerUpdater : MonoBehaviour
    {
        /// <summary>
        /// Assigned by AppleSignInService right after AddComponent; the null check in Update makes
        /// the component do nothing until then.
        /// </summary>
        public IAppleAuthManager appleAuthManager;

        void Update()
        {
            if (appleAuthManager != null)
            {
                appleAuthManager.Update();
            }
        }
    }

    internal class AppleSignInRequest : Promise<AppleSignInResponse>
    {
        public AppleSignInRequest(IAppleAuthManager appleAuthManager, AppleAuthManagerUpdater updater)
        {
            // Enabled before the login starts, so the manager is pumped while the request is in
            // flight.
            updater.enabled = true;

            var args = new AppleAuthLoginArgs(LoginOptions.IncludeEmail, null);
            appleAuthManager.LoginWithAppleId(args, OnLoginSuccess, OnLoginError);
            // Runs on either outcome, so the updater stays off between logins.
            Done(() => updater.enabled = false);
        }

        void OnLoginSuccess(ICredential credential)
        {
            LogReceivedCredentials(credential);

            string token = null;

            var credentialAsAppleIdCredential = credential as IAppleIDCredential;
            if (credentialAsAppleIdCredential != null)
            {
                var authCode = credentialAsAppleIdCredential.AuthorizationCode;
                if (authCode != null)
                {
                    // AuthorizationCode arrives as bytes; its UTF-8 text becomes the token the
                    // backend receives.
                    token = System.Text.Encoding.UTF8.GetString(authCode);
                }
            }

            // A null token here means either the credential was not an Apple ID credential or it
            // carried no authorization code.
            if (token != null)
            {
                Resolve(AppleSignInResponse.CreateSuccessfulResponse(token));
            }
            else
            {
                Resolve(AppleSignInResponse.CreateErrorResponse());
            }
        }

        void OnLoginError(IAppleError error)
        {
            LogReceivedError(error);
            Resolve(AppleSignInResponse.CreateErrorResponse());
        }

        void LogReceivedCredentials(ICredential credential)
        {
            // Email and real-user status are logged only for Apple ID credentials; password and
            // other credentials log just the user.
            if (DorberoIdDebug.IsEnabled())
            {
                var credentialAsAppleIdCredential = credential as IAppleIDCredential;
                var credentialAsPasswordCredential = credential as IPasswordCredential;

                if (credentialAsAppleIdCredential != null)
                {
                    var email = credentialAsAppleIdCredential.Email;
                    var status = credentialAsAppleIdCredential.RealUserStatus;

                    var info = string.Format("AppleSignIn Success User: {0} Email: {1} Status: {2}", credential.User, email, status);
                    DorberoIdDebug.LogDebug(info);
                }
                else if (credentialAsPasswordCredential != null)
                {
                    var info = string.Format("AppleSignIn Success User: {0}", credential.User);
                    DorberoIdDebug.LogDebug(info);
                }
                else
                {
                    var info = string.Format("AppleSignIn Success User: {0}", credential.User);
                    DorberoIdDebug.LogDebug(info);
                }
            }
        }

        void LogReceivedError(IAppleError error)
        {
            if (DorberoIdDebug.IsEnabled())
            {
                var err = string.Format("AppleSignIn Error Code: {0} Reason: {1} Description: {2}", error.Code, error.LocalizedFailureReason, error.LocalizedDescription);
                DorberoIdDebug.LogError(err);
            }
        }
    }

    internal class AppleSignInService : IAppleSignInService
    {
        private readonly IAppleAuthManager _appleAuthManager;
        private readonly AppleAuthManagerUpdater _updater;

        public AppleSignInService(IAppleAuthManager appleAuthManage)
        {
            _appleAuthManager = appleAuthManage;

            // Each construction adds a further updater component to the shared game object.
            _updater = DorberoIdUnityComponent.Instance.gameObject.AddComponent<AppleAuthManagerUpdater>();
            _updater.appleAuthManager = _appleAuthManager;
            _updater.enabled = false;
        }

        IPromise<AppleSignInResponse> IAppleSignInService.Login()
        {
            // With no manager, Login throws synchronously instead of returning an error response.
            if (_appleAuthManager == null)
            {
                throw new NotSupportedException();
            }

            return new AppleSignInRequest(_appleAuthManager, _updater);
        }
    }
}
