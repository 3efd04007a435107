/*
 * What the reminders lead to. Rating the game from the rate-us popup asks the store for its in-app
 * review: the review is requested from Google Play, then its flow is launched.
 */
using System.Collections;

public static class GameReminders
{
	public static void RateUsProcess(RateUsLocation location)
	{
		AndroidInAppReviewManager reviews = MonoSingleton<AndroidInAppReviewManager>.Instance;
		reviews.StartCoroutine(RequestAndLaunchReview(reviews));
	}

	private static IEnumerator RequestAndLaunchReview(AndroidInAppReviewManager reviews)
	{
		yield return reviews.RequestInAppReview();
		reviews.LaunchInAppReviewFlow();
	}
}
