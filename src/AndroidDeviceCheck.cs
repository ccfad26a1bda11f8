/*
 * Estimates the physical screen diagonal in inches from Android pixel counts and DPI, then
 * classifies the device as a phone or a tablet size.
 */
using UnityEngine;

public class AndroidDeviceCheck : MonoBehaviour {

	/// <summary>
	/// Holds the last computed diagonal in inches; each call to either static method overwrites it.
	/// </summary>
	public static double androidDevSize;
	static float screenWidth;
	static float screenHeight;

	void Start(){
	
	}

	public static bool isAndroidPhone(){
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
		androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth,2) + Mathf.Pow(screenHeight,2));
		// A diagonal of exactly 6 still counts as a phone here.
		if (androidDevSize > 6) {
			return false;
		} else {
			return true;
		}
	}

	public static string androidDevType(){
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
		androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth,2) + Mathf.Pow(screenHeight,2));
		// The bounds are exclusive, so a diagonal of exactly 6 or 8, or any value from 11 up,
		// returns "checkforkindle"; for example 1200 px at 200 dpi by 1920 px at 200 dpi gives
		// sqrt(36 + 92.16) ≈ 11.3, which falls through to the last branch.
		if (androidDevSize >6 && androidDevSize <8){
			return "androidTAB7inches";
		} else if (androidDevSize >8 && androidDevSize <11){       
			return "androidTAB10inches";
		}   else if (androidDevSize <6)    {
			return "androidPhone";
		} else 
			return "checkforkindle";
	}
	}
