/*
 * Maps each of the 13 view keys used by ResourceLoader to a landscape prefab path relative to a
 * Resources folder, written without a file extension.
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
    class ResourceMapperLandscape : IResourceMapper
    {
        private readonly Dictionary<string, string> _viewPathes;

        public ResourceMapperLandscape()
        {
            // Callers must match these keys exactly. "EmailOfFbConnection" points to the folder
            // "EmailOrFBConnection", so the key and folder spellings differ.
            _viewPathes = new Dictionary<string, string>()
            {
                {"Canvas", "Prefabs/UICanvas"},
                {"Header", "Prefabs/Header/Window - Head"},
                {"LoadingScreen", "Prefabs/LoadingScreen/Window - LoadingScreen"},
                {"CodeEntering", "Prefabs/CodeEntering/Window - CodeEntering"},
                {"ConnectedAccount", "Prefabs/ConnectedAccount/Window - ConnectedAccount"},
                {"EmailOfFbConnection", "Prefabs/EmailOrFBConnection/Window - EmailOrFBConnection"},
                {"Settings", "Prefabs/Settings/Window - Settings"},
                {"LoginWithEmail", "Prefabs/LoginWithEmail/Window - LoginWithEmail"},
                {"MainWindow", "Prefabs/MainWindow/Window - Main"},
                {"SignOut", "Prefabs/SignOut/Window - SignOut"},
                {"SuccessfulConnection", "Prefabs/SuccessfulConnection/Window - SuccessfulConnection"},
                {"NoConnection", "Prefabs/NoConnection/Window - NoConnection"},
                {"ErrorWindow", "Prefabs/ErrorWindow/Window - Error"}
            };
        }

        public string GetResourcePath(string key)
        {
            // The dictionary indexer throws KeyNotFoundException for any key not listed above.
            return _viewPathes[key];
        }
    }
}
