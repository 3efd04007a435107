/*
 * AnalyticsController's trackers of the marketing events (GameServerTracker, gsTracker: Adjust, Facebook's
 * app events and AppsFlyer, as AdjustAnalyticsSettings names them): the friends invited hand on to it.
 */
public partial class AnalyticsController
{
	public readonly GameServerTracker gsTracker = new GameServerTracker();

	public AppsFlyerAnalytics AppsFlyerAnalytics { get; } = new AppsFlyerAnalytics();

	partial void OnAllFriendsInvited()
	{
		gsTracker.TrackAllFriendsInvited();
	}

	partial void OnNewFriendsInvited(int previousCount, int count)
	{
		gsTracker.TrackFriendsInvite(previousCount, count);
	}
}
