// Stand-in for the Google Sign-In plugin's Google.Impl side: the pending sign-in (a future that a
// coroutine waits on and that fills a TaskCompletionSource) and the hidden object that runs its
// coroutine. The sign-in ends during the next frame, as the GAME_SIGNIN setting says.
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

namespace Google.Impl
{
    public class SignInFuture : IDisposable
    {
        public bool Pending { get; private set; } = true;

        public IEnumerator WaitForResult(TaskCompletionSource<GoogleSignInUser> taskSource)
        {
            yield return null;
            if (!Pending)
            {
                taskSource.TrySetCanceled();
                yield break;
            }
            Pending = false;
            if (Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok")
            {
                Debug.Log("GoogleSignIn: signed in as Test User");
                taskSource.TrySetResult(new GoogleSignInUser { AuthCode = "test-google-auth-code", DisplayName = "Test User" });
            }
            else
            {
                Debug.Log("GoogleSignIn: sign-in cancelled");
                taskSource.TrySetCanceled();
            }
        }

        public void Dispose()
        {
            Pending = false;
        }
    }

    public class SignInHelperObject : MonoBehaviour
    {
        private static SignInHelperObject _instance;

        public static SignInHelperObject Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("SignInHelperObject");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<SignInHelperObject>();
                }
                return _instance;
            }
        }
    }
}
