/*
 * Game Center implementation in which authentication and achievement completion go through
 * SimpleGC. The callback always reports success without waiting for any result.
 */
using UnityEngine.SocialPlatforms;

public class IOSGameCenterSocialServicesPlatform : UnityNativeSocialServicesPlatform
{
    public override void Authenticate(bool isManually = false)
    {
        SimpleGC.Instance.AuthenticateUser();
    }

    public override bool IsAchievementsSupported()
    {
        return true;
    }

    public override void ReportProgress(IAchievement achievment, System.Action<bool> callback)
    {
        SimpleGC.Instance.AchievementCompleted(achievment.GameCenterId);
        callback(true);
    }
}
