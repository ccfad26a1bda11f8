/*
 * Wraps MoPub plugin calls for a top-center banner, a separate exit banner and interstitials, all
 * through static members. LoadPluginForAdIds fills the ad-id arrays from GameData by device type,
 * and createBanner and the interstitial methods read those arrays, so it has to run first. Each
 * request subscribes handlers to MoPubManager events, and each handler unsubscribes its pair,
 * which makes them one-shot, and updates the loaded and loading flags. Showing an interstitial is
 * gated by interstitialTimeCount reaching interstitialTimer, and dismissal resets the count and
 * requests the next ad only while PlayerPrefs "AdsRemoved" is 0.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class MoPubHelper
{
	/// <summary>
	/// Threshold compared against interstitialTimeCount with &gt;=; with 60, a count of 59.9 blocks
	/// a show and 60 allows it.
	/// </summary>
	public static int interstitialTimer=60;
	public static float interstitialTimeCount = 0;
	public static bool bCallExitBanner = false;
	public static bool bExitBannerCallLock = false;
	public static bool ADSHOWN = false;

	public static MoPubHelper instance;
	/// <summary>
	/// Index 0 holds the exit-banner id and index 1 the regular banner id, both filled by
	/// LoadPluginForAdIds.
	/// </summary>
	public static string[] bannerAdIds = new string[2];
	
	static string[] interstitialAdIds = new string[1];
	
	/// <summary>
	/// Together with isInterstitialLoading, this stops RequestInterstitial from issuing a second
	/// request while one is pending or an ad is already ready.
	/// </summary>
	static bool isInterstititialLoaded = false ; 
	static bool isInterstitialLoading = false ; 
	// Use this for initialization
	void start()
	{
		
		LoadPluginForAdIds();
		
	}

	public static void LoadPluginForAdIds ()
	{
		Debug.Log ("HELLLO MoPubHelper*********************LoadPluginForAdIds");
		
		// The exit-banner and interstitial ids are chosen by whether androidDevType contains
		// "TAB", while the regular banner id is chosen by DeviceSize.isPhone, so two different
		// device checks feed these arrays.
		bannerAdIds [0] = AndroidDeviceCheck.androidDevType().Contains("TAB") ? GameData.mopubExitBannerID_Tab : GameData.mopubExitBannerID_Phone ;
		bannerAdIds [1] = DeviceSize.isPhone () ? GameData.PhoneBannerID : GameData.TabBannerID;
		interstitialAdIds [0] = AndroidDeviceCheck.androidDevType().Contains("TAB") ? GameData.TabInterstitialID : GameData.PhoneInterstitialID;
		Debug.Log ("Morgan - AD ids "+bannerAdIds [0]+ " "+bannerAdIds [1]+" "+interstitialAdIds [0]);
	}


    public static void createBanner (string mopubID)
	{
		// Destroys the banner named by the argument but always creates bannerAdIds[1], which is
		// only set once LoadPluginForAdIds has run.
		MoPub.destroyBanner (mopubID);
		MoPub.createBanner (bannerAdIds [1], MoPubAdPosition.TopCenter);
	}

	public static void CreateExitBanner ()
	{
		Debug.Log ("CreateExitBanner************************");
		string bannerId2 = DeviceSize.isPhone () ? GameData.PhoneBannerID : GameData.TabBannerID;
		MoPub.destroyBanner (bannerId2);
		string value  = string.Empty;
		// Handlers are added on every call and removed on the first loaded or failed event, so
		// calling again before that event adds a second subscription of each.
		MoPubManager.onAdLoadedEvent += HandleonExitAdLoadedEvent;
		MoPubManager.onAdFailedEvent += HandleonExitAdFailedEvent;
        value = DeviceSize.isPhone () ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
		Debug.Log ("sBannerID:::::::::::::::" + value);
		MoPub.createBanner (value, MoPubAdPosition.TopCenter);
		// The exit banner is created and hidden at once, leaving it loaded for ShowExitBanner to
		// reveal later.
		hideBanner (value);
	}

	private static void HandleonExitAdLoadedEvent (float f)
	{
		Debug.Log ("HandleonAdLoadedEvent********************");
	
		MoPubManager.onAdLoadedEvent -= HandleonExitAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonExitAdFailedEvent;
	}

	private static void HandleonExitAdFailedEvent (string s)
	{


		MoPubManager.onAdLoadedEvent -= HandleonExitAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonExitAdFailedEvent;
	}

	private static void HandleonAdLoadedEvent (float height)
	{
		Debug.Log ("HandleonAdLoadedEvent");
	
	
		MoPubManager.onAdLoadedEvent -= HandleonAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonAdFailedEvent;
	}

	private static void HandleonAdFailedEvent (string s)
	{
		
	

		MoPubManager.onAdLoadedEvent -= HandleonAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonAdFailedEvent;
	}



	public static void hideBanner (string s)
	{

		MoPub.showBanner (s, false);
	}

	public static void showBanner (string s)
	{

		MoPub.showBanner (s, true);
	}

	public static void ShowExitBanner (bool shouldShow)
	{

		// Picks the exit id with isPhone rather than reading bannerAdIds[0].
		string bannerId = DeviceSize.isPhone () ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
		MoPub.showBanner(bannerId,true);
        
		Debug.Log("Morgan - Exit Banner Show");
	}

	public static void BannerDestroy (string s)
	{
		
		MoPub.destroyBanner (s);
	}

	//Interstitial
	
    public static void RequestInterstitial ()
	{
		

		// Requests only when online and neither loaded nor loading; setting isInterstitialLoading
		// right after the request makes repeated calls before a callback do nothing.
		if (Application.internetReachability != NetworkReachability.NotReachable && !isInterstititialLoaded && !isInterstitialLoading) {
			Debug.Log ("Morgan  - Interstit Requested");
			MoPubManager.onInterstitialLoadedEvent += HandleonInterstitialLoadedEvent;
			MoPubManager.onInterstitialFailedEvent += HandleonInterstitialFailedEvent; 
			MoPub.requestInterstitialAd(interstitialAdIds [0], string.Empty);
			GameData.isIntReq = true;
			isInterstitialLoading = true;
		}
		 
	}
	
	public static void ShowInterstitial ()
	{

		// Does nothing if no ad is loaded; clearing the loaded flag right after showing keeps a
		// second call from showing the same ad, and the count is reset later by the dismissed
		// handler.
		if (isInterstititialLoaded) {

			if (interstitialTimeCount>=interstitialTimer) {
				Debug.Log ("Morgan - Show Interstitial  ");
				MoPubManager.onInterstitialDismissedEvent += HandleOnInterstitialDismissedEvent;
				MoPub.showInterstitialAd (interstitialAdIds [0]);
				isInterstititialLoaded = false;
			} else {
				Debug.Log ("Morgan - Still time for interstitial ");
			}
			
		}
	}
	
	static void HandleonInterstitialFailedEvent (string s)
	{
	
		MoPubManager.onInterstitialFailedEvent -= HandleonInterstitialFailedEvent; 
		MoPubManager.onInterstitialLoadedEvent -= HandleonInterstitialLoadedEvent;
		// Clearing both flags on failure lets the next RequestInterstitial try again.
		isInterstititialLoaded = false;
		isInterstitialLoading = false;
	}
	
	static void HandleonInterstitialLoadedEvent (string s)
	{
		MoPubManager.onInterstitialFailedEvent -= HandleonInterstitialFailedEvent; 
		MoPubManager.onInterstitialLoadedEvent -= HandleonInterstitialLoadedEvent;
		isInterstititialLoaded = true;
		isInterstitialLoading = false;
	}
	
	static void HandleOnInterstitialDismissedEvent (string s)
	{
		Debug.Log ("Morgan  - Interstit Dismissed");
		MoPubManager.onInterstitialDismissedEvent -= HandleOnInterstitialDismissedEvent;
		isInterstititialLoaded = false ; 
	
		GameData.isIntReq = false;
		// Resetting the count means the next show waits until interstitialTimeCount climbs back to
		// interstitialTimer.
		interstitialTimeCount = 0;
		ADSHOWN = false;
		if (PlayerPrefs.GetInt ("AdsRemoved") == 0) {
			RequestInterstitial ();
		}
	}


	/// <summary>
	/// Unlike ShowInterstitial, this ignores the loaded flag, shows GameData.interstitialID instead
	/// of interstitialAdIds[0], and resets the count and sets ADSHOWN before showing.
	/// </summary>
	public static void showInterstitial (string adUnitId = "")
	{
		Debug.Log ("MoPubHelper.interstitialTimeCount&&&&&&&&&&&&:" + interstitialTimeCount);
		Debug.Log ("MoPubHelper.interstitialTimer&&&&&&&&&&&&:" + interstitialTimer);

        if (interstitialTimeCount >= interstitialTimer)
        {

			ADSHOWN = true;
			interstitialTimeCount = 0;
			MoPub.showInterstitialAd(GameData.interstitialID);
			MoPubManager.onInterstitialDismissedEvent += HandleOnInterstitialDismissedEvent;
		}
	}

	public static void onInterstitialLoadedEvent (string s)
	{

		Debug.Log ("onInterstitialLoadedEvent");
		// Only unsubscribes this pair; no load flags change, unlike
		// HandleonInterstitialLoadedEvent.
		MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
	}

	public static void onInterstitialFailedEvent (string s)
	{
		GameData.isIntReq = false;
		// Resetting the count on failure delays any later show until interstitialTimeCount reaches
		// interstitialTimer again.
		interstitialTimeCount = 0;

		Debug.Log ("onInterstitialFailedEvent****************************:" + interstitialTimeCount);
		
		Debug.Log ("onInterstitialFailedEvent");
		MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
	}

}
