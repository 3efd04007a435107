/*
 * A request to a rewarded video unit to show a video for one placement. The unit reports the
 * video's steps (opened, started, ended, closed) and its result: ShowSucces once the video was
 * watched to its end and earned its reward, ShowFailed when no video could be played. Each step
 * raises the request's event of the same name.
 */
using System;

namespace Advertising
{
    public class ShowAdvertisingRequest
    {
        public ShowAdvertisingRequest(string placement)
        {
            Placement = placement;
        }

        public event Action<ShowAdvertisingRequest> OnShowSuccesEvent;
        public event Action<ShowAdvertisingRequest, RewardedVideoError.ShowCode> OnShowFailedEvent;
        public event Action<ShowAdvertisingRequest> OnVideoOpenedEvent;
        public event Action<ShowAdvertisingRequest> OnVideoClosedEvent;
        public event Action<ShowAdvertisingRequest> OnVideoStartEvent;
        public event Action<ShowAdvertisingRequest> OnVideoEndEvent;

        public string Placement { get; private set; }

        public void ShowSucces()
        {
            Raise(OnShowSuccesEvent);
        }

        public void ShowFailed(RewardedVideoError.ShowCode code)
        {
            if (OnShowFailedEvent != null)
                OnShowFailedEvent(this, code);
        }

        public void VideoOpened()
        {
            Raise(OnVideoOpenedEvent);
        }

        public void VideoClosed()
        {
            Raise(OnVideoClosedEvent);
        }

        public void VideoStart()
        {
            Raise(OnVideoStartEvent);
        }

        public void VideoEnd()
        {
            Raise(OnVideoEndEvent);
        }

        private void Raise(Action<ShowAdvertisingRequest> handler)
        {
            if (handler != null)
                handler(this);
        }
    }
}
