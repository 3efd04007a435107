// Stand-in for the Google Mobile Ads SDK's RewardedAd and its event arguments (GoogleMobileAds.Api).
// Whether an ad loads is the GAME_ADS setting's say: "ready" = loads succeed; anything else (or unset) =
// no fill, the load fails with an error. A loaded ad, when shown, plays to its end: it raises the
// opening, the reward and the closed events during the next frames. Nothing reaches a network.
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// LoadAd decides fill only when its posted callback runs. Show clears the loaded flag at once,
    /// so each load allows one show, and a second Show raises OnAdFailedToShow instead.
    /// </summary>
    public class RewardedAd
    {
        private readonly string _adUnitId;
        private bool _loaded;
        private ResponseInfo _responseInfo;

        public RewardedAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;

        public event EventHandler<EventArgs> OnAdOpening;

        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;

        public event EventHandler<Reward> OnUserEarnedReward;

        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Never raised here, whereas the SDK raises it when a shown ad earns revenue.
        /// </summary>
        public event EventHandler<AdValueEventArgs> OnPaidEvent;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("RewardedAd: loading " + _adUnitId);
            MainThread.Post(() =>
            {
                if (Environment.GetEnvironmentVariable("GAME_ADS") == "ready")
                {
                    _loaded = true;
                    _responseInfo = new ResponseInfo();
                    Debug.Log("RewardedAd: loaded " + _adUnitId);
                    Raise(OnAdLoaded, EventArgs.Empty);
                }
                else
                {
                    Debug.Log("RewardedAd: no fill for " + _adUnitId);
                    Raise(OnAdFailedToLoad, new AdErrorEventArgs { Message = "No fill." });
                }
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
            {
                MainThread.Post(() => Raise(OnAdFailedToShow, new AdErrorEventArgs { Message = "The ad is not ready to be shown." }));
                return;
            }
            _loaded = false;
            Debug.Log("RewardedAd: showing " + _adUnitId);
            MainThread.Post(() =>
            {
                Raise(OnAdOpening, EventArgs.Empty);
                MainThread.Post(() =>
                {
                    Debug.Log("RewardedAd: played to its end");
                    Raise(OnUserEarnedReward, new Reward { Type = "Reward", Amount = 1 });
                    MainThread.Post(() => Raise(OnAdClosed, EventArgs.Empty));
                });
            });
        }

        public ResponseInfo GetResponseInfo()
        {
            return _responseInfo;
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null) handler(this, args);
        }
    }

    public class ResponseInfo
    {
        public string GetMediationAdapterClassName()
        {
            return "StandInAdapter";
        }

        public string GetResponseId()
        {
            return "test-response";
        }
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    public class AdValueEventArgs : EventArgs
    {
        public AdValue AdValue { get; set; }
    }

    public class AdValue
    {
        public enum PrecisionType
        {
            Unknown,
            Estimated,
            Precise
        }

        public PrecisionType Precision { get; set; }

        public long Value { get; set; }

        public string CurrencyCode { get; set; }
    }
}
