// Stand-in for the Google Mobile Ads SDK's MobileAds and its request settings (GoogleMobileAds.Api):
// initialization, the request configuration and ad requests. Initialization answers during the next
// frame; the settings change nothing, as there is no ad network to send them to.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation;
using UnityEngine;
using UnityEngine.Networking;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(Action<InitializationStatus> initCompleteAction)
        {
            Debug.Log("MobileAds.Initialize");
            MainThread.Post(() =>
            {
                if (initCompleteAction != null) initCompleteAction(new InitializationStatus());
            });
        }

        public static void SetRequestConfiguration(RequestConfiguration requestConfiguration)
        {
        }
    }

    public class InitializationStatus
    {
    }

    public enum TagForChildDirectedTreatment
    {
        Unspecified = -1,
        False = 0,
        True = 1
    }

    public class RequestConfiguration
    {
        public class Builder
        {
            public Builder SetTestDeviceIds(List<string> testDeviceIds)
            {
                return this;
            }

            public Builder SetTagForChildDirectedTreatment(TagForChildDirectedTreatment tag)
            {
                return this;
            }

            public RequestConfiguration build()
            {
                return new RequestConfiguration();
            }
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddMediationExtras(MediationExtras extras)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
