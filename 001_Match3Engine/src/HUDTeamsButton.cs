/*
 * Drives the HUD teams button. Init binds the button to the teams controller and keeps a
 * no-connection marker in step with team and network events. OpenTeamsWindow picks which dialog to
 * open from the player's level, connectivity and team state. Init must run before OpenTeamsWindow,
 * which reads the controller Init stores.
 */
using Assets.Scripts.Core;
using Core;
using UnityEngine;

public class HUDTeamsButton : MonoBehaviour
{
    public GameObject NoConnection;
    private Teams.TeamsControllerExtended _teamsController;

    /// <summary>
    /// The checks run in a fixed order. Too low a level shows the info dialog and no connection
    /// stops. An undefined team state asks the controller to resolve it. After that come a current
    /// team, a pending invite, and finally the info dialog as the fallback.
    /// </summary>
    public void OpenTeamsWindow()
    {
        var minLevel = StorageController.Instance.Progress.Match3Level >= _teamsController.DefaultMinLevel;
        UpdateNoConnection();

        if (!minLevel)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamsInfoDialog");
        }
        else if (!ConnectionController.Instance.HasInetConnection(true))
        {
            return;
        }
        else if (_teamsController.MyTeamState == Teams.MyTeamState.Undefined)
        {
            _teamsController.GetMyTeamStateUndefined();
        }
        else if (_teamsController.CurrentTeam != null)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamsMainDialog");
        }
        else if (_teamsController.InvitedTeam != null)
        {
            // The invite is cleared after any callback, so it is offered only once. Accepting
            // joins or requests by team type; denying shows the info dialog.
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamInvitedDialog", popupParams =>
            {
                if (popupParams.CallbackType == PopupCallbackType.Accepted)
                {
                    _teamsController.JoinRequest(_teamsController.InvitedTeam);
                }
                else if (popupParams.CallbackType == PopupCallbackType.Denied)
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamsInfoDialog");
                }

                _teamsController.InvitedTeam = null;
            }, _teamsController.InvitedTeam);
        }
        else
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamsInfoDialog");
        }
    }

    public void Init()
    {
        Unsubscribe();
        _teamsController = GameManager.Managers.TeamsController;
        _teamsController.OnMyTeamReady += OnMyTeamReady;
        _teamsController.OnYouWasKicked += UpdateNoConnection;
        _teamsController.OnFailedRecieveTeam += UpdateNoConnection;
        UpdateNoConnection();
    }

    private void OnDestroy()
    {
        Unsubscribe();
    }

    private void Unsubscribe()
    {
        if (_teamsController == null)
        {
            return;
        }

        _teamsController.OnMyTeamReady -= OnMyTeamReady;
        _teamsController.OnYouWasKicked -= UpdateNoConnection;
        _teamsController.OnFailedRecieveTeam -= UpdateNoConnection;
    }

    private void OnMyTeamReady(Teams.MyTeamItem team)
    {
        UpdateNoConnection();
    }

    private void UpdateNoConnection()
    {
        // The marker shows while the team state is undefined or the device is offline.
        NoConnection.SetActive(_teamsController.MyTeamState == Teams.MyTeamState.Undefined || !ConnectionController.Instance.HasInetConnection(false));
    }
}
