/*
 * Push notification callbacks: a received reward token, a received push token, or a token error.
 */
using UnityEngine;

public interface IRemoteNotificationsEventHandler
{
    void OnPNReceived(string rewardToken);
    void OnPNTokenReceived(string pushToken);
    void OnPNTokenError(string error);
}
