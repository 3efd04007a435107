// Stand-in for the Google Play In-App Review plugin (Google.Play.Review): asking for the review flow
// and launching it. There is no store here: both operations end during the next frame without error,
// and the launch is only logged.
using UnityEngine;

namespace Google.Play.Review
{
    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            Debug.Log("Play review: review flow requested");
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("Play review: review flow launched");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }

    public class PlayReviewInfo
    {
    }

    public class VoidResult
    {
    }

    public enum ReviewErrorCode
    {
        NoError
    }

    // An operation that a coroutine can yield; it is done from the frame after it was made.
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        private readonly int _frame = Time.frameCount;
        private readonly TResult _result;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            _result = result;
            Error = error;
        }

        public TError Error { get; private set; }

        public override bool keepWaiting { get { return Time.frameCount <= _frame; } }

        public TResult GetResult()
        {
            return _result;
        }
    }
}
