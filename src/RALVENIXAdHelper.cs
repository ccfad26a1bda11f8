/*
 * Static ad calls made through MoPub. Interstitials are gated by the start of play, by removeAds
 * and by a minimum gap between them. Banners are chosen by phone or tablet and hidden once ads are
 * removed. Rewarded videos pay out by placement. The reward handler is hooked on the first
 * ShowRewardedVideo call and reads the placement that the latest call stored.
 */
using UnityEngine;

// Static ad facade over MoPub: interstitials, banners and rewarded videos, off once ads are removed.
public class RALVENIXAdHelper
{
	public static bool isIngameTimeStarted;
	static float lastInterstitialTime;
	static string rewardedPlacement;
	static bool rewardEventHooked;
	const string interstitialAdId = "YOUR_MOPUB_INTERSTITIAL_ID";

	static string bannerID { get { return DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID; } }
	static string exitBannerID { get { return DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID; } }

	// Shows an interstitial once play has started in this session and at most once every
	// RALVENIXGameConstants.InterstitialTimer seconds.
	public static void CheckForInterstitial(string placement = "")
	{
		if (RALVENIXGameConstants.removeAds || !isIngameTimeStarted)
			return;
		// For example, with InterstitialTimer at 60 and the last interstitial at 100 s, a call at
		// 130 s returns and a call at 160 s shows one. A stored time of 0 means none has been
		// shown yet.
		if (lastInterstitialTime > 0 && Time.time - lastInterstitialTime < RALVENIXGameConstants.InterstitialTimer)
			return;
		lastInterstitialTime = Time.time;
		MoPub.showInterstitialAd(interstitialAdId);
		// The next interstitial is requested right after one is shown.
		MoPub.requestInterstitialAd(interstitialAdId, string.Empty);
	}

	public static void ShowRewardedVideo(string placementId)
	{
		if (!rewardEventHooked)
		{
			MoPubManager.onRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedReward;
			rewardEventHooked = true;
		}
		rewardedPlacement = placementId;
		MoPub.showRewardedVideo(placementId);
	}

	// A finished video rewards the screen that asked for it, by placement.
	static void OnRewardedVideoReceivedReward(string adUnitId, string label, float amount)
	{
		string placement = rewardedPlacement;
		// The placement is cleared so that a later reward event with no new ShowRewardedVideo call
		// matches no placement.
		rewardedPlacement = null;
		if (placement == RALVENIXGameConstants.DoubleBonus_ID)
		{
			if (ScoreHandlerScript.instance != null)
				ScoreHandlerScript.instance.RewardDoubleCoins();
		}
		else if (placement == RALVENIXGameConstants.CollectNow_ID)
		{
			RewardSystem.instance.isRewardAvailablebyVideo = true;
			if (RewardInterface.instance != null)
				RewardInterface.instance.ShowRewardScreen(true);
		}
		else if (placement == RALVENIXGameConstants.REWARDBOX_ID)
		{
			if (RewardInterface.instance != null)
				RewardInterface.instance.GiveDoubleCoins();
		}
	}

	public static void ToggleBanner(bool show)
	{
		MoPub.showBanner(bannerID, show && !RALVENIXGameConstants.removeAds);
	}

	public static void ToggleExitBanner(bool show)
	{
		MoPub.showBanner(exitBannerID, show && !RALVENIXGameConstants.removeAds);
	}

	public static bool IsGDPRApplicable()
	{
		// Comparing with true makes a null answer count as not applicable.
		return MoPub.IsGdprApplicable == true;
	}
}
