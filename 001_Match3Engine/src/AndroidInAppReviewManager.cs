/*
 * Wraps the Google Play in-app review API in two coroutines that share one cached review-info
 * object. RequestInAppReview asks Play for a review flow and stores the result in _playReviewInfo,
 * and LaunchInAppReviewFlow later shows the review using that stored object. A request must finish
 * before a launch, so callers can yield on the returned Coroutine first. Failures are only logged.
 */
using System.Collections;
using Google.Play.Review;
using UnityEngine;

public class AndroidInAppReviewManager : MonoSingleton<AndroidInAppReviewManager>
{
    private PlayReviewInfo _playReviewInfo;
    private readonly ReviewManager _reviewManager = new ReviewManager();

    public void LaunchInAppReviewFlow()
    {
        StartCoroutine(LaunchReviewFlow());
    }

    public Coroutine RequestInAppReview()
    {
        return StartCoroutine(RequestReview());
    }

    private IEnumerator RequestReview()
    {
        var requestFlowOperation = _reviewManager.RequestReviewFlow();
        yield return requestFlowOperation;
        if (requestFlowOperation.Error != ReviewErrorCode.NoError) {
            Debug.LogError("RequestFlowOperation ERROR " + requestFlowOperation.Error);
            yield break;
        }

        _playReviewInfo = requestFlowOperation.GetResult();
    }
    
    private IEnumerator LaunchReviewFlow()
    {
        var launchFlowOperation = _reviewManager.LaunchReviewFlow(_playReviewInfo);
        yield return launchFlowOperation;
        // The review info is cleared whatever the outcome, so every launch needs a fresh request
        // first.
        _playReviewInfo = null;
        if (launchFlowOperation.Error != ReviewErrorCode.NoError) {
            Debug.LogError("LaunchFlowOperation ERROR " + launchFlowOperation.Error);
            yield break;
        }
    }
}
