/*
 * Holds the settings for registering an iOS device with a push notification service (app ID,
 * environment, app version and name), a field for the device's push token, and static references
 * to a badge object and its number text.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IOSPNS : MonoBehaviour
{
    private string regURL;
    private const string host = "pns.push-service.example/apns/devices/register?task=register";
    private const string pnsID = "YOUR_PNS_APP_ID";
    private const string pnsEnvironment = "sandbox";
    private const string pnsAppVersion = "1.0";
    private const string pnsAppName = "International Fashion Stylist";
    private string devicePushToken = string.Empty;

    public static GameObject Badge;
    public static TextMesh BadgeNo;

    void OnEnable()
    {
    }
}
