/// <summary>
/// Platform that only toggles a local authenticated flag, notifying active windows with
/// SocialServicesUpdated on Authenticate and Disconnect. It reports achievements as unsupported, so
/// SocialServices skips achievement reports through it. The local user id still comes from Unity's
/// active Social platform.
/// </summary>
public class MockSocialServicesPlatform : ISocialServicePlatform
{
    private bool _isAuthethicated;

    public void Authenticate(bool isManually = false)
    {
        _isAuthethicated = true;
        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs() {eventType = UIEventType.SocialServicesUpdated});
    }

    public string GetLocalUserId()
    {
        return UnityEngine.Social.Active.localUser.id;
    }

    public bool IsAchievementsSupported()
    {
        return false;
    }

    public bool IsAuthenticated()
    {
        return _isAuthethicated;
    }

    public void ReportProgress(IAchievement achievment, System.Action<bool> callback)
    {
    }

    public void ReportScore(long score, string board, System.Action<bool> callback)
    {
    }

    public bool IsGooglePlayButtonVisible()
    {
        return true;
    }

    public void Disconnect()
    {
        _isAuthethicated = false;
        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs() {eventType = UIEventType.SocialServicesUpdated});
    }
}
