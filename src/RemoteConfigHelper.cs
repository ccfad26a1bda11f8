/*
 * Registers every tuned game setting as a Firebase Remote Config default, fetches server values,
 * and copies the result back into the static fields of RALVENIXGameConstants and
 * PromotionsManager. Start seeds the defaults from those same static fields, so a key with no
 * activated server value reads back the value the game already had. FetchValues starts an
 * asynchronous fetch, and a coroutine polls it each frame until it ends. FetchComplete then
 * activates the fetched values if the last fetch succeeded, reads each key through the small typed
 * getters at the bottom, and splits three comma-separated lists into arrays. Last, it refreshes
 * LoadDynamicData and broadcasts "DownloadResponse" so other systems can react.
 */
using UnityEngine;
using System.Collections;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Globalization;
using Firebase.RemoteConfig;

/// <summary>
/// Kept as a single persistent object: the first instance is stored in the static field and
/// survives scene loads, and later copies are destroyed in Start.
/// </summary>
public class RemoteConfigHelper : MonoBehaviour
{
	/// <summary>
	/// Set in Start by the first instance only; a null value means no instance has started yet.
	/// </summary>
	public static RemoteConfigHelper instance = null;
    private static bool isFetched = false;
    /// <summary>
    /// Age limit passed to FetchAsync, built in Start from cacheExpiration; a fetch inside this
    /// window may be answered from the local cache instead of the server.
    /// </summary>
    public TimeSpan cacheTime;
    /// <summary>
    /// Maps each remote key to its starting value. Dictionary.Add throws on a repeated key, and the
    /// catch in Start would then log it and skip both SetDefaults and the fetch.
    /// </summary>
    private Dictionary<string, object> defaults = new Dictionary<string, object>();
    /// <summary>
    /// Seconds; the initializer is always replaced in Start by RemoteConfigCacheSeconds before
    /// cacheTime is built.
    /// </summary>
    public double cacheExpiration = 30f;

