/*
 * A ScriptableObject purchase handler that reports deposits through the tracker held by
 * AnalyticsController; the Tracker property fetches it again on each access.
 */
using Assets.Scripts.Meta;
using com.adjust.sdk;
using UnityEngine;
using UnityEngine.Analytics;

[CreateAssetMenuAttribute(fileName = "GameServerTrackerAnalytics", menuName = "Scriptable Objects/Analytics/GameServerTrackerAnalytics")]
public class GameServerTrackerAnalyticsImpl : ScriptableObject, IIapEventHandler, IEventHandler
{
    public GameServerTracker Tracker { get { return MonoSingleton<AnalyticsController>.Instance.gsTracker; } }

    public void OnNewPurchaseProcessed(IIapProduct iapProduct, SourceParameters sourceParams, int depositsCount, float totalMoneySpent)
    {
        // Subtracting this purchase's USD price gives the total before it. For example, 15.98
        // spent with a 4.99 product gives 10.99, so the range check sees the crossing.
        float previousMoneyValue = totalMoneySpent - iapProduct.PriceUsd;
        Tracker.TrackTotalMoneySpentChanged(previousMoneyValue, totalMoneySpent);
        // The first deposit sends both the one-off event and the counted event with value 1.
        if (depositsCount == 1)
        {
            Tracker.TrackBecomeDepositor();
        }
        if (depositsCount > 0)
        {
            Tracker.TrackBecomeDepositor(depositsCount);
        }
    }
}
