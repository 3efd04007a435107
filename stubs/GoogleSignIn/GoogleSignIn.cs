// Stand-in for the Google Sign-In plugin (namespace Google): its configuration, the signed-in user and
// the sign-in errors. A sign-in answers as the GAME_SIGNIN setting says: "ok" signs in as the test user
// with a test auth code, anything else (or unset) is a cancelled sign-in. Nothing reaches a network.
using System;
using Google.Impl;
using UnityEngine;

namespace Google
{
    public class GoogleSignIn
    {
        private static GoogleSignIn _defaultInstance;

        public static GoogleSignInConfiguration Configuration { get; set; }

        public static GoogleSignIn DefaultInstance
        {
            get { return _defaultInstance ?? (_defaultInstance = new GoogleSignIn()); }
        }

        public SignInFuture GetSignInFuture()
        {
            Debug.Log("GoogleSignIn: sign-in started");
            return new SignInFuture();
        }

        public void SignOut()
        {
            Debug.Log("GoogleSignIn: signed out");
        }

        public class SignInException : Exception
        {
            public SignInException(GoogleSignInStatusCode status, string message) : base(message)
            {
                Status = status;
            }

            public GoogleSignInStatusCode Status { get; private set; }
        }
    }

    public class GoogleSignInConfiguration
    {
        public string WebClientId { get; set; }

        public bool RequestAuthCode { get; set; }

        public string[] AdditionalScopes { get; set; }
    }

    public class GoogleSignInUser
    {
        public string AuthCode { get; internal set; }

        public string DisplayName { get; internal set; }
    }

    public enum GoogleSignInStatusCode
    {
        Error,
        NetworkError
    }
}
