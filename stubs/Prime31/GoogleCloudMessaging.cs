// Stand-in for Prime31 Google Cloud Messaging: push registration answers with the registration id setting (fails while it is empty).
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		public static string registrationId;
		public static List<string> registeredSenderIds = new List<string>();

		public static void checkForNotifications() { }

		public static void register(string senderId)
		{
			registeredSenderIds.Add(senderId);
			P31Dispatcher.post(() => GoogleCloudMessagingManager.registration(registrationId));
		}
	}

	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;
		/// <summary>
		/// Nothing in this stub raises this event, so no push message ever reaches listeners.
		/// </summary>
		public static event Action<Dictionary<string, object>> notificationReceivedEvent;

		internal static void registration(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				if (registrationFailedEvent != null) registrationFailedEvent("SERVICE_NOT_AVAILABLE");
			}
			else if (registrationSucceededEvent != null)
				registrationSucceededEvent(id);
		}
	}
}
