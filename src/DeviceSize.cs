public class DeviceSize
{
	// Phone or tablet, by the screen diagonal rule of AndroidDeviceCheck.
	public static bool isPhone()
	{
		return AndroidDeviceCheck.isAndroidPhone();
	}
}
