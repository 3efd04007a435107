/*
 * Tells whether the game can reach its server: the device has a network and the game server
 * answered its last call. When it can't, the game server is asked to check again, so the answer
 * catches up once the network is back, and, when asked to, the player is told with the lost
 * connection dialog.
 */
using UnityEngine;

public class ConnectionController : MonoSingleton<ConnectionController>
{
    public bool HasInetConnection(bool showDialog = false)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameServer.Instance.IsOnline())
        {
            return true;
        }

        GameServer.Instance.CheckServerForce();
        if (showDialog)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(UIConstants.DIALOG_LOST_CONNECTION, null, TypeMessage.CheckConnection);
        }
        return false;
    }
}
