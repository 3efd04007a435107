/*
 * The settings panel of a level's window (UIMatch3Window): its close button asks whether to quit
 * the level, in the quit window (QuitMatch3Window).
 */
using UnityEngine;

public class UIMatch3SettingsPanel : MonoBehaviour
{
    private const string QUIT_WINDOW = "QuitMatch3Window";

    public void OnButtonCloseMatch3Click()
    {
        UIMainController.Instance.GetWindow(QUIT_WINDOW).OpenWindow();
    }
}
