/*
 * Ties a special event window to the task window found under _invokerKey. OnInit subscribes to
 * that window's open and close events, and ResetEvent removes those subscriptions. On open, the
 * code checks that the event is available and started, that it has a streak part with nonzero
 * progress levels, and that the task window uses the default behaviour. If so, it loads the
 * configured prefab under the game window and opens it with the event item. On close, it closes
 * the loaded window by its stored name.
 */
using UnityEngine;

public class UIEventPartForTaskWindow : EventPart
{
    [SerializeField]
    private string _invokerKey;

    [SerializeField]
    private AssetBundleGameObject _window;

    private string _windowName;

    public override void OnInit()
    {
        var parentWindow = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(_invokerKey);
        if (parentWindow != null)
        {
            parentWindow.OnWindowOpen += ParentWindow_OnWindowOpen;
            parentWindow.OnWindowClosed += ParentWindow_OnWindowClosed;
        }
    }

    public override void ResetEvent()
    {
        base.ResetEvent();
        var parentWindow = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(_invokerKey);
        if (parentWindow != null)
        {
            parentWindow.OnWindowOpen -= ParentWindow_OnWindowOpen;
            parentWindow.OnWindowClosed -= ParentWindow_OnWindowClosed;
        }
    }

    private void ParentWindow_OnWindowOpen()
    {
        if (!EventItem.IsAvailable() || !EventItem.IsStarted())
            return;

        var part = EventItem.GetPart<StreakEventPart>();

        if (part == null) return;

        // Nothing is shown while the streak part reports zero progress levels.
        if (part.ProgressLevels == 0) return;

        var window = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(_invokerKey);

        if (window.CurrentBehaviour is DefaultTaskWindowBehaviour)
        {
            UIGameWindow gameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            // The returned name is kept so the close handler can find and close the same window
            // later.
            _windowName = UIMainController.Instance.LoadWindowByPrefab(_window.GetSource(), true, gameWindow);
            if (_windowName != null)
            {
                UIMainController.Instance.GetWindow<UISpecialEventWindow>(_windowName).OpenWindow(EventItem);
            }
        }
    }

    private void ParentWindow_OnWindowClosed()
    {
        // _windowName stays empty until a window has been loaded, so closing the task window
        // before that does nothing.
        if (string.IsNullOrEmpty(_windowName)) return;

        var window = UIMainController.Instance.GetWindow<UISpecialEventWindow>(_windowName);
        if (window == null) return;
        window.CloseWindow();
    }
}
