// Stand-in for Mintegral's Unity plugin: no ad is served here.
// A request with an ad unit id loads; showing a loaded video prints a line and raises the manager's events.
using System;
using System.Collections.Generic;

public class MTGInterstitialVideoInfo
{
    public string adUnitId;
}

public static class MintegralManager
{
    public class MTGRewardData
    {
        public bool converted;
        public override string ToString() => "converted: " + converted;
    }

    public static Action<string> onRewardedVideoLoadSuccessEvent, onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent, onRewardedVideoShownFailedEvent;
    public static Action onRewardedVideoShownEvent;
    public static Action<MTGRewardData> onRewardedVideoClosedEvent;
    public static Action<string> onInterstitialVideoLoadedEvent, onInterstitialVideoFailedEvent, onInterstitialVideoShownEvent, onInterstitialVideoShownFailedEvent, onInterstitialVideoDismissedEvent;
}

public static class Mintegral
{
    static readonly HashSet<string> rewardedReady = new HashSet<string>(), interstitialReady = new HashSet<string>();

    internal static void Reset()
    {
        rewardedReady.Clear();
        interstitialReady.Clear();
        MintegralManager.onRewardedVideoLoadSuccessEvent = MintegralManager.onRewardedVideoLoadedEvent = null;
        MintegralManager.onRewardedVideoFailedEvent = MintegralManager.onRewardedVideoShownFailedEvent = null;
        MintegralManager.onRewardedVideoShownEvent = null;
        MintegralManager.onRewardedVideoClosedEvent = null;
        MintegralManager.onInterstitialVideoLoadedEvent = MintegralManager.onInterstitialVideoFailedEvent = null;
        MintegralManager.onInterstitialVideoShownEvent = MintegralManager.onInterstitialVideoShownFailedEvent = null;
        MintegralManager.onInterstitialVideoDismissedEvent = null;
    }

    /// <summary>
    /// Empty here, while Mintegral's plugin starts its SDK with the app id and key.
    /// </summary>
    public static void initMTGSDK(string appId, string appKey)
    {
    }

    public static void setConsentStatusInfoType(int status)
    {
    }

    public static void cleanAllVideoFileCache(string adUnitId) => rewardedReady.Remove(adUnitId);

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
    }

    public static void loadInterstitialVideoPluginsForAdUnits(MTGInterstitialVideoInfo[] infos)
    {
    }

    /// <summary>
    /// Loads at once and raises the load events before returning, while Mintegral's plugin requests
    /// the video over the network and raises them later.
    /// </summary>
    public static void requestRewardedVideo(string adUnitId)
    {
        if (string.IsNullOrEmpty(adUnitId))
        {
            MintegralManager.onRewardedVideoFailedEvent?.Invoke("No fill: no ad unit id");
            return;
        }
        rewardedReady.Add(adUnitId);
        MintegralManager.onRewardedVideoLoadSuccessEvent?.Invoke(adUnitId);
        MintegralManager.onRewardedVideoLoadedEvent?.Invoke(adUnitId);
    }

    public static bool isVideoReadyToPlay(string adUnitId) => rewardedReady.Contains(adUnitId);

    public static void showRewardedVideo(string adUnitId, string rewardId, string userId)
    {
        if (!rewardedReady.Remove(adUnitId))
        {
            MintegralManager.onRewardedVideoShownFailedEvent?.Invoke(adUnitId);
            return;
        }
        Console.WriteLine("Mintegral: rewarded video shown (" + adUnitId + ")");
        MintegralManager.onRewardedVideoShownEvent?.Invoke();
        MintegralManager.onRewardedVideoClosedEvent?.Invoke(new MintegralManager.MTGRewardData { converted = true });
    }

    public static void requestInterstitialVideoAd(string adUnitId)
    {
        if (string.IsNullOrEmpty(adUnitId))
        {
            MintegralManager.onInterstitialVideoFailedEvent?.Invoke("No fill: no ad unit id");
            return;
        }
        interstitialReady.Add(adUnitId);
        MintegralManager.onInterstitialVideoLoadedEvent?.Invoke(adUnitId);
    }

    public static void showInterstitialVideoAd(string adUnitId)
    {
        if (!interstitialReady.Remove(adUnitId))
        {
            MintegralManager.onInterstitialVideoShownFailedEvent?.Invoke(adUnitId);
            return;
        }
        Console.WriteLine("Mintegral: interstitial video shown (" + adUnitId + ")");
        MintegralManager.onInterstitialVideoShownEvent?.Invoke(adUnitId);
        MintegralManager.onInterstitialVideoDismissedEvent?.Invoke(adUnitId);
    }
}
