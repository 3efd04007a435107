/*
 * Builds the iOS login controllers in display order, and all of them share the given overlay.
 * Apple sign-in comes first when enabled in settings, then Facebook always, then Google sign-in
 * when its iOS flag is set.
 */
using System.Collections.Generic;
using AppleAuth;
using AppleAuth.IOS.NativeMessages;
using AppleAuth.Interfaces;
using UnityEngine;

namespace BackOfficeSDK {
    class IosSocialLoginService : ISocialLoginFactory {
        public List<ILoginServiceController> CreateLoginControllers(OverlayController overlay) {
            var result = new List<ILoginServiceController>();
            // The Apple controller also needs the plugin to report the current platform as
            // supported, even when the setting is on.
            if(DorberoSettings.Instance.IsAppleAuthEnabled && AppleAuthManager.IsCurrentPlatformSupported)
            {
                var appleManager = new AppleAuthManager(new PayloadDeserializer());
                var appleSignInService = new AppleSignInService(appleManager);
                result.Add(new AppleLoginServiceController(overlay, appleSignInService));
            }
            result.Add(new FacebookLoginServiceController(overlay));
            if (DorberoSettings.Instance.IsGoogleAuthIosEnabled) {
                var googleSignIn = new GoogleSignInService(DorberoSettings.Instance.GoogleClientId);
                result.Add(new GoogleLoginServiceController(overlay, googleSignIn));
            }
            return result;
        }
    }
}
