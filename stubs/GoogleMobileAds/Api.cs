// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): no ad is served here.
// A load with an ad unit id succeeds and one without fails; showing a loaded ad prints a line and raises its events.
using System;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { Bottom }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, while the plugin's Initialize starts the Mobile Ads SDK with the app
        /// id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public static AdRequest Last;
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            /// <summary>
            /// These ignore their argument here, while the plugin's builder adds it to the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build() => Last = request;
        }
    }

    public class BannerView : AdClient
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId, "banner")
        {
        }

        // A loaded banner shows until it is hidden.
        public void LoadAd(AdRequest request)
        {
            if (!string.IsNullOrEmpty(adUnitId)) Host.banner = adUnitId;
            Load();
        }

        public void Show()
        {
            if (IsLoaded()) Host.banner = adUnitId;
        }

        public void Hide()
        {
            if (Host.banner == adUnitId) Host.banner = null;
        }
    }

    public class InterstitialAd : AdClient
    {
        public InterstitialAd(string adUnitId) : base(adUnitId, "interstitial")
        {
        }

        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            if (Open()) Close();
        }
    }

    public class RewardBasedVideoAd : AdClient
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base(null, "rewarded video")
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open()) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
