/*
 * Manages banner, interstitial and rewarded ads: it picks a per-store set of ad unit ids,
 * initializes Google Mobile Ads, MoPub, Mintegral and EasyMobile, then keeps ads loaded and shows
 * them through ordered fallback chains across networks. Callers must run setupAdunit before
 * initAds, since every init and request reads adunits. initAds fixes the internal order:
 * initMintegral sets isMintegralEnable and isMintegralFirst before rewarded setup and the request
 * methods read them. Shown ads are refilled from their close or dismiss callbacks. Rewards from
 * the AdMob, Mintegral and EasyMobile paths all reach GameController.instance.rewardImage through
 * a zero-delay Timer.Schedule. The consent state from CUtils shapes each ad request and is pushed
 * to the networks by update_network_consent.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using EasyMobile;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api.Mediation.Chartboost;
using GoogleMobileAds.Api.Mediation.Vungle;
using Mopub = GoogleMobileAds.Api.Mediation.MoPub.MoPub;
using GoogleMobileAds.Api.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.AppLovin;

public class AdmobController : MonoBehaviour {
	BannerView bannerView;
	public InterstitialAd interstitial;
	public InterstitialAd inhouseInterstitial;
	public RewardBasedVideoAd rewardBasedVideo;
	public MyAdunit adunits;
	/// <summary>
	/// Set in Awake; other scripts such as the GDPR toggle reach the controller through it.
	/// </summary>
	public static AdmobController instance;
	/// <summary>
	/// Set when Mintegral reports a loaded interstitial, and cleared when one is shown or fails to
	/// show. ShowInterstitial relies on this flag instead of querying the SDK.
	/// </summary>
	public bool mintegralFullAdsAvailable;
	/// <summary>
	/// Decided in initMintegral and false only for the isAmazonApp build. It stays false until
	/// initMintegral runs, so rewarded setup must come after it.
	/// </summary>
	public bool isMintegralEnable;
	/// <summary>
	/// When true, Mintegral is tried before the other networks in ShowInterstitial and
	/// ShowRewardBasedVideo; otherwise it is tried near the end.
	/// </summary>
	public bool isMintegralFirst;
	private void Awake () {
		instance = this;
	}
	/// <summary>
	/// Picks the ad unit set for the first store flag that is true, checked in this order:
	/// isAmazonApp, isPlayStore, isSamsung, isHuawei, isMi, isAptiode, else others. If several
	/// flags are true, the earliest wins.
	/// </summary>
	public void setupAdunit () {
		if (ConfigController.instance.config.isAmazonApp) {
			adunits = ConfigController.instance.config.admob.amazon;
		} else if (ConfigController.instance.config.isPlayStore) {
			adunits = ConfigController.instance.config.admob.playstore;
		} else if (ConfigController.instance.config.isSamsung) {
			adunits = ConfigController.instance.config.admob.samsung;
		} else if (ConfigController.instance.config.isHuawei) {
			adunits = ConfigController.instance.config.admob.huawei;
		} else if (ConfigController.instance.config.isMi) {
			adunits = ConfigController.instance.config.admob.mi;
		} else if (ConfigController.instance.config.isAptiode) {
			adunits = ConfigController.instance.config.admob.aptiode;
		} else {
			adunits = ConfigController.instance.config.admob.others;
		}
	}
	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// Registers handlers on the shared RewardBasedVideoAd singleton and, when Mintegral is
	/// enabled, on MintegralManager's static rewarded events. Each call adds the handlers again, so
	/// it is meant to run once from initAds.
	/// </summary>
	void InitRewardedVideo () {
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;

		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		if (isMintegralEnable) {
			MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
			MintegralManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
			MintegralManager.onRewardedVideoLoadSuccessEvent += onRewardedVideoLoadSuccessEvent;
			MintegralManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
			MintegralManager.onRewardedVideoShownFailedEvent += onRewardedVideoShownFailedEvent;
			MintegralManager.onRewardedVideoShownEvent += onRewardedVideoShownEvent;

			// Clears cached video files for the Mintegral reward unit before loading the plugin
			// for that single unit.
			Mintegral.cleanAllVideoFileCache (adunits.mintegralReward);
			string[] tmpList = new string[] {
				adunits.mintegralReward
			};
			Mintegral.loadRewardedVideoPluginsForAdUnits (tmpList);
		}
	}
	/// <summary>
	/// If Mintegral fails to show, falls back to an AdMob rewarded video when one is loaded, then
	/// asks Mintegral for a new video in either case.
	/// </summary>
	void onRewardedVideoShownFailedEvent (string adUnitId) {
		print ("onRewardedVideoShownFailedEvent: " + adUnitId);
		if (this.rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		}
		Mintegral.requestRewardedVideo (adunits.mintegralReward);
	}
	void onRewardedVideoShownEvent () {
		print ("onRewardedVideoShownEvent");
	}

	void onRewardedVideoFailedEvent (string errorMsg) {
		print ("onRewardedVideoFailedEvent: " + errorMsg);
	}

	/// <summary>
	/// The reward is granted only when Mintegral marks the view as converted. In both cases a new
	/// rewarded load is started for AdMob and, if needed, for Mintegral.
	/// </summary>
	void onRewardedVideoClosedEvent (MintegralManager.MTGRewardData rewardData) {
		if (rewardData.converted) {
			// The zero-delay Timer.Schedule hands the reward to the game outside the SDK callback,
			// the same as the other reward paths.
			Timer.Schedule (this, 0f, () => {
				GameController.instance.rewardImage ();
			});
			print ("onRewardedVideoClosedEvent: " + rewardData.ToString ());
		} else {
			print ("onRewardedVideoClosedEvent: No Reward");
		}
		RequestRewardBasedVideo ();
	}
	public void RequestBanner () {
		// Creates a smart banner at the bottom and loads it at once. HandleAdLoaded hides it, so
		// it appears only after ShowBanner.
		bannerView = new BannerView (adunits.Banner, AdSize.SmartBanner, AdPosition.Bottom);
		// Called when an ad request has successfully loaded.
		bannerView.OnAdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.OnAdOpening += HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		bannerView.OnAdClosed += HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		bannerView.LoadAd (CreateAdRequest ());
	}
	/// <summary>
	/// Only creates the AdMob interstitial and wires its events; RequestInterstitial does the
	/// loading.
	/// </summary>
	public void initInterstitial () {
		interstitial = new InterstitialAd (adunits.Interstitial);
		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is clicked.
		interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the user returned from the app after an ad click.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
	}
	public void initInterstitialinhouse () {
		inhouseInterstitial = new InterstitialAd (adunits.inhouseInterstitial);
		// Called when an ad request has successfully loaded.
		inhouseInterstitial.OnAdLoaded += HandleInhouseInterstitialLoaded;
		// Called when an ad request failed to load.
		inhouseInterstitial.OnAdFailedToLoad += HandleInhouseInterstitialFailedToLoad;
		// Called when an ad is clicked.
		inhouseInterstitial.OnAdOpening += HandleInhouseInterstitialOpened;
		// Called when the user returned from the app after an ad click.
		inhouseInterstitial.OnAdClosed += HandleInhouseInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		inhouseInterstitial.OnAdLeavingApplication += HandleInhouseInterstitialLeftApplication;
	}
	/// <summary>
	/// Loads only when the ad exists and is not already loaded. A null ad, before
	/// initInterstitialinhouse runs, is skipped silently.
	/// </summary>
	public void RequestInhouseInterstitial () {
		if (inhouseInterstitial != null && !inhouseInterstitial.IsLoaded () == true) {
			// Load an interstitial ad
			inhouseInterstitial.LoadAd (CreateFullAdRequest ());
		}

	}
	public void RequestInterstitial () {

		// The else branch also runs when the ad is already loaded, not only when it is null.
		if (interstitial != null && !interstitial.IsLoaded () == true) {
			// Load an interstitial ad
			interstitial.LoadAd (CreateFullAdRequest ());

		} else {
			print ("null admob");
		}
		// Mintegral is asked for an interstitial only while none is flagged as available, so
		// repeated calls after a load do not stack requests.
		if (!mintegralFullAdsAvailable && isMintegralEnable) {
			Mintegral.requestInterstitialVideoAd (adunits.mintegralFull);
		}
	}
	void initMintegral () {
		// Simplified Chinese devices outside the isMi build switch to the huawei set's Mintegral
		// ids, replacing the ones chosen by setupAdunit.
		if (ConfigController.instance.config.isMi == false && Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			adunits.mintegralFull = ConfigController.instance.config.admob.huawei.mintegralFull;
			adunits.mintegralReward = ConfigController.instance.config.admob.huawei.mintegralReward;
			adunits.mintegralAppID = ConfigController.instance.config.admob.huawei.mintegralAppID;
		}

		// For example, a Play Store build on a Traditional Chinese device gets isMintegralFirst
		// true but keeps its own Mintegral ids, because only Simplified Chinese triggers the id
		// switch above.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified ||
			Application.systemLanguage == SystemLanguage.ChineseTraditional ||
			ConfigController.instance.config.isHuawei ||
			ConfigController.instance.config.isMi) {
			isMintegralFirst = true;
		} else {
			isMintegralFirst = false;
		}

		if (ConfigController.instance.config.isAmazonApp == true) {
			isMintegralEnable = false;
		} else {
			isMintegralEnable = true;
		}

		// SDK init and the interstitial plugin load happen here; the rewarded plugin is loaded
		// later in InitRewardedVideo.
		if (isMintegralEnable) {
			Mintegral.initMTGSDK (adunits.mintegralAppID, ConfigController.instance.config.mintegralAppKey);
			initMintegralInterstial ();
		}
	}
	void initMintegralInterstial () {
		if (isMintegralEnable) {
			MintegralManager.onInterstitialVideoLoadedEvent += onInterstitialVideoLoadedEvent;
			MintegralManager.onInterstitialVideoFailedEvent += onInterstitialVideoFailedEvent;
			MintegralManager.onInterstitialVideoDismissedEvent += onInterstitialVideoDismissedEvent;
			MintegralManager.onInterstitialVideoShownEvent += onInterstitialVideoShownEvent;
			MintegralManager.onInterstitialVideoShownFailedEvent += onInterstitialVideoShownFailedEvent;
			MTGInterstitialVideoInfo[] infos = new MTGInterstitialVideoInfo[] {
				new MTGInterstitialVideoInfo { adUnitId = adunits.mintegralFull }
			};
			Mintegral.loadInterstitialVideoPluginsForAdUnits (infos);
		}
	}
	void onRewardedVideoLoadSuccessEvent (string adUnitId) {
		print ("onRewardedVideoLoadSuccessEvent: " + adUnitId);
	}
	void onRewardedVideoLoadedEvent (string adUnitId) {
		print ("onRewardedVideoLoadedEvent: " + adUnitId);
	}
	/// <summary>
	/// This flag is the only signal ShowInterstitial uses to decide that a Mintegral interstitial
	/// can be shown.
	/// </summary>
	void onInterstitialVideoLoadedEvent (string adUnitId) {
		mintegralFullAdsAvailable = true;
		print ("onInterstitialVideoLoadSuccessEvent: " + adUnitId);
	}

	void onInterstitialVideoFailedEvent (string errorMsg) {
		print ("oFailedEvent: " + errorMsg);
	}

	void onInterstitialVideoShownEvent (string errorMsg) {
		print ("onInterstitialVideoShownEvent: " + errorMsg);
	}

	/// <summary>
	/// Clears the flag, then shows the AdMob interstitial if it is ready, otherwise starts loading
	/// one.
	/// </summary>
	void onInterstitialVideoShownFailedEvent (string adUnitId) {
		mintegralFullAdsAvailable = false;
		print ("onInterstitialVideoShownFailedEvent:  " + adUnitId);

		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {

			interstitial.LoadAd (CreateFullAdRequest ());

		}

	}

	/// <summary>
	/// Requests the next Mintegral interstitial after one is dismissed; mintegralFullAdsAvailable
	/// was already cleared when it was shown.
	/// </summary>
	void onInterstitialVideoDismissedEvent (string errorMsg) {
		print ("onInterstitialVideoShownDismissedEvent:");

		Mintegral.requestInterstitialVideoAd (adunits.mintegralFull);
	}

	/// <summary>
	/// Reloads the AdMob rewarded video and, when Mintegral is enabled, requests a Mintegral video
	/// only if none is ready. This needs InitRewardedVideo to have set rewardBasedVideo.
	/// </summary>
	public void RequestRewardBasedVideo () {

		// Consent is re-sent to the networks before each rewarded load, so the request reflects
		// the current choice.
		update_network_consent ();

		// Load the rewarded video ad with the request.
		rewardBasedVideo.LoadAd (CreateRewardAdRequest (), adunits.Reward);

		if (isMintegralEnable) {
			if (!Mintegral.isVideoReadyToPlay (adunits.mintegralReward)) {
				Mintegral.requestRewardedVideo (adunits.mintegralReward);
			}
		}

	}
	/// <summary>
	/// All four request builders are identical. With GDPR consent they build a plain request;
	/// without it they build the same request plus the npa extra, which asks AdMob for
	/// non-personalized ads.
	/// </summary>
	private AdRequest CreateAdRequest () {
		if (CUtils.IsGDPRConsent ()) {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		} else {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.AddExtra ("npa", "1")
				.Build ();
		}
	}

	private AdRequest CreateInhouseFullAdRequest () {
		if (CUtils.IsGDPRConsent ()) {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		} else {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.AddExtra ("npa", "1")
				.Build ();
		}
	}
	private AdRequest CreateFullAdRequest () {
		if (CUtils.IsGDPRConsent ()) {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		} else {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.AddExtra ("npa", "1")
				.Build ();
		}
	}
	private AdRequest CreateRewardAdRequest () {
		if (CUtils.IsGDPRConsent ()) {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		} else {
			return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("DC554530B2C01BD1E467AD3D8779BA7F")
				.AddKeyword ("puzzle game")
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.AddExtra ("npa", "1")
				.Build ();
		}

	}

	public void ShowBanner () {
		// Skips showing when ads have been removed; HideBanner has no such check.
		if (CUtils.IsAdsRemoved ()) return;

		if (bannerView != null) {
			bannerView.Show ();
		}

	}

	public void HideBanner () {
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	/// <summary>
	/// Returns true when some network was asked to show an ad. For example, with isMintegralFirst
	/// false, no AdMob ad loaded and EasyMobile's default network ready, the EasyMobile ad is
	/// shown, RequestInterstitial refills AdMob, and the result is true. When nothing is ready,
	/// both AdMob interstitials are requested and false is returned.
	/// </summary>
	public bool ShowInterstitial () {

		print ("mintegralFullAdsAvailable: " + mintegralFullAdsAvailable);

		if (isMintegralFirst) {
			if (mintegralFullAdsAvailable && isMintegralEnable) {
				print ("mintegralFullAdsAvailable: show");
				// The flag is cleared before showing, so a second call cannot try the same
				// Mintegral ad again.
				mintegralFullAdsAvailable = false;
				Mintegral.showInterstitialVideoAd (adunits.mintegralFull);
				return true;
			}

			if (interstitial != null && interstitial.IsLoaded ()) {
				print ("admobFullAdsAvailable: show ");
				interstitial.Show ();
				return true;
			}
			// Tries EasyMobile's default network, then its Chartboost network. Each show triggers
			// RequestInterstitial to refill AdMob, because these paths raise no AdMob close event.
			if (Advertising.IsInterstitialAdReady ()) {
				Advertising.ShowInterstitialAd ();
				RequestInterstitial ();
				return true;
			}
			if (Advertising.IsInterstitialAdReady (InterstitialAdNetwork.Chartboost)) {
				Advertising.ShowInterstitialAd (InterstitialAdNetwork.Chartboost);
				RequestInterstitial ();
				return true;
			}

			// The in-house interstitial is the last resort; the main AdMob interstitial is
			// requested before it is shown.
			if (inhouseInterstitial != null && inhouseInterstitial.IsLoaded ()) {
				print ("FullAdsAvailable: nofill ");
				RequestInterstitial ();
				inhouseInterstitial.Show ();
				return true;
			}
			RequestInterstitial ();
			RequestInhouseInterstitial ();
			return false;

		} else {
			// Same chain as above, with Mintegral moved after Chartboost.
			if (interstitial != null && interstitial.IsLoaded ()) {
				print ("admobFullAdsAvailable: show ");
				interstitial.Show ();
				return true;
			}
			if (Advertising.IsInterstitialAdReady ()) {
				Advertising.ShowInterstitialAd ();
				RequestInterstitial ();
				return true;
			}
			if (Advertising.IsInterstitialAdReady (InterstitialAdNetwork.Chartboost)) {
				Advertising.ShowInterstitialAd (InterstitialAdNetwork.Chartboost);
				RequestInterstitial ();
				return true;
			}

			if (mintegralFullAdsAvailable && isMintegralEnable) {
				print ("mintegralFullAdsAvailable: show");
				mintegralFullAdsAvailable = false;
				Mintegral.showInterstitialVideoAd (adunits.mintegralFull);
				return true;
			}

			if (inhouseInterstitial != null && inhouseInterstitial.IsLoaded ()) {
				print ("FullAdsAvailable: nofill ");
				RequestInterstitial ();
				inhouseInterstitial.Show ();
				return true;
			}
			RequestInterstitial ();
			RequestInhouseInterstitial ();
			return false;
		}
	}
	/// <summary>
	/// True only when Mintegral is enabled and its SDK reports the reward unit ready; the AdMob and
	/// EasyMobile rewarded sources are not considered.
	/// </summary>
	public bool isMintegralRewardAvailable () {
		if (isMintegralEnable && Mintegral.isVideoReadyToPlay (adunits.mintegralReward) == true) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Shows the first ready rewarded source in priority order and does nothing when none is ready.
	/// Unlike ShowInterstitial, it neither reports success nor requests new ads.
	/// </summary>
	public void ShowRewardBasedVideo () {
		if (isMintegralFirst) {
			if (isMintegralEnable && Mintegral.isVideoReadyToPlay (adunits.mintegralReward) == true) {
				Mintegral.showRewardedVideo (adunits.mintegralReward, "rewardid", "userId");
			} else if (rewardBasedVideo.IsLoaded ()) {
				rewardBasedVideo.Show ();
			} else if (Advertising.IsRewardedAdReady ()) {
				Advertising.ShowRewardedAd ();
			} else if (Advertising.IsRewardedAdReady (RewardedAdNetwork.Chartboost)) {
				Advertising.ShowRewardedAd (RewardedAdNetwork.Chartboost);
			}
		} else {
			// Order when Mintegral is not first: AdMob, EasyMobile default, EasyMobile Chartboost,
			// then Mintegral.
			if (rewardBasedVideo.IsLoaded ()) {
				rewardBasedVideo.Show ();
			} else if (Advertising.IsRewardedAdReady ()) {
				Advertising.ShowRewardedAd ();
			} else if (Advertising.IsRewardedAdReady (RewardedAdNetwork.Chartboost)) {
				Advertising.ShowRewardedAd (RewardedAdNetwork.Chartboost);
			} else if (isMintegralEnable && Mintegral.isVideoReadyToPlay (adunits.mintegralReward) == true) {
				Mintegral.showRewardedVideo (adunits.mintegralReward, "rewardid", "userId");
			}
		}

	}
	#region Banner callback handlers

	public void HandleAdLoaded (object sender, EventArgs args) {
		// Each loaded banner is hidden at once, so it stays off screen until ShowBanner is called.
		HideBanner ();
		print ("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print (
			"HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args) {
		print ("HandleAdOpened event received");
	}

	public void HandleAdClosed (object sender, EventArgs args) {
		print ("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, EventArgs args) {
		print ("HandleAdLeftApplication event received");
	}

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded (object sender, EventArgs args) {
		print ("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print (
			"HandleInterstitialFailedToLoad event received with message: "
					 + args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args) {
		print ("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args) {
		print ("HandleInterstitialClosed event received");
		// Refills the AdMob interstitial as soon as one is closed.
		this.RequestInterstitial ();
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args) {
		print (
		"HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded (object sender, EventArgs args) {
		print ("HandleRewardBasedVideoLoaded event received");

	}

	public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print (
			"HandleRewardBasedVideoFailedToLoad event received with message: "
					 + args.Message);
	}

	public void HandleRewardBasedVideoOpened (object sender, EventArgs args) {
		print ("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted (object sender, EventArgs args) {
		print ("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed (object sender, EventArgs args) {
		// AdMob rewarded ads are refilled on close, whether or not a reward was earned.
		RequestRewardBasedVideo ();
		print ("HandleRewardBasedVideoClosed event received");
	}

	/// <summary>
	/// Type and amount are only logged; the game receives the same rewardImage call for any reward.
	/// </summary>
	public void HandleRewardBasedVideoRewarded (object sender, Reward args) {
		string type = args.Type;
		double amount = args.Amount;
		Timer.Schedule (this, 0f, () => {
			GameController.instance.rewardImage ();
		});
		print (
			"HandleRewardBasedVideoRewarded event received for "
					+ amount.ToString () + " " + type);

	}

	public void HandleRewardBasedVideoLeftApplication (object sender, EventArgs args) {
		print ("HandleRewardBasedVideoLeftApplication event received");
	}

	#endregion

	#endregion

	#region interstitial inhouse callback handlers
	public void HandleInhouseInterstitialLoaded (object sender, EventArgs args) {
		print ("HandleInhouseInterstitialLoaded event received.");
	}

	public void HandleInhouseInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print (
			"HandleInhouseInterstitialFailedToLoad event received with message: "
					 + args.Message);
	}

	public void HandleInhouseInterstitialOpened (object sender, EventArgs args) {
		print ("HandleInhouseInterstitialOpened event received");
	}

	public void HandleInhouseInterstitialClosed (object sender, EventArgs args) {
		print ("HandleInhouseInterstitialClosed event received");
		// Refills the in-house interstitial after it closes.
		RequestInhouseInterstitial ();
	}

	public void HandleInhouseInterstitialLeftApplication (object sender, EventArgs args) {
		print (
		"HandleInhouseInterstitialLeftApplication event received");
	}
	#endregion
	/// <summary>
	/// Pushes the stored GDPR consent to EasyMobile, Vungle and Mintegral, and also to UnityAds and
	/// AppLovin except in the isAmazonApp build. Mintegral gets 1 for consent and 0 otherwise.
	/// </summary>
	public void update_network_consent () {
		if (CUtils.IsGDPRConsent ()) {
			Advertising.GrantDataPrivacyConsent ();
			Vungle.UpdateConsentStatus (VungleConsent.ACCEPTED);
			Mintegral.setConsentStatusInfoType (1);
			if (ConfigController.instance.config.isAmazonApp == false) {
				UnityAds.SetGDPRConsentMetaData (true);
				AppLovin.SetHasUserConsent (true);
			}
		} else {
			Advertising.RevokeDataPrivacyConsent ();
			Vungle.UpdateConsentStatus (VungleConsent.DENIED);
			if (ConfigController.instance.config.isAmazonApp == false) {
				UnityAds.SetGDPRConsentMetaData (false);
				AppLovin.SetHasUserConsent (false);
			}
			Mintegral.setConsentStatusInfoType (0);
		}
	}
	/// <summary>
	/// Initializes EasyMobile's runtime only if it has not started, then subscribes to its
	/// rewarded-completion event. Calling it again adds a second subscription.
	/// </summary>
	public void initEasyMobileAds () {
		// If does not initialized manually, runtime manager initialize when loaded.
		if (!RuntimeManager.IsInitialized ()) {
			RuntimeManager.Init ();
		}
		Advertising.RewardedAdCompleted += EasyRewardedAdCompletedHandler;
	}
	void EasyRewardedAdCompletedHandler (RewardedAdNetwork network, AdPlacement location) {
		// Notify the user here.
		Timer.Schedule (this, 0f, () => {
			GameController.instance.rewardImage ();
		});
		Debug.Log ("Easymobile Rewarded ad has completed. The user should be rewarded now.");
	}
	/// <summary>
	/// Entry point for all ad setup, and it requires setupAdunit to have filled adunits first.
	/// Order matters here: consent is sent before any load, and initMintegral must precede
	/// InitRewardedVideo and the request calls that read isMintegralEnable. The interstitial
	/// objects must exist before RequestInterstitial, or its loads are skipped, and
	/// InitRewardedVideo must set rewardBasedVideo before RequestRewardBasedVideo uses it.
	/// </summary>
	public void initAds () {
		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize (adunits.appID);
		Mopub.Initialize (adunits.mopubBanner);
		update_network_consent ();
		initMintegral ();
		initInterstitial ();
		initInterstitialinhouse ();
		initEasyMobileAds ();
		RequestBanner ();
		RequestInterstitial ();
		RequestInhouseInterstitial ();
		InitRewardedVideo ();
		RequestRewardBasedVideo ();
		print ("Mintegral:" + isMintegralFirst);
	}
}
