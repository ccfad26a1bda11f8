// Stand-in for DisplayMetricsAndroid (Android DisplayMetrics): pixels from Screen, dots per inch from a setting.
using UnityEngine;

public class DisplayMetricsAndroid
{
	public static float dpi = 160f;

	public static int WidthPixels { get { return Screen.width; } }
	public static int HeightPixels { get { return Screen.height; } }
	public static float XDPI { get { return dpi; } }
	public static float YDPI { get { return dpi; } }
}
