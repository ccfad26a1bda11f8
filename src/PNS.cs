/*
 * Registers the device for push messages through the Prime31 Google Cloud Messaging plugin and
 * reports the ID to a web endpoint. Start subscribes three static plugin events, then requests
 * registration. A received ID is stored in RALVENIXGameConstants, built into the query string
 * regURL, and posted by a coroutine. Notifications are logged and may open a URL once, guarded by
 * a shared flag, and OnDestroy detaches the same three handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PNS : MonoBehaviour
{
    string pnsID = RALVENIXGameConstants.pnsID.ToString();
    /// <summary>
    /// Query string built by onRegistrationReceived; RegDeviceForPush reads it, so it must be set
    /// before that coroutine starts.
    /// </summary>
    string regURL;
    public static string host = "pushservice.example/android_devices/add";
    const string pnsEnvironment = "production";
    const string pnsAppVersion = "2.5";
    const string googleSenderID = "YOUR_GCM_SENDER_ID";
    string message = string.Empty;

    IEnumerator RegDeviceForPush()
    {
        // The query string is appended to the address and also sent as a UTF-8 body; giving WWW
        // post data makes it send a POST.
        WWW w = new WWW("http://" + host + regURL, Encoding.UTF8.GetBytes(regURL));
        yield return w;
        Debug.Log("Credentials: " + regURL + " ");
    }

    void Start()
    {
        Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
        Prime31.GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
        Prime31.GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;

        // The handlers are attached before these calls so that events raised by them reach this
        // component.
        Prime31.GoogleCloudMessaging.checkForNotifications();
        Prime31.GoogleCloudMessaging.register(googleSenderID);
    }

    void OnDestroy()
    {
        Prime31.GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
        Prime31.GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
        Prime31.GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus == false)
        {
            // Each focus loss removes these handlers before adding them again, so each stays
            // subscribed only once.
            Prime31.GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
            Prime31.GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
            Prime31.GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
            Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
            Prime31.GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
            Prime31.GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;
        }
    }

    //Callback functions
    void onNotificationReceived(Dictionary<string, object> jsonDict)
    {
        if (jsonDict != null)
        {
            Debug.Log("JSONDict: " + jsonDict.ToString() + "");
            // A missing "badge", "message" or "open_url" key throws KeyNotFoundException and a
            // non-numeric badge throws FormatException; either leaves the handler early.
            int badge = System.Int32.Parse(jsonDict["badge"].ToString());
            message = jsonDict["message"].ToString();
            string redirectURL = jsonDict["open_url"].ToString();
            Debug.Log("Badge: " + badge + " URL: " + redirectURL + "");

            // The flag is set before opening, so once any notification opens a URL, later ones do
            // not while the flag stays true.
            if (!string.IsNullOrEmpty(redirectURL) && RALVENIXGameConstants.isURLOpened == false)
            {
                RALVENIXGameConstants.isURLOpened = true;
                Application.OpenURL(redirectURL);
            }
            badge = 0;
            redirectURL = string.Empty;
        }
    }

    void onRegistrationReceived(string regID)
    {
        Debug.Log("Registration Recieved " + regID + "");

        // Every branch stores regID, so after this block PNSRegistrationID always equals the ID
        // just received.
        if (RALVENIXGameConstants.PNSRegistrationID != string.Empty)
        {
            if (regID != RALVENIXGameConstants.PNSRegistrationID)
            {
                RALVENIXGameConstants.PNSRegistrationID = regID;
            }
            else
            {
                RALVENIXGameConstants.PNSRegistrationID = regID;
            }
        }
        else
        {
            RALVENIXGameConstants.PNSRegistrationID = regID;
        }

        // For regID "abc" and pnsID "12" this yields
        // "?registration_id=abc&app_id=12&app_version=2.5&apns_env=production", with each value
        // URL-escaped.
        StringBuilder rbuilder = new StringBuilder();
        rbuilder.AppendFormat("?registration_id={0}", WWW.EscapeURL(regID));
        rbuilder.AppendFormat("&app_id={0}", WWW.EscapeURL(pnsID));
        rbuilder.AppendFormat("&app_version={0}", WWW.EscapeURL(pnsAppVersion));
        rbuilder.AppendFormat("&apns_env={0}", WWW.EscapeURL(pnsEnvironment));
        regURL = rbuilder.ToString();

        // StartCoroutine runs the body up to its first yield at once, so the request uses the
        // regURL just built.
        StartCoroutine(RegDeviceForPush());
    }

    void onRegFailed(string error)
    {
        Debug.Log("Register Failed: " + error + "");
    }
}
