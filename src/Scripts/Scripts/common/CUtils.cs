/*
 * Keeps the player's choices and purchases as PlayerPrefs flags stored as the ints 1 and 0, opens
 * the page of the configured store, and spaces out interstitial ads. The Set methods only change
 * PlayerPrefs in memory; CPlayerPrefs.Save writes them out. OpenStore and OpenStoreDeveloper both
 * read the store flags of ConfigController.Config.
 */
using UnityEngine;

public class CUtils {
	public const int MAX_RATE_PROMPT = 3;
	// Seconds between interstitials that are not asked for at once.
	public const float INTERSTITIAL_INTERVAL = 45f;
	/// <summary>
	/// Starts at 0, so the first interstitial that is not forced waits until Time.time reaches 45
	/// seconds.
	/// </summary>
	static float lastInterstitialTime;

	public static bool IsGDPRConsent () {
		return GetBool ("gdpr_consent", false);
	}
	public static void SetGDPRConsent (bool consent) {
		SetBool ("gdpr_consent", consent);
	}
	public static bool IsGDPRApplicable () {
		// Defaults to true until a value has been stored.
		return GetBool ("gdpr_applicable", true);
	}
	public static void SetGDPRApplicable (bool applicable) {
		SetBool ("gdpr_applicable", applicable);
	}
	public static bool IsAgreedTOS () {
		return GetBool ("agreed_tos", false);
	}
	public static void SetAgreedTOS () {
		SetBool ("agreed_tos", true);
	}
	public static bool IsGameRated () {
		return GetBool ("rate_game", false);
	}
	public static void SetRateGame () {
		SetBool ("rate_game", true);
	}
	/// <summary>
	/// A missing count reads as 0, so the first call stores 1.
	/// </summary>
	public static void addRatePromptCount () {
		PlayerPrefs.SetInt ("rate_prompt_count", PlayerPrefs.GetInt ("rate_prompt_count") + 1);
	}
	public static bool IsPromptRateMax () {
		// True after three calls to addRatePromptCount.
		return PlayerPrefs.GetInt ("rate_prompt_count") >= MAX_RATE_PROMPT;
	}
	public static bool IsAdsRemoved () {
		return GetBool ("remove_ads", false);
	}
	public static void SetRemoveAds (bool removed) {
		SetBool ("remove_ads", removed);
	}
	public static bool IsUnlockAll () {
		return GetBool ("unlock_all", false);
	}
	public static void SetUnlockAll (bool unlock) {
		SetBool ("unlock_all", unlock);
	}
	public static bool GetBool (string key, bool defaultValue) {
		// Any stored value other than 1 reads as false.
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}
	public static void SetBool (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
	public static void OpenStore () {
		OpenStore (ConfigController.Config.androidPackageID);
	}
	public static void OpenStore (string package) {
		GameConfig config = ConfigController.Config;
		// The flags are checked in this order, so if several are set the first one wins; Amazon is
		// chosen over the Play Store.
		if (config.isAmazonApp) {
			Application.OpenURL ("amzn://apps/android?p=" + package);
		} else if (config.isSamsung) {
			Application.OpenURL ("samsungapps://ProductDetail/" + package);
		} else if (config.isHuawei) {
			Application.OpenURL ("appmarket://details?id=" + package);
		} else if (config.isMi) {
			Application.OpenURL ("mimarket://details?id=" + package);
		} else if (config.isPlayStore) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + package);
		} else {
			Application.OpenURL ("market://details?id=" + package);
		}
	}
	// The developer's page where the store has one; elsewhere the page of the app named.
	public static void OpenStoreDeveloper (string developer) {
		// Stores other than the Play Store and Amazon pass the developer name to OpenStore as a
		// package.
		if (ConfigController.Config.isPlayStore) {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=" + developer);
		} else if (ConfigController.Config.isAmazonApp) {
			Application.OpenURL ("amzn://apps/android?showAll=1&p=" + developer);
		} else {
			OpenStore (developer);
		}
	}
	// now: show one if any is ready; otherwise only once INTERSTITIAL_INTERVAL has passed since the last one shown.
	public static void ShowInterstitialAd (bool now) {
		if (IsAdsRemoved ()) return;
		if (now || Time.time - lastInterstitialTime >= INTERSTITIAL_INTERVAL) {
			// The time moves only when an ad is really shown, so a failed try does not restart the
			// wait: after an ad at 50 s, the next one not forced comes no earlier than 95 s.
			if (AdmobController.instance.ShowInterstitial ()) {
				lastInterstitialTime = Time.time;
			}
		}
	}
}