    void Start()
    {
        // Assigned before the try block, so the field is set even if later setup throws.
        cacheExpiration = RALVENIXGameConstants.RemoteConfigCacheSeconds;

		// Only the first instance to reach Start keeps its GameObject alive across scene changes;
		// any other instance's GameObject is destroyed.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (instance != this)
			Destroy (this.gameObject);
        // Any exception during setup is only logged; no fetch starts, FetchComplete never runs and
        // the "DownloadResponse" broadcast is never sent.
        try
        {
            var settings = FirebaseRemoteConfig.Settings;
            settings.IsDeveloperMode = false;
            bool dev = settings.IsDeveloperMode;
            if (dev)
                cacheExpiration = 0;

            // For example, a cacheExpiration of 3600 gives a one-hour window.
            cacheTime = System.TimeSpan.FromSeconds(cacheExpiration);

            // Each default is read from the field that FetchComplete later writes back, so on a
            // failed or throttled fetch most fields end up unchanged.
            defaults.Add("promotion_sequence_data", PromotionsManager.PromotionSequenceData);
            defaults.Add("promotion_impression_counter", PromotionsManager.FirebaseImpressionCounter);
            defaults.Add("promotion_loop_counter", PromotionsManager.FirebasePromotionLoopCounter);
            defaults.Add("show_promotion", PromotionsManager.FirebaseShowPromotion);
            defaults.Add("upsell_iap_data", PromotionsManager.UpsellIAPData);
            defaults.Add("show_upsell_yoyo", PromotionsManager.FirebaseShowUpsellYOYO);
            defaults.Add("show_upsell_in_store", PromotionsManager.FirebaseShowUpsellInStore);
            defaults.Add("coin_balance", RALVENIXGameConstants.IngameCoin);
            
				
            //unlocking
            defaults.Add("multiplayerUnlock", RALVENIXGameConstants.multiplayerUnlock);
            defaults.Add("multiplayerUnlockViaLevel", RALVENIXGameConstants.multiplayerUnlockViaLevel);
            defaults.Add("votingUnlock", RALVENIXGameConstants.votingUnlock);
            defaults.Add("winnerUnlock", RALVENIXGameConstants.winnerUnlock);
            defaults.Add("interstitial_timer", RALVENIXGameConstants.InterstitialTimer);
            defaults.Add("showUnlockPopup", RALVENIXGameConstants.showUnlockPopup);
            defaults.Add("defaultLevelsUnlocked", RALVENIXGameConstants.defaultLevelsUnlocked);
            
            //Cost of Coins
            defaults.Add("coin_pack_1", RALVENIXGameConstants.CoinPack_1);
            defaults.Add("coin_pack_2", RALVENIXGameConstants.CoinPack_2);
            defaults.Add("coin_pack_3", RALVENIXGameConstants.CoinPack_3);
            defaults.Add("coin_pack_4", RALVENIXGameConstants.CoinPack_4);
            defaults.Add("coin_pack_5", RALVENIXGameConstants.CoinPack_5);
            defaults.Add("coin_pack_6", RALVENIXGameConstants.CoinPack_6);
            defaults.Add("coin_pack_7", RALVENIXGameConstants.CoinPack_7);
            //popup settings
            defaults.Add("popup_session_count", RALVENIXGameConstants.PopupSessionCount);

            defaults.Add("ingame_interstitial", RALVENIXGameConstants.IngameInterstitial);
            defaults.Add("level_bonus", RALVENIXGameConstants.LevelBonus);
            defaults.Add("grace_plays", RALVENIXGameConstants.GracePlay);
            defaults.Add("bonus_increment", RALVENIXGameConstants.BonusIncrement);

            //remoteConfigData
            defaults.Add("coinMultiplierDataUrl", RALVENIXGameConstants.CoinMultiplierDataURL);
            defaults.Add("lockedItemCoinDataUrl", RALVENIXGameConstants.LockedItemCoinDataURL);
            defaults.Add("scoreMultiplierDataUrl", RALVENIXGameConstants.ScoreMultiplierDataURL);
            defaults.Add("outfit_category_data_url", RALVENIXGameConstants.OutfitCategoryDataURL);
            defaults.Add("store_order_data_new", RALVENIXGameConstants.StoreOrderData);
            defaults.Add("feedback_button_text", RALVENIXGameConstants.feedbackButtonText);
            defaults.Add("feedback_popup_text", RALVENIXGameConstants.feedbackPopupText);
            
            defaults.Add("winner_unlock_via_multiplayer", RALVENIXGameConstants.WinnerUnlockViaMultiplayer);
            defaults.Add("profile_SinglePlayerCap", RALVENIXGameConstants.profile_SinglePlayerEventsCap);
            defaults.Add("profile_MultiPlayerCap", RALVENIXGameConstants.profile_MultiPlayerEventsCap);
            defaults.Add("multiplayer_timer", RALVENIXGameConstants.multiplayerTimer);
            defaults.Add("multiplayer_coin_multiplier_url", RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL);

            Debug.LogError("Score Mapping URL  : "+ RALVENIXGameConstants.MultiplayerScoreMappingDataURL);
            defaults.Add("multiplayer_contestid_map_url", RALVENIXGameConstants.MultiplayerScoreMappingDataURL);

            defaults.Add("multiplayer_score_multiplier", RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL);
            defaults.Add("more_coin_multiplier", RALVENIXGameConstants.RewardCoinMultiplierList);
            defaults.Add("multiplayer_outfit_category", RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL);
            defaults.Add("special_event_scoring_data_url", RALVENIXGameConstants.SpecialEventDataURL);
            defaults.Add("multiplayer_bonus_multiplier", RALVENIXGameConstants.BonusMultiplier);
            defaults.Add("promote_upsell_coinpack", RALVENIXGameConstants.PromoteUpsellCoinpack);
            defaults.Add("additional_multiplayer_timecost", RALVENIXGameConstants.additionalMultiplayerTimeCost);
            defaults.Add("additional_multiplayer_seconds", RALVENIXGameConstants.additionalMultiplayerSeconds);
            defaults.Add("multiplayer_response_time", RALVENIXGameConstants.ResponseTimeForMultiplayer);
            defaults.Add("mainmenu_position", RALVENIXGameConstants.MainmenuPositionList);
            defaults.Add("ingame_coinpack_order", RALVENIXGameConstants.IngameCoinPackOrder);
            defaults.Add("reward_box_coin_multiplier", RALVENIXGameConstants.RewardBoxCoinList);
            defaults.Add("SinglePlayeUnlock", RALVENIXGameConstants.SinglePlayeUnlock);
            defaults.Add("SinglePlayeUnlockViaLevel", RALVENIXGameConstants.SinglePlayeUnlockViaLevel);
            defaults.Add("gift_interval_time", RALVENIXGameConstants.RewardIntervalTime);
            defaults.Add("low_end_device_event_count", RALVENIXGameConstants.LowEndDeviceEventCount);
            defaults.Add("compare_screen_idle_time", RALVENIXGameConstants.IdleFocusTime);
            // Must come before FetchValues, because FetchComplete reads every key and depends on
            // these defaults for any key the server did not supply.
            FirebaseRemoteConfig.SetDefaults(defaults);
            FetchValues();
        }
        catch (Exception ex)
        {
            Debug.Log("Remote Config Error: " + ex);
        }
    }

