/*
 * Wraps Unity's active social platform for sign-in state, user id and score reporting.
 * Authenticate does nothing here but can be overridden, and achievements are reported as
 * unsupported.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UnityNativeSocialServicesPlatform : ISocialServicePlatform
{
    public virtual void Authenticate(bool isManually = false)
    {
    }

    public bool IsAuthenticated()
    {
        return Social.Active.localUser.authenticated;
    }

    public string GetLocalUserId()
    {
        return Social.Active.localUser.id;
    }

    public virtual void ReportScore(long score, string board, Action<bool> callback)
    {
        // The score is passed on with its callback; Social.Active reports success or failure
        // through it.
        Social.Active.ReportScore((long)score, board, callback);
    }

    /// <summary>
    /// Returns false so that callers skip ReportProgress, which throws in this class.
    /// </summary>
    public virtual bool IsAchievementsSupported() {
        return false;    
    }
    
    public virtual void ReportProgress(IAchievement achievment, Action<bool> callback) {
        throw new NotSupportedException();
    }
    
    public virtual bool IsGooglePlayButtonVisible() {
        return false;    
    }

    public virtual void Disconnect() {
        throw new NotImplementedException();
    }
    
   
}
