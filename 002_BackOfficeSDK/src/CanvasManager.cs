/*
 * Chooses a window manager by orientation: a screen taller than wide gets the portrait manager,
 * and any other screen, including a square one, gets the landscape manager. Each manager is built
 * once, on first request, with its own resource mapper and loader, and is then reused. Each also
 * gets a predicate that decides from the auth button count whether the login screen is split.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    class CanvasManager : ICanvasManager
    {
        IWindowManager _landscapeWindowManager;
        IWindowManager _portraitWindowManager;

        IWindowManager ICanvasManager.GetCurrentWindowManager()
        {
            if (Screen.height > Screen.width)
            {
                return GetOrCreatePortraitWindowManager();
            }
            return GetOrCreateLandscapeWindowManager();
        }

        IWindowManager GetOrCreateLandscapeWindowManager()
        {
            if(_landscapeWindowManager == null)
            {
                var mapper = new ResourceMapperLandscape();
                var loader = new ResourceLoader(mapper);
                _landscapeWindowManager = new WindowManager(loader, LoginScreenSplitLandscapePredicate);
            }
            return _landscapeWindowManager;
        }

        IWindowManager GetOrCreatePortraitWindowManager()
        {
            if (_portraitWindowManager == null)
            {
                var mapper = new ResourceMapperPortrait();
                var loader = new ResourceLoader(mapper);
                _portraitWindowManager = new WindowManager(loader, LoginScreenSplitPortraitPredicate);
            }
            return _portraitWindowManager;
        }

        /// <summary>
        /// The ratio is width over height. Example: 1920x1080 gives about 1.78, so counts of 1 and
        /// 2 both return true, and zero or three or more buttons always return true.
        /// </summary>
        bool LoginScreenSplitLandscapePredicate(int authButtonsCount)
        {
            switch(authButtonsCount)
            {
                case 1: return (float)Screen.width/Screen.height > 1.5f;
                case 2: return (float)Screen.width/Screen.height > 1.35f;
                default:
                  return true;                
            }            
        }

        /// <summary>
        /// Example: 1080x1920 gives 0.5625, which passes the 0.53 and 0.48 limits but not 0.6, so
        /// only a single button returns false.
        /// </summary>
        bool LoginScreenSplitPortraitPredicate(int authButtonsCount)
        {
            switch(authButtonsCount)
            {
                case 1: return (float)Screen.width/Screen.height > 0.6f;
                case 2: return (float)Screen.width/Screen.height > 0.53f;
                case 3: return (float)Screen.width/Screen.height > 0.48f;
                default:
                  return true;                
            }            
        }
    }
}