    /// <summary>
    /// Public and repeatable: each call starts a new fetch and coroutine, and FetchComplete
    /// rewrites all the fields again when that fetch ends.
    /// </summary>
    public void FetchValues()
    {
        // FetchComplete runs on the main thread once the task ends, whether it was canceled,
        // faulted or completed, so it always runs and applies values in every case.
        Task fetchTask = FirebaseRemoteConfig.FetchAsync(cacheTime);
        // The coroutine belongs to this MonoBehaviour, so if its GameObject is destroyed before
        // the task ends, the wait stops and the values are never applied.
        StartCoroutine(FetchWhenDone(fetchTask));
    }

    IEnumerator FetchWhenDone(Task fetchTask)
    {
        // WaitUntil checks the condition once per frame; IsCompleted becomes true for canceled and
        // faulted tasks as well as successful ones.
        yield return new WaitUntil(() => fetchTask.IsCompleted);
        FetchComplete(fetchTask);
    }

    /// <summary>
    /// Applies config values to the game whatever the task outcome; only the Remote Config fetch
    /// status decides whether new server values are activated first.
    /// </summary>
    public void FetchComplete(Task fetchTask)
    {
        // These branches only log; canceled and faulted tasks go on through the same apply steps
        // below.
        if (fetchTask.IsCanceled)
        {
        }
        else if (fetchTask.IsFaulted)
        {
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }


        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            // Only a successful fetch is activated. On Failure or Pending the active values stay
            // as they were, so the reads below return earlier activated values or the defaults.
            case LastFetchStatus.Success:
                FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
                break;
            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        break;
                    case FetchFailureReason.Throttled:
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                break;
        }
        // Only a positive coin_balance replaces IngameCoin; 0 or a negative value keeps the
        // current starting amount.
        int retVal = FetchDefaultCoinValue();
        if(retVal > 0)
        {
            RALVENIXGameConstants.IngameCoin = retVal;
        }
        // Runs after the override above, so a first-run player's balance starts at the remote
        // starting amount; later runs leave the saved balance alone.
        if (UserPrefs.isFirstRun()) {
			RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.IngameCoin;
		}
        // The JSON is parsed only when the string is not null; an empty string passes this check
        // and is still handed to the parser.
        string promotionString = FetchJSONString("promotion_sequence_data");
        PromotionsManager.PromotionSequenceData = promotionString;
        if (PromotionsManager.PromotionSequenceData != null)
            PromotionsManager.PromotionSequence = SimpleJSON.JSON.Parse(PromotionsManager.PromotionSequenceData);

        // FetchUnlockCost serves as the integer reader for every numeric key, not only unlock
        // costs, so each of these values passes through its int cast.
        int ComImageIdleTimer = FetchUnlockCost("compare_screen_idle_time");
        Debug.Log("Compare Screen Idle Time : "+ ComImageIdleTimer);
        RALVENIXGameConstants.IdleFocusTime = ComImageIdleTimer;

        int PromotionImpressionCounter = FetchUnlockCost("promotion_impression_counter");
        PromotionsManager.FirebaseImpressionCounter = PromotionImpressionCounter;

        int PromotionLoopCounter = FetchUnlockCost("promotion_loop_counter");
        PromotionsManager.FirebasePromotionLoopCounter = PromotionLoopCounter;

