// Stand-in for the Sign in with Apple plugin's AppleAuthManager (namespace AppleAuth) and its login
// arguments. Apple sign-in exists only on Apple platforms, which the stand-in player is not. A login
// answers as the GAME_SIGNIN setting says: "ok" gives the test user's Apple ID credential, anything else
// (or unset) a "cancelled" error. The answer is raised from Update() in a later frame, as the plugin's
// callbacks are. Nothing reaches a network.
using System;
using System.Text;
using AppleAuth.Enums;
using AppleAuth.Interfaces;
using AppleAuth.IOS.NativeMessages;
using UnityEngine;

namespace AppleAuth
{
    public class AppleAuthManager : IAppleAuthManager
    {
        private Action _pending;
        private int _pendingFrame;

        public AppleAuthManager(PayloadDeserializer payloadDeserializer)
        {
        }

        public static bool IsCurrentPlatformSupported
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer; }
        }

        public void LoginWithAppleId(AppleAuthLoginArgs loginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback)
        {
            Debug.Log("Apple sign-in: login started");
            _pendingFrame = Time.frameCount;
            _pending = () =>
            {
                if (Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok")
                {
                    Debug.Log("Apple sign-in: signed in as test-user");
                    bool withEmail = (loginArgs.Options & LoginOptions.IncludeEmail) != 0;
                    var credential = new AppleIdCredential("test-user", Encoding.UTF8.GetBytes("test-apple-auth-code"), withEmail ? "test-user@example.com" : null);
                    if (successCallback != null) successCallback(credential);
                }
                else
                {
                    Debug.Log("Apple sign-in: cancelled");
                    if (errorCallback != null) errorCallback(new AppleError(1001, "The user canceled the authorization.", "Cancelled"));
                }
            };
        }

        public void Update()
        {
            if (_pending == null || Time.frameCount <= _pendingFrame) return;
            var answer = _pending;
            _pending = null;
            answer();
        }

        private sealed class AppleIdCredential : IAppleIDCredential
        {
            public AppleIdCredential(string user, byte[] authorizationCode, string email)
            {
                User = user;
                AuthorizationCode = authorizationCode;
                Email = email;
            }

            public string User { get; private set; }

            public byte[] AuthorizationCode { get; private set; }

            public string Email { get; private set; }

            public RealUserStatus RealUserStatus { get { return RealUserStatus.LikelyReal; } }
        }

        private sealed class AppleError : IAppleError
        {
            public AppleError(int code, string description, string reason)
            {
                Code = code;
                LocalizedDescription = description;
                LocalizedFailureReason = reason;
            }

            public int Code { get; private set; }

            public string LocalizedDescription { get; private set; }

            public string LocalizedFailureReason { get; private set; }
        }
    }

    public struct AppleAuthLoginArgs
    {
        public AppleAuthLoginArgs(LoginOptions options, string nonce = null)
        {
            Options = options;
        }

        public LoginOptions Options { get; private set; }
    }
}
