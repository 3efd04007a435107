/*
 * Creates the SDK's platform-dependent services: local storage and a server client keyed by the
 * production flag, a canvas manager, and user-app and social-login services chosen by the Unity
 * runtime platform. Every method is virtual, so a subclass can replace single parts.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class DorberoIdFactory : IDorberoIdFactory
    {
        public DorberoIdFactory()
        {
        }

        public virtual DorberoIdLocalStorage CreateLocalStorage(bool isProduction)
        {
            return new DorberoIdLocalStorage(isProduction);
        }

        public virtual ICanvasManager CreateCanvasManager()
        {
            return new CanvasManager();
        }

        public virtual DorberoIdServer CreateServer(short applicationId, bool isProduction)
        {
            const string testUrl = "https://id-test.example/";
            const string prodUrl = "https://id.example/";
            // When the BACKOFFICE_URL environment variable is set, it overrides both built-in base
            // URLs regardless of isProduction.
            var url = System.Environment.GetEnvironmentVariable("BACKOFFICE_URL") ?? (isProduction ? prodUrl : testUrl);
            return new DorberoIdServer(url, applicationId, new DorberoIdServerRequestFactory());
        }

        /// <summary>
        /// Android and iPhone players get native implementations. Any other platform, including the
        /// editor, falls back to the editor service.
        /// </summary>
        public virtual IUserAppsService CreateUserAppsService()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return new UserAppsAndroidService();
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return new UserAppsIosService();
            }

            return new UserAppsEditorService();
        }

        /// <summary>
        /// Uses the same platform split as CreateUserAppsService.
        /// </summary>
        public virtual ISocialLoginFactory CreateSocialLoginFactory()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return new AndroidSocialLoginService();
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return new IosSocialLoginService();
            }

            return new EditorSocialLoginService();
        }
    }
}
