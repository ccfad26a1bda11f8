using Prime31;
using UnityEngine;

// Schedules the three return reminders. Each carries "dataForGA<n>" as extra data, so the
// preloader can log which line brought the player back.
public class LocalNotificationManager : MonoBehaviour
{
	public static string PNSLine1 = "Your closet misses you! Come back and style a new look.";
	public static string PNSLine2 = "New style events are waiting for you!";
	public static string PNSLine3 = "The runway is ready. Show them your style!";
	// Hours after the last session at which each line is shown.
	static readonly int[] hours = { 24, 72, 168 };

	void Start()
	{
		string[] lines = { PNSLine1, PNSLine2, PNSLine3 };
		for (int i = 0; i < lines.Length; i++)
		{
			EtceteraAndroid.cancelNotification(i + 1);
			EtceteraAndroid.scheduleNotification(60 * 60 * hours[i], "Time to style!", lines[i], lines[i], "dataForGA" + (i + 1), "smallicon", "largeicon", i + 1);
		}
	}
}
