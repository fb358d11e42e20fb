// Stand-in for the Google Mobile Ads mediation adapters: each records the consent it is given.
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation.Chartboost;

namespace GoogleMobileAds.Api.Mediation.Chartboost
{
    // The consent that each mediation network was last given, by network name.
    public static class MediationConsent
    {
        public static readonly Dictionary<string, bool> consent = new Dictionary<string, bool>();
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public enum VungleConsent { ACCEPTED, DENIED }

    public static class Vungle
    {
        public static void UpdateConsentStatus(VungleConsent status) => MediationConsent.consent["Vungle"] = status == VungleConsent.ACCEPTED;
    }
}

namespace GoogleMobileAds.Api.Mediation.MoPub
{
    public static class MoPub
    {
        public static void Initialize(string adUnitId)
        {
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static void SetGDPRConsentMetaData(bool consent) => MediationConsent.consent["UnityAds"] = consent;
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void SetHasUserConsent(bool consent) => MediationConsent.consent["AppLovin"] = consent;
    }
}
