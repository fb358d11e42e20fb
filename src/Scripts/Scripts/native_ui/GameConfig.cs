/*
 * Serializable settings read through ConfigController: store flags that CUtils checks in order,
 * the page size that Scene divides the 800 pictures by, and one set of ad ids per store.
 */
using System;

[Serializable]
public class GameConfig {
	public bool isAmazonApp;
	public bool isPlayStore;
	public bool isSamsung;
	public bool isHuawei;
	public bool isMi;
	public bool isAptiode;
	public bool isInAppEnabled;
	public bool hideMoreGames;
	public int pageImageCount;
	public string androidPackageID;
	public string mintegralAppKey;
	public Admob admob;

	[Serializable]
	public class Admob {
		public MyAdunit amazon;
		public MyAdunit playstore;
		public MyAdunit samsung;
		public MyAdunit huawei;
		public MyAdunit mi;
		public MyAdunit aptiode;
		public MyAdunit others;
	}
}
