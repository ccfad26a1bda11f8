/*
 * Drives an Android Java plugin through AndroidJavaObject. startZaprService, on Android only, gets
 * the current Unity activity, creates the plugin object, passes the stored debug, permission and
 * privacy-link settings, then calls start with the activity. The three setters only store fields,
 * so they affect a later startZaprService call. The opt-in and opt-out methods each create a fresh
 * plugin object and pass it the activity.
 */
using UnityEngine;

public class ZaprDataSdkPlugin : MonoBehaviour
{
	private AndroidJavaObject activityContext;

	private AndroidJavaObject zaprDataSdkPlugin;

	private bool isDataSdkDebuggingEnabled;

	private bool isRuntimePermissionRequestEnabled;

	private string privacyPolicyPageUrl;

	public void startZaprService()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		this.activityContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		this.zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin", new object[0]);
		// Without a current activity the plugin object is still created, but none of its methods
		// are called.
		if (this.activityContext != null)
		{
			// Settings are passed before start; fields never set pass false, false and null.
			this.zaprDataSdkPlugin.Call("enableDebug", new object[1]
			{
				this.isDataSdkDebuggingEnabled
			});
			this.zaprDataSdkPlugin.Call("enableRuntimePermissionRequest", new object[1]
			{
				this.isRuntimePermissionRequestEnabled
			});
			this.zaprDataSdkPlugin.Call("setPrivacyPolicyDialogLink", new object[1]
			{
				this.privacyPolicyPageUrl
			});
			this.zaprDataSdkPlugin.Call("start", new object[1]
			{
				this.activityContext
			});
		}
	}

	public void optOutOfZaprService()
	{
		// Unlike startZaprService, this has no platform check and creates a new plugin object on
		// each call.
		this.activityContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		this.zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin", new object[0]);
		if (this.activityContext != null)
		{
			this.zaprDataSdkPlugin.Call("optOut", new object[1]
			{
				this.activityContext
			});
		}
	}

	public void optInToZaprService()
	{
		this.activityContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		this.zaprDataSdkPlugin = new AndroidJavaObject("com.redbricklane.zapr.unity.data.ZaprDataSdkPlugin", new object[0]);
		if (this.activityContext != null)
		{
			this.zaprDataSdkPlugin.Call("optIn", new object[1]
			{
				this.activityContext
			});
		}
	}

	public void enableDebug(bool debug)
	{
		this.isDataSdkDebuggingEnabled = debug;
	}

	public void enableRuntimePermissionRequest(bool enable)
	{
		this.isRuntimePermissionRequestEnabled = enable;
	}

	public void setPrivacyPolicyPageUrl(string url)
	{
		this.privacyPolicyPageUrl = url;
	}
}
