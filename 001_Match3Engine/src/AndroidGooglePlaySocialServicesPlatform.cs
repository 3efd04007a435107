/*
 * Google Play implementation. Authenticate starts the connection through GplayServices, with
 * OnConnectedToGPlayServices as the callback. Achievements are reported through Unity's active
 * Social platform.
 */
using WSDK.Referrals;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Debug = UnityEngine.Debug;



public class AndroidGooglePlaySocialServicesPlatform : UnityNativeSocialServicesPlatform
{
    public override void Authenticate(bool isManually = false)
    {
        GplayServices.InitAndConnect(isManually, OnConnectedToGPlayServices);
    }

    public override bool IsAchievementsSupported()
    {
        return true;
    }

    public override void ReportProgress(IAchievement achievment, System.Action<bool> callback)
    {
        // Uses the Google Play id; progress 100.0 marks the achievement fully complete.
        Social.Active.ReportProgress(achievment.GooglePlayId, 100.0, callback);
    }

    public override bool IsGooglePlayButtonVisible()
    {
        return true;
    }

    public override void Disconnect()
    {
        GplayServices.Disconnect();
    }
    
    public void OnConnectedToGPlayServices()
    {
        Debug.Log("OnConnectedToGPlayServices : " + RefferalsManager.GetInstance().IsNotInit());
        // Returns when the referrals manager is not initialised. Otherwise the local user id goes
        // into both id slots, with null and Int32.MinValue passed for every other argument.
        if (RefferalsManager.GetInstance().IsNotInit())
        {
            return;
        }

        RefferalsManager manager = RefferalsManager.GetInstance();
        string lowLvlUserID = GetLocalUserId();
        string lowLvlH5UserID = GetLocalUserId();

        manager.SaveUser(null, null, System.Int32.MinValue, System.Int32.MinValue, System.Int32.MinValue, System.Int32.MinValue, null,
                         System.Int32.MinValue, null, lowLvlUserID, lowLvlH5UserID, null);
    }
}
