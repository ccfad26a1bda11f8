// Stand-in for the MoPub Unity SDK (MoPub, MoPubAndroid, MoPubManager): banners and interstitials show nothing; calls are recorded in MoPub.calls.
using System;
using System.Collections.Generic;

public enum MoPubAdPosition { TopCenter }

public static class MoPubAndroid
{
	public static class Consent
	{
		public enum Status { Unknown, Denied, Consented }
	}

	public static Consent.Status CurrentConsentStatus = Consent.Status.Unknown;

	public static void LoadConsentDialog() { MoPub.calls.Add("LoadConsentDialog"); }
	public static void ShowConsentDialog() { MoPub.calls.Add("ShowConsentDialog"); }
	public static void DestroyBanner(string adUnitId) { MoPub.calls.Add("DestroyBanner " + adUnitId); }
}

public static partial class MoPub
{
	public static List<string> calls = new List<string>();

	public static void loadBannerPluginsForAdUnits(string[] adUnitIds) { calls.Add("loadBannerPluginsForAdUnits " + string.Join(",", adUnitIds)); }
	public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds) { calls.Add("loadInterstitialPluginsForAdUnits " + string.Join(",", adUnitIds)); }
	public static void createBanner(string adUnitId, MoPubAdPosition position) { calls.Add("createBanner " + adUnitId); }
	public static void destroyBanner(string adUnitId) { calls.Add("destroyBanner " + adUnitId); }
	public static void showBanner(string adUnitId, bool shouldShow) { calls.Add("showBanner " + adUnitId + " " + shouldShow); }
	public static void requestInterstitialAd(string adUnitId, string keywords) { calls.Add("requestInterstitialAd " + adUnitId); }
	public static void showInterstitialAd(string adUnitId) { calls.Add("showInterstitialAd " + adUnitId); }
}

public partial class MoPubManager
{
	/// <summary>
	/// Nothing in this stub raises these five events, so banner and interstitial loads never report
	/// back; in the SDK they come from native callbacks.
	/// </summary>
	public static event Action<float> onAdLoadedEvent;
	public static event Action<string> onAdFailedEvent;
	public static event Action<string> onInterstitialLoadedEvent;
	public static event Action<string> onInterstitialFailedEvent;
	public static event Action<string> onInterstitialDismissedEvent;
}