        int ShowPromotion = FetchUnlockCost("show_promotion");
        PromotionsManager.FirebaseShowPromotion = ShowPromotion;

        string upsellIAPDataString = FetchJSONString("upsell_iap_data");
        PromotionsManager.UpsellIAPData = upsellIAPDataString;
        if (PromotionsManager.UpsellIAPData != null)
            PromotionsManager.UpsellSequence = SimpleJSON.JSON.Parse(PromotionsManager.UpsellIAPData);

        int ShowUpsellYOYO = FetchUnlockCost("show_upsell_yoyo");
        PromotionsManager.FirebaseShowUpsellYOYO = ShowUpsellYOYO;

        int ShowUpsellInStore = FetchUnlockCost("show_upsell_in_store");
        PromotionsManager.FirebaseShowUpsellInStore = ShowUpsellInStore;

        int newValue = FetchUnlockCost("multiplayerUnlock");
        RALVENIXGameConstants.multiplayerUnlock = newValue;

        int votingUnlockValue = FetchUnlockCost("votingUnlock");
        RALVENIXGameConstants.votingUnlock = votingUnlockValue;

        int winnerUnlockValue = FetchUnlockCost("winnerUnlock");
        RALVENIXGameConstants.winnerUnlock = winnerUnlockValue;

        int newValue2 = FetchUnlockCost("multiplayerUnlockViaLevel");
        RALVENIXGameConstants.multiplayerUnlockViaLevel = newValue2;

        int newValue3 = FetchUnlockCost("defaultLevelsUnlocked");
        RALVENIXGameConstants.defaultLevelsUnlocked = newValue3;

        int newValue4 = FetchUnlockCost("coin_pack_1");
        RALVENIXGameConstants.CoinPack_1 = newValue4;

        int newValue5 = FetchUnlockCost("coin_pack_2");
        RALVENIXGameConstants.CoinPack_2 = newValue5;

        int newValue6 = FetchUnlockCost("coin_pack_3");
        RALVENIXGameConstants.CoinPack_3 = newValue6;

        int newValue7 = FetchUnlockCost("coin_pack_4");
        RALVENIXGameConstants.CoinPack_4 = newValue7;

        int newValue8 = FetchUnlockCost("coin_pack_5");
        RALVENIXGameConstants.CoinPack_5 = newValue8;

        int newValue9 = FetchUnlockCost("coin_pack_6");
        RALVENIXGameConstants.CoinPack_6 = newValue9;

        int newValue13 = FetchUnlockCost("ingame_interstitial");
        RALVENIXGameConstants.IngameInterstitial = newValue13;

        int newValue14 = FetchUnlockCost("popup_session_count"); //override
        RALVENIXGameConstants.PopupSessionCount = newValue14;

        int newValue15 = FetchUnlockCost("interstitial_timer");
        RALVENIXGameConstants.InterstitialTimer = newValue15;

        int newValue16 = FetchUnlockCost("showUnlockPopup");
        RALVENIXGameConstants.showUnlockPopup = newValue16;

        int newValue17 = FetchUnlockCost("level_bonus");
        RALVENIXGameConstants.LevelBonus = newValue17;

        // The remote grace_plays value is applied only while the current value is below 1000. For
        // example, a current 1000 is kept, while a current 5 is replaced even if the remote value
        // is 1000 or more.
        if(RALVENIXGameConstants.GracePlay < 1000)
        {
            int newValue18 = FetchUnlockCost("grace_plays"); //override
            RALVENIXGameConstants.GracePlay = newValue18;
        }

        int newValue19 = FetchUnlockCost("bonus_increment"); //override
        RALVENIXGameConstants.BonusIncrement = newValue19;

        // FetchLink and FetchJSONString return the same raw string, so URLs, JSON and lists are
        // stored exactly as configured.
        string dataUrl = FetchLink("coinMultiplierDataUrl");
        RALVENIXGameConstants.CoinMultiplierDataURL = dataUrl;

        string dataUrl_1 = FetchLink("lockedItemCoinDataUrl");
        RALVENIXGameConstants.LockedItemCoinDataURL = dataUrl_1;

