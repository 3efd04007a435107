/*
 * Wraps the Google Sign-In plugin's future-based sign-in in a GoogleSignInPromise. The constructor
 * sets the global GoogleSignIn configuration once, asking for a server auth code and the email
 * scope; later constructions keep the first configuration. Login signs out, then runs the sign-in
 * future on the helper object's coroutine, which completes a TaskCompletionSource. The task's
 * fault, cancellation or result is then mapped onto the promise's network-error, error, cancelled
 * or token methods. What is passed on is the auth code, not an ID token.
 */
using System;
using System.Threading.Tasks;
using Google;
using Google.Impl;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class GoogleSignInService : IGoogleSignInService
    {
        public GoogleSignInService(string webClientId)
        {
            // The configuration is global, so a second service with a different client id has no
            // effect beyond this log.
            if (GoogleSignIn.Configuration == null)
            {
                GoogleSignIn.Configuration = new GoogleSignInConfiguration
                {
                    WebClientId = webClientId,
                    RequestAuthCode = true,
                    AdditionalScopes = new string[] { "https://www.googleapis.com/auth/userinfo.email" }
                };
            }
            else
            {
                DorberoIdDebug.LogError("Ignoring new GoogleSignIn Configuration because it has been already set");
            }
        }

        GoogleSignInPromise IGoogleSignInService.Login()
        {
            // Signing out first means every attempt begins from a signed-out state.
            ClearCache();

            var future = GoogleSignIn.DefaultInstance.GetSignInFuture();
            var taskSource = new TaskCompletionSource<GoogleSignInUser>();
            SignInHelperObject.Instance.StartCoroutine(future.WaitForResult(taskSource));

            var promise = new GoogleSignInPromise();
            // If the promise finishes while the future is still pending, the future is disposed.
            promise.Done(() => {
                if (future.Pending)
                {
                    future.Dispose();
                }
            });

            // ExecuteSynchronously runs the handler on the thread that completes the task, which
            // is the coroutine that WaitForResult runs on.
            taskSource.Task.ContinueWith(task => OnAuthenticationFinished(task, promise), TaskContinuationOptions.ExecuteSynchronously);
            return promise;
        }

        void OnAuthenticationFinished(Task<GoogleSignInUser> task, GoogleSignInPromise promise)
        {
            LogResponse(task);

            if (task.IsFaulted)
            {
                var exception = GetTaskError(task);

                // A network error is reported only when the first inner exception has NetworkError
                // status; any other fault becomes a plain error.
                if (exception != null && exception.Status == GoogleSignInStatusCode.NetworkError)
                {
                    promise.SendNetworkError();
                }
                else
                {
                    promise.SendError();
                }
            }
            else if (task.IsCanceled)
            {
                promise.SendCancelled();
            }
            else
            {
                var token = task.Result.AuthCode;
                promise.SendToken(token);

                // On Android the session is also signed out right after a success.
                if (Application.platform == RuntimePlatform.Android)
                {
                    ClearCache();
                }
            }
        }

        private void ClearCache()
        {
            GoogleSignIn.DefaultInstance.SignOut();
        }

        void LogResponse(Task<GoogleSignInUser> task)
        {
            if (DorberoIdDebug.IsEnabled())
            {
                if (task.IsFaulted)
                {
                    var ex = GetTaskError(task);

                    if (ex != null)
                    {
                        var info = string.Format("GoogleSignIn Failed Status: {0} Message: {1}", ex.Status, ex.Message);
                        DorberoIdDebug.LogError(info);
                    }
                    else
                    {
                        var info = string.Format("GoogleSignIn Got Unexpected Exception?!? {0}", task.Exception);
                        DorberoIdDebug.LogError(info);
                    }
                }
                else if (task.IsCanceled)
                {
                    DorberoIdDebug.LogDebug("GoogleSignIn Cancelled");
                }
                else
                {
                    var info = string.Format("GoogleSignIn Success User Name: {0}", task.Result.DisplayName);
                    DorberoIdDebug.LogDebug(info);
                }
            }
        }

        /// <summary>
        /// Returns the first inner exception cast to SignInException, or null when there are none.
        /// </summary>
        GoogleSignIn.SignInException GetTaskError(Task<GoogleSignInUser> task)
        {
            using (var enumerator = task.Exception.InnerExceptions.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    var exception = (GoogleSignIn.SignInException)enumerator.Current;
                    return exception;
                }
            }

            return null;
        }
    }
}
