/*
 * Info popup that hides the game window's HUD while open and shows it again on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITournamentInfoPopUp : UIBaseWindow
{
    public override void OpenWindow()
    {
        base.OpenWindow();

        UIMainController.Instance.GetWindow<UIGameWindow>(UIWindowType.GameUI.ToString()).HideHUD(UIAnimationMode.Default);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        UIMainController.Instance.GetWindow<UIGameWindow>(UIWindowType.GameUI.ToString()).ShowHUD(false);
    }  
}
