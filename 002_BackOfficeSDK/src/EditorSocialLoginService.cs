/*
 * In the editor, only a Facebook login controller is created, and it uses the given overlay.
 */
using System.Collections.Generic;

namespace BackOfficeSDK {
    class EditorSocialLoginService : ISocialLoginFactory {
        public List<ILoginServiceController> CreateLoginControllers(OverlayController overlay) {
            var result = new List<ILoginServiceController>();
            result.Add(new FacebookLoginServiceController(overlay));
            return result;
        }
    }
}
