/*
 * Social service contract: authentication, the local user id, score reports to a named board and
 * achievement progress reports with success callbacks, a Google Play button visibility check, and
 * disconnect.
 */
using System;


public interface ISocialServicePlatform
{
    bool IsAuthenticated();
    void Authenticate(bool isManually = false);
    string GetLocalUserId();
    void ReportScore(long score, string board, Action<bool> callback);
    bool IsAchievementsSupported();
    void ReportProgress(IAchievement achievment, Action<bool> callback);
    bool IsGooglePlayButtonVisible();
    void Disconnect();
}
