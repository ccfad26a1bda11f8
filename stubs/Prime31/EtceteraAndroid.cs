// Stand-in for Prime31 Etcetera (Android): native dialogs, toasts, local notifications, permissions, sharing; recorded, nothing shown.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static List<string[]> alerts = new List<string[]>();
		public static List<string> toasts = new List<string>();
		public static Dictionary<int, string[]> scheduledNotifications = new Dictionary<int, string[]>();
		public static List<string> grantedPermissions = new List<string>();
		public static List<string> rationalePermissions = new List<string>();
		public static List<string> requestedPermissions = new List<string>();
		public static List<string> sharedImages = new List<string>();

		public static void showAlert(string title, string message, string positiveButton) { alerts.Add(new[] { title, message, positiveButton }); }
		public static void showToast(string text, bool useShortDuration) { toasts.Add(text); }
		/// <summary>
		/// The progress dialog is neither drawn nor tracked here, so nothing records whether one is
		/// open.
		/// </summary>
		public static void showProgressDialog(string title, string message) { }
		public static void hideProgressDialog() { }

		public static void scheduleNotification(int secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
		{
			// Notifications are only stored by request code and none ever fires; the icon
			// arguments are dropped, and a second call with the same code replaces the first.
			scheduledNotifications[requestCode] = new[] { secondsFromNow.ToString(), title, subtitle, tickerText, extraData };
		}

		public static void cancelNotification(int requestCode) { scheduledNotifications.Remove(requestCode); }
		public static void cancelAllNotifications() { scheduledNotifications.Clear(); }

		public static void checkForNotifications() { }

		public static bool checkSelfPermission(string permission) { return grantedPermissions.Contains(permission); }
		public static bool shouldShowRequestPermissionRationale(string permission) { return rationalePermissions.Contains(permission); }
		/// <summary>
		/// Requests are only recorded: no permission becomes granted and no answer comes back.
		/// </summary>
		public static void requestPermissions(string[] permissions, int requestCode) { requestedPermissions.AddRange(permissions); }

		public static void shareImageWithNativeShareIntent(string pathToImage, string chooserText) { sharedImages.Add(pathToImage); }

		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			if (!File.Exists(pathToPhoto))
				return false;
			// The copy lands in a Gallery folder under persistentDataPath, not in the device's
			// photo gallery.
			string dest = Path.Combine(Application.persistentDataPath, "Gallery", title + ".png");
			Directory.CreateDirectory(Path.GetDirectoryName(dest));
			File.Copy(pathToPhoto, dest, true);
			return true;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action<string> notificationReceivedEvent;
		public static event Action askForReviewWillOpenMarketEvent;
		public static event Action askForReviewRemindMeLaterEvent;
		public static event Action askForReviewDontAskAgainEvent;

		// The player presses a button of the alert on screen.
		public static void answerAlert(string buttonText)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(buttonText);
		}
	}
}
