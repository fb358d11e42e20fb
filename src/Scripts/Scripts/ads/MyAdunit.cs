/*
 * Serializable set of app and ad unit ids for one store build, one string for each ad network and
 * format.
 */
using System;

[Serializable]
public class MyAdunit {
	public string appID;
	public string Banner;
	public string Interstitial;
	public string inhouseInterstitial;
	public string Reward;
	public string mopubBanner;
	public string mintegralAppID;
	public string mintegralFull;
	public string mintegralReward;
}