        string dataUrl_2 = FetchLink("scoreMultiplierDataUrl");
        RALVENIXGameConstants.ScoreMultiplierDataURL = dataUrl_2;

        string dataUrl_3 = FetchLink("outfit_category_data_url");
        RALVENIXGameConstants.OutfitCategoryDataURL = dataUrl_3;

        int newValue20 = FetchUnlockCost("coin_pack_7");
        RALVENIXGameConstants.CoinPack_7 = newValue20;

        int winner_unlock_via_multiplayer = FetchUnlockCost("winner_unlock_via_multiplayer");
        RALVENIXGameConstants.WinnerUnlockViaMultiplayer = winner_unlock_via_multiplayer;

        string store_order_data_new = FetchJSONString("store_order_data_new");
        RALVENIXGameConstants.StoreOrderData = store_order_data_new;

        string feedback_button_text = FetchJSONString("feedback_button_text");
        RALVENIXGameConstants.feedbackButtonText = feedback_button_text;

        string feedback_popup_text = FetchJSONString("feedback_popup_text");
        RALVENIXGameConstants.feedbackPopupText = feedback_popup_text;

        int profile_SinglePlayerCap = FetchUnlockCost("profile_SinglePlayerCap");
        RALVENIXGameConstants.profile_SinglePlayerEventsCap = profile_SinglePlayerCap;

        int pprofile_MultiPlayerCap = FetchUnlockCost("profile_MultiPlayerCap");
        RALVENIXGameConstants.profile_MultiPlayerEventsCap = pprofile_MultiPlayerCap;

        int multiplayer_timer = FetchUnlockCost("multiplayer_timer");
        RALVENIXGameConstants.multiplayerTimer = multiplayer_timer;

        string dataUrl_4 = FetchLink("more_coin_multiplier");
        RALVENIXGameConstants.RewardCoinMultiplierList = dataUrl_4;

