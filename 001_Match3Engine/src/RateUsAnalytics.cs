/*
 * Sends rate-us analytics. RateUs posts a custom DevToDev event with the rating value and the
 * current Default-mode level, and RateUsPositive logs a parameterless Firebase event.
 */
using Assets.Scripts.CustomAnalyticsEvents;
using Firebase.Analytics;
using UnityEngine;

[CreateAssetMenu(fileName = "RateUsAnalytics", menuName = "Scriptable Objects/Analytics/RateUsAnalytics")]
public class RateUsAnalytics : ScriptableObject, IRateUsAnalytics
{
    public void RateUs(int value)
    {
        var dto = new RateUsDto
        {
            value = value, levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level()
        };
        MonoSingleton<DevToDevSystem>.Instance.Custom(dto);
    }

    // FirebaseAnalytics
    public void RateUsPositive()
    {
        FirebaseAnalytics.LogEvent("RateUsPositive");
    }
}

/// <summary>
/// The attributes map the fields to the event parameter names level_id and value.
/// </summary>
[AnalyticsEventName("RateUs")]
public class RateUsDto
{
    [AnalyticsParameterName("level_id")]
    public int levelId;
    
    [AnalyticsParameterName("value")]
    public int value;
}
