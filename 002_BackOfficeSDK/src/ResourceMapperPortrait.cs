/*
 * Uses the same 13 keys as the landscape mapper, swapping in portrait prefabs for Canvas, Header,
 * EmailOfFbConnection and LoginWithEmail, while the other nine paths are identical.
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
    class ResourceMapperPortrait : IResourceMapper
    {
        private readonly Dictionary<string, string> _viewPathes;

        public ResourceMapperPortrait()
        {
            // Keeping this key set equal to the landscape one lets either mapper be passed to
            // ResourceLoader without a lookup failing in one orientation.
            _viewPathes = new Dictionary<string, string>()
            {
                {"Canvas", "Prefabs/UICanvas Portrait"},
                {"Header", "Prefabs/Header/Window - Head Portrait"},
                {"LoadingScreen", "Prefabs/LoadingScreen/Window - LoadingScreen"},
                {"CodeEntering", "Prefabs/CodeEntering/Window - CodeEntering"},
                {"ConnectedAccount", "Prefabs/ConnectedAccount/Window - ConnectedAccount"},
                {"EmailOfFbConnection", "Prefabs/EmailOrFBConnection/Window - EmailOrFBConnection Portrait"},
                {"Settings", "Prefabs/Settings/Window - Settings"},
                {"LoginWithEmail", "Prefabs/LoginWithEmail/Window - LoginWithEmail Portrait" },
                {"MainWindow", "Prefabs/MainWindow/Window - Main"},
                {"SignOut", "Prefabs/SignOut/Window - SignOut"},
                {"SuccessfulConnection", "Prefabs/SuccessfulConnection/Window - SuccessfulConnection"},
                {"NoConnection", "Prefabs/NoConnection/Window - NoConnection"},
                {"ErrorWindow", "Prefabs/ErrorWindow/Window - Error"}
            };
        }

        public string GetResourcePath(string key)
        {
            // Unlisted keys throw KeyNotFoundException from the dictionary indexer.
            return _viewPathes[key];
        }
    }
}
