// Stand-in for OSHookBridge (native hook): the device's account e-mails, a setting, empty by default.
public class OSHookBridge
{
	public static string emails = "";

	public static string getEmails() { return emails; }
}
