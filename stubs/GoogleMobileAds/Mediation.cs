// Stand-in for the Google Mobile Ads SDK's mediation adapters (GoogleMobileAds.Api.Mediation.*): the
// extras base class and the Vungle, Fyber, ironSource and Unity Ads consent setters. There are no
// networks to mediate here: the setters do nothing.
namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public enum VungleConsent
    {
        ACCEPTED = 1,
        DENIED = 2
    }

    public static class Vungle
    {
        public static void UpdateConsentStatus(VungleConsent consentStatus)
        {
        }
    }

    public class VungleRewardedVideoMediationExtras : MediationExtras
    {
        public void SetAllPlacements(string[] placements)
        {
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.Fyber
{
    public static class Fyber
    {
        public static void SetGDPRConsent(bool gdprConsent)
        {
        }

        public static void SetGDPRConsentString(string gdprConsentString)
        {
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.IronSource
{
    public static class IronSource
    {
        public static void SetConsent(bool consent)
        {
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static void SetGDPRConsentMetaData(bool consent)
        {
        }
    }
}
