/*
 * Builds the list of Android login controllers, and every controller shares the given overlay.
 * Google sign-in and Google Play Games are added only when their flags in DorberoSettings.Instance
 * are set, while Facebook is always appended last. With both flags off, the list holds only the
 * Facebook controller.
 */
using System.Collections.Generic;
using AppleAuth;
using AppleAuth.IOS.NativeMessages;
using UnityEngine;
using PayloadDeserializer = AppleAuth.IOS.NativeMessages.PayloadDeserializer;

namespace BackOfficeSDK
{
    class AndroidSocialLoginService : ISocialLoginFactory
    {
        public List<ILoginServiceController> CreateLoginControllers(OverlayController overlay)
        {
            var result = new List<ILoginServiceController>();
            if (DorberoSettings.Instance.IsGoogleAuthAndroidEnabled)
            {
                // The Google client id from settings is passed into the sign-in service here.
                var googleSignIn = new GoogleSignInService(DorberoSettings.Instance.GoogleClientId);
                result.Add(new GoogleLoginServiceController(overlay, googleSignIn));
            }
            
            if (DorberoSettings.Instance.IsGooglePlayAuthEnabled)
            {
                var googlePlaySignIn = new GooglePlayLoginService();
                result.Add(new GooglePlayLoginServiceController(overlay, googlePlaySignIn));
            }
            result.Add(new FacebookLoginServiceController(overlay));
            return result;
        }
    }
}
