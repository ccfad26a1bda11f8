/*
 * Sends game analytics to Firebase Analytics, Unity Analytics and Google Analytics through static
 * methods. The three-argument LogFireBaseEvent overloads collect parameters under one event name
 * in shared static state. A batch is sent to Firebase and Unity Analytics only when a later call
 * names a different event, so the latest batch stays pending until then. spendVirtualCurrency
 * relies on this by making a run of calls under "spend_virtual_currency" that together form one
 * event. Enum overloads convert names with ToString and forward to the string versions.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Analytics;

public class GAHelper
{
    /// <summary>
    /// Name of the event whose parameters are being collected; an empty string means no batch has
    /// started yet.
    /// </summary>
    static string currentEvent = string.Empty;
    /// <summary>
    /// Firebase parameters of the pending batch, in call order; repeated actions are all kept here.
    /// </summary>
    static List<Parameter> listOfParams = new List<Parameter>();
    /// <summary>
    /// Unity Analytics parameters of the pending batch, keyed by action; within one batch only the
    /// first value for a key is stored.
    /// </summary>
    static Dictionary<string, object> dictionaryOfParams = new Dictionary<string, object>();

    public static void StartSession()
    {
        GoogleAnalyticsV4.instance.StartSession();
    }

    public static void LogRichEvent(string eventName, params string[] properties)
    {
        Dictionary<string, string> dictionaryOfParams = new Dictionary<string, string>();
        if (properties.Length > 0)
        {
            // Reads properties as alternating key and value, e.g. ("a","1","b","2") gives a→"1"
            // and b→"2".
            for (int i = 0; i < properties.Length; i = i + 2)
            {
                dictionaryOfParams.Add(properties[i], properties[i + 1]);
            }
        }
    }

    /// <summary>
    /// Sets a Firebase user property; any exception from the SDK is swallowed so it never reaches
    /// the caller.
    /// </summary>
    public static void UserProperty(string name, string property) {
        try {
            FirebaseAnalytics.SetUserProperty(name, property);
        }
        catch {}
    }

    /// <summary>
    /// Converts the number with ToString before passing it to Firebase as a string.
    /// </summary>
    public static void UserProperty(string name, int property) {
        try {
            FirebaseAnalytics.SetUserProperty(name, property.ToString());
        }
        catch {}
    }

    /// <summary>
    /// Logs Firebase's predefined login event with no parameters, ignoring any exception.
    /// </summary>
    public static void LogEvent() {
        try {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
        }
        catch {}
    }

    public enum FirebaseEventType { cross_promotion }
    public enum FiebaseParamType { slot, image_url, session, days_since_install, last_played_chapter, last_played_level, vote, style_events, style_diary }

    /// <summary>
    /// Passes the enum member names as strings, e.g. (cross_promotion, slot, "x") becomes
    /// ("cross_promotion", "slot", "x").
    /// </summary>
    public static void LogFireBaseEvent(FirebaseEventType eventCategory, FiebaseParamType eventAction, string eventLabel) { LogFireBaseEvent(eventCategory.ToString(), eventAction.ToString(), eventLabel); }
    public static void LogFireBaseEvent(FirebaseEventType eventCategory, FiebaseParamType eventAction, int eventLabel) { LogFireBaseEvent(eventCategory.ToString(), eventAction.ToString(), eventLabel); }
    public static void LogFireBaseEvent(FirebaseEventType eventCategory, FiebaseParamType eventAction, FiebaseParamType eventLabel) { LogFireBaseEvent(eventCategory.ToString(), eventAction.ToString(), eventLabel.ToString()); }

    /// <summary>
    /// Sends an event at once with no parameters, without touching or flushing the pending batch.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory) {
        try {
            FirebaseAnalytics.LogEvent(eventCategory);
        }
        catch {}
    }

    public static void spendVirtualCurrency(int coinToUnlock, string itemName)
    {
        // item_name is logged from the lowercased name before the switch renames it, so the
        // renamed value only reaches the later LogEvent calls.
        LogFireBaseEvent("spend_virtual_currency", "item_name", itemName.ToLower());
        switch (itemName.ToLower())
        {
            case "dress":
                break;
            case "pant":
                itemName = "bottom";
                break;
            case "top":
                break;
            case "jewellery":
                itemName = "jewelry";
                break;
            case "shoes":
                break;
            case "bag":
                break;
            case "accessory":
                break;
            case "beach":
                itemName = "swim";
                break;
            case "prop":
                break;
            default:
                break;
        }
        // Coins count as bought when BoughtCoin covers at least 80% of the price, e.g. a price of
        // 100 needs BoughtCoin >= 80; the full price is then deducted from that one balance.
        if (RALVENIXGameConstants.BoughtCoin >= coinToUnlock * 0.8f)
        {
            LogFireBaseEvent("spend_virtual_currency", "coin_source", "bought");
            LogEvent("Spend Coins", itemName + " - Bought", coinToUnlock.ToString(), 1);
            RALVENIXGameConstants.BoughtCoin -= coinToUnlock;
        }
        else
        {
            LogFireBaseEvent("spend_virtual_currency", "coin_source", "earned");
            LogEvent("Spend Coins", itemName + " - Earned", coinToUnlock.ToString(), 1);
            RALVENIXGameConstants.EarnedCoin -= coinToUnlock;
        }

        LogFireBaseEvent("spend_virtual_currency", "virtual_currency_name", "coin");
        LogFireBaseEvent("spend_virtual_currency", "value", coinToUnlock);
        // Level is reported one-based: EventCount parsed as an integer plus one for online
        // contests, contestId plus one otherwise; int.Parse throws if EventCount is not numeric.
        if (GameDatas.instance.onlineContest)
        {
            LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_events");
            LogFireBaseEvent("spend_virtual_currency", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_diary");
            LogFireBaseEvent("spend_virtual_currency", "Level", GameDatas.instance.contestId + 1);
        }
    }

    /// <summary>
    /// Batches by event name. For example, ("a","x","1") and ("a","y","2") collect x and y under a;
    /// a following ("b","z","3") sends event a with x and y, then starts event b with z.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, string eventLabel) {
        if (currentEvent == string.Empty || currentEvent == eventCategory)
        {
            currentEvent = eventCategory;
            listOfParams.Add(new Parameter(eventAction, eventLabel));
            if (!dictionaryOfParams.ContainsKey(eventAction))
            {
                dictionaryOfParams.Add(eventAction, eventLabel);
            }
        }
        else
        {
            // The previous batch is sent first; the collections are then cleared so the incoming
            // parameter opens the next batch alone.
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);
            dictionaryOfParams.Clear();
            dictionaryOfParams.Add(eventAction, eventLabel);
            currentEvent = eventCategory;
            listOfParams.Clear();
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
     }

    /// <summary>
    /// Sends an event with parameters built by the caller right away, leaving the pending batch as
    /// it is.
    /// </summary>
    public static  void LogFireBaseDirectly(string currentEvent, List<Parameter> dictionaryOfFirebaseParam, Dictionary<string, object> dictionaryOfAnalyticsParam)
    {
        FirebaseAnalytics.LogEvent(currentEvent, dictionaryOfFirebaseParam.ToArray());
        AnalyticsEvent.Custom(currentEvent, dictionaryOfAnalyticsParam);
    }
    /// <summary>
    /// Batches the same way as the string overload; the value goes to Firebase widened to long and
    /// to Unity as an int.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, int eventLabel)
    {
        if (currentEvent == string.Empty || currentEvent == eventCategory)
        {
            currentEvent = eventCategory;
            listOfParams.Add(new Parameter(eventAction, (long)eventLabel));
            if (!dictionaryOfParams.ContainsKey(eventAction))
            {
                dictionaryOfParams.Add(eventAction, eventLabel);
            }
        }
        else
        {
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);
            dictionaryOfParams.Clear();
            dictionaryOfParams.Add(eventAction, eventLabel);
            currentEvent = eventCategory;
            listOfParams.Clear();
            listOfParams.Add(new Parameter(eventAction, (long)eventLabel));
        }
    }
    /// <summary>
    /// Only the "Start Game" category is forwarded to Google Analytics; other categories are
    /// dropped.
    /// </summary>
    public static void LogEvent(string eventCategory, string eventAction = "")
    {
        if (eventCategory == "Start Game")
        {
            GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder().SetEventCategory(eventCategory).SetEventAction(eventAction));
        }
    }

    static Dictionary<string, int> ge;

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long eventValue = 0)
    {
    }

    public static void LogScreen(string screenTitle)
    {
    }


}