        // The value is a comma-separated list of floats. Entries that fail to parse stay 0 at
        // their index, so the array length always equals the entry count. For example, "1.5,x,2"
        // gives [1.5, 0, 2]. An empty string gives one element, 0. The decimal separator is a
        // point whatever the device's locale.
        string[] splitRatio = RALVENIXGameConstants.RewardCoinMultiplierList.Split(',');
        RALVENIXGameConstants.RewardCoinMultiplier = new float[splitRatio.Length];
        for (int i = 0; i < splitRatio.Length; i++)
        {
            float result = 0;
            if (float.TryParse(splitRatio[i], NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                RALVENIXGameConstants.RewardCoinMultiplier[i] = result;
        }
        // Unlike the list above, a value that fails to parse leaves RewardIntervalTime at its
        // previous value instead of setting 0.
        string timer = FetchJSONString("gift_interval_time");
        float intervalResult = 0;
        if(float.TryParse(timer, NumberStyles.Float, CultureInfo.InvariantCulture, out intervalResult))
            RALVENIXGameConstants.RewardIntervalTime = intervalResult;

        string dataUrl_5 = FetchLink("multiplayer_coin_multiplier_url");
        RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL = dataUrl_5;

        string dataUrl_6 = FetchLink("multiplayer_contestid_map_url");
        RALVENIXGameConstants.MultiplayerScoreMappingDataURL = dataUrl_6;

        string dataUrl_7 = FetchLink("multiplayer_score_multiplier");
        Debug.Log("newValue48  :: "+dataUrl_7);
        RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL = dataUrl_7;

        string dataUrl_8 = FetchLink("multiplayer_outfit_category");
        RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL = dataUrl_8;

        string dataUrl_9 = FetchLink("special_event_scoring_data_url");
        RALVENIXGameConstants.SpecialEventDataURL = dataUrl_9;

        int newValue49 = FetchUnlockCost("multiplayer_bonus_multiplier");
        RALVENIXGameConstants.BonusMultiplier = newValue49;

        int newValue50 = FetchUnlockCost("promote_upsell_coinpack");
        RALVENIXGameConstants.PromoteUpsellCoinpack = newValue50;

        int newValue51 = FetchUnlockCost("additional_multiplayer_timecost");
        RALVENIXGameConstants.additionalMultiplayerTimeCost = newValue51;

        int newValue52 = FetchUnlockCost("additional_multiplayer_seconds");
        RALVENIXGameConstants.additionalMultiplayerSeconds = newValue52;

        int newValue53 = FetchUnlockCost("multiplayer_response_time");
        RALVENIXGameConstants.ResponseTimeForMultiplayer = newValue53;

        string dataUrl_12 = FetchLink("mainmenu_position");
        RALVENIXGameConstants.MainmenuPositionList = dataUrl_12;

        // Entries are copied as they are, without trimming; "a, b" gives "a" and " b" with its
        // leading space.
        string[] MainmenuPositionData = RALVENIXGameConstants.MainmenuPositionList.Split(',');
        RALVENIXGameConstants.MainmenuPosition = new string[MainmenuPositionData.Length];
        for (int i = 0; i < MainmenuPositionData.Length; i++)
            RALVENIXGameConstants.MainmenuPosition[i] = MainmenuPositionData[i];

        string ingameCOinBackOrder = FetchJSONString("ingame_coinpack_order");
        RALVENIXGameConstants.IngameCoinPackOrder = ingameCOinBackOrder;
        Debug.Log("RALVENIXGameConstants.IngameCoinPackOrderLLLLL"+ RALVENIXGameConstants.IngameCoinPackOrder);

        int newValue55 = FetchUnlockCost("SinglePlayeUnlock");
        RALVENIXGameConstants.SinglePlayeUnlock = newValue55;

        int newValue54 = FetchUnlockCost("SinglePlayeUnlockViaLevel");
        RALVENIXGameConstants.SinglePlayeUnlockViaLevel = newValue54;

        string rewardBoxCoinList = FetchLink("reward_box_coin_multiplier");
        RALVENIXGameConstants.RewardBoxCoinList = rewardBoxCoinList;

        // Each entry is parsed as an int with the default culture; failures stay 0 at their index.
        // For example, "10,20,x" gives [10, 20, 0], and a decimal such as "1.5" also gives 0.
        string[] rewardBoxCoinMultiplierData = RALVENIXGameConstants.RewardBoxCoinList.Split(',');
        RALVENIXGameConstants.Rewards = new int[rewardBoxCoinMultiplierData.Length];
        for (int i = 0; i < rewardBoxCoinMultiplierData.Length; i++)
        {
            int result = 0;
            if (int.TryParse(rewardBoxCoinMultiplierData[i].ToString(), out result))
                RALVENIXGameConstants.Rewards[i] = result;
        }

        int low_end_device_event_count = FetchUnlockCost("low_end_device_event_count");
        RALVENIXGameConstants.LowEndDeviceEventCount = low_end_device_event_count;


        // Both calls come after every field has been written, so the work they start sees the
        // newly applied values.
        LoadDynamicData.dynamicData.updateMethod();
        Messenger.Broadcast<string>("DownloadResponse", "RemoteConfig Initialized");

        info.Dispose();
        FirebaseRemoteConfig.Info.Dispose();
    }

    /// <summary>
    /// Returns the parameter's string form, which is either the active server value or the
    /// registered default; its body is the same as FetchJSONString.
    /// </summary>
    public string FetchLink(string paramName)
    {
        string ss = string.Empty;
        ss = FirebaseRemoteConfig.GetValue(paramName).StringValue;

        return ss;
    }
    public string FetchJSONString(string paramName)
    {
        string ss = string.Empty;
        ss = FirebaseRemoteConfig.GetValue(paramName).StringValue;

        return ss;
    }

    /// <summary>
    /// Reads the parameter as a long and casts it to int. In an unchecked context, values outside
    /// the int range wrap; for example, 4294967297 becomes 1.
    /// </summary>
    public int FetchUnlockCost(string paramName)
    {
        int number = 0;
        number = (int)FirebaseRemoteConfig.GetValue(paramName).LongValue;

        return number;
    }

    /// <summary>
    /// Same conversion as FetchUnlockCost, fixed to the coin_balance key; FetchComplete treats a
    /// result of 0 or less as "keep the current amount".
    /// </summary>
    public int FetchDefaultCoinValue()
    {
        int number = 0;

        number = (int)FirebaseRemoteConfig.GetValue("coin_balance").LongValue;

        return number;
    }
}
