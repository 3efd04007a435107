/*
 * Popup whose Continue button closes it, disables the level load event and shows the match-3 start
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReceiveKeysPopup : UIBaseWindow
{
    public void OnContinueButtonClick()
    {
        CloseWindow();
        Match3Engine.LevelLoadController.DisableEvent();
        GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
    }
}
