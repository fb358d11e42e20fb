// Stand-in for the EasyMobile Unity package: no ad, share sheet or toast exists here.
// Ads become ready when the runtime starts and are used up when shown; shows, shares and toasts print a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace EasyMobile
{
    public enum InterstitialAdNetwork { UnityAds, Chartboost }

    public enum RewardedAdNetwork { UnityAds, Chartboost }

    public enum EEARegionStatus { InEEA, NotInEEA, Unknown }

    public class AdPlacement
    {
        public static readonly AdPlacement Default = new AdPlacement();
    }

    public static class RuntimeManager
    {
        public static bool IsInitialized() => Advertising.initialized;

        /// <summary>
        /// Here every network's ads are ready the moment Init runs; in the EasyMobile package an ad
        /// becomes ready only after its network has loaded one.
        /// </summary>
        public static void Init()
        {
            Advertising.initialized = true;
            Advertising.interstitials.UnionWith((InterstitialAdNetwork[])Enum.GetValues(typeof(InterstitialAdNetwork)));
            Advertising.rewarded.UnionWith((RewardedAdNetwork[])Enum.GetValues(typeof(RewardedAdNetwork)));
        }
    }

    public static class Advertising
    {
        const InterstitialAdNetwork DefaultInterstitial = InterstitialAdNetwork.UnityAds;
        const RewardedAdNetwork DefaultRewarded = RewardedAdNetwork.UnityAds;
        internal static bool initialized;
        internal static readonly HashSet<InterstitialAdNetwork> interstitials = new HashSet<InterstitialAdNetwork>();
        internal static readonly HashSet<RewardedAdNetwork> rewarded = new HashSet<RewardedAdNetwork>();
        public static bool DataPrivacyConsent { get; private set; }
        public static event Action<RewardedAdNetwork, AdPlacement> RewardedAdCompleted;

        internal static void Reset()
        {
            initialized = DataPrivacyConsent = false;
            interstitials.Clear();
            rewarded.Clear();
            RewardedAdCompleted = null;
        }

        public static void GrantDataPrivacyConsent() => DataPrivacyConsent = true;
        public static void RevokeDataPrivacyConsent() => DataPrivacyConsent = false;

        public static bool IsInterstitialAdReady(InterstitialAdNetwork network = DefaultInterstitial) => interstitials.Contains(network);
        public static bool IsRewardedAdReady(RewardedAdNetwork network = DefaultRewarded) => rewarded.Contains(network);

        public static void ShowInterstitialAd(InterstitialAdNetwork network = DefaultInterstitial)
        {
            if (interstitials.Remove(network)) Console.WriteLine("EasyMobile: " + network + " interstitial shown");
        }

        public static void ShowRewardedAd(RewardedAdNetwork network = DefaultRewarded)
        {
            if (!rewarded.Remove(network)) return;
            Console.WriteLine("EasyMobile: " + network + " rewarded ad shown");
            RewardedAdCompleted?.Invoke(network, AdPlacement.Default);
        }
    }

    public static class Privacy
    {
        static readonly string[] EEACountries = { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LI", "LT", "LU", "MT", "NL", "NO", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS" };

        // Answers from the region of the current culture; Unknown where the culture names no region.
        public static void IsInEEARegion(Action<EEARegionStatus> callback)
        {
            string culture = CultureInfo.CurrentCulture.Name;
            if (!culture.Contains('-'))
            {
                callback(EEARegionStatus.Unknown);
                return;
            }
            string region = new RegionInfo(culture).TwoLetterISORegionName;
            callback(Array.IndexOf(EEACountries, region) >= 0 ? EEARegionStatus.InEEA : EEARegionStatus.NotInEEA);
        }
    }

    public static class Sharing
    {
        public static void ShareTexture2D(Texture2D texture, string filename, string message, string subject) =>
            Console.WriteLine("Share: " + message + " [" + texture?.name + "]");
    }

    public static class NativeUI
    {
        public static void ShowToast(string message, bool isLongToast) => Console.WriteLine("Toast: " + message);
    }
}
