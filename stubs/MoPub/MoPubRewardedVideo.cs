// Stand-in for the MoPub Unity plugin's rewarded video and GDPR members: a rewarded video finishes at once and fires its reward event.
using System;

public static partial class MoPub
{
	public static bool? IsGdprApplicable { get; set; }

	public static void showRewardedVideo(string adUnitId)
	{
		MoPubManager.RewardedVideoFinished(adUnitId);
	}
}

public partial class MoPubManager
{
	public static event Action<string, string, float> onRewardedVideoReceivedRewardEvent;

	internal static void RewardedVideoFinished(string adUnitId)
	{
		if (onRewardedVideoReceivedRewardEvent != null)
			onRewardedVideoReceivedRewardEvent(adUnitId, string.Empty, 1f);
	}
}
