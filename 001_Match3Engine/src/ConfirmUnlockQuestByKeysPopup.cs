/*
 * A popup with three actions: accept and decline close it with an Accepted or Denied result, and
 * invite declines before opening the invitation window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmUnlockQuestByKeysPopup : UIPopupWindow
{
    public void OnInviteButtonClick()
    {
        // The popup is closed with a Denied result before the invitation window is opened.
        OnDeclineButtonClick();
        UIInvitationWindow invitationWindow = UIMainController.Instance.GetWindow<UIInvitationWindow>("Invitation");
        invitationWindow.OpenWindow();
    }
    
    public void OnAcceptButtonClick()
    {
        CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
    }

    public void OnDeclineButtonClick()
    {
        CloseWindow(new PopupCallbackParameters { CallbackType = PopupCallbackType.Denied });
    }
}
