/*
 * Forwards push-notification callbacks to the game and analytics singletons, and skips any
 * singleton that has no instance yet.
 */
using DevToDev;
using UnityEngine;


public class GSRemoteNotificationsEventHandler : IRemoteNotificationsEventHandler
{
    public void OnPNReceived(string rewardToken)
    {
        // Each target is checked with HasInstance first, so a push that arrives before a
        // controller exists only skips that controller's call.
        if (MonoSingleton<GameController>.HasInstance) {
            MonoSingleton<GameController>.Instance.OnPNReceived();
        }
        
        if (MonoSingleton<AnalyticsController>.HasInstance) {
            MonoSingleton<AnalyticsController>.Instance.TrackPN(rewardToken);
        }
    }

    public void OnPNTokenReceived(string pushToken)
    {
        if (MonoSingleton<AnalyticsController>.HasInstance) {
            MonoSingleton<AnalyticsController>.Instance.TrackPNToken(pushToken);
        }   
    }

    public void OnPNTokenError(string error)
    {
        if (MonoSingleton<AnalyticsController>.HasInstance) {
            MonoSingleton<AnalyticsController>.Instance.TrackPNTokenError(error);
        }
    }
}
