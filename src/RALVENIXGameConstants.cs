/*
 * Global game settings and saved player state, all held in static members. The id, URL and
 * remote-config fields are plain statics with built-in defaults, and Host.PointAt rewrites the URL
 * fields at run time. SESSION fields live only in memory for one run. Each GETTER_SETTER property
 * reads a PlayerPrefs key spelled exactly like the property, with its own default when the key is
 * missing, and saves PlayerPrefs on every set. A read-modify-write such as coinBalance += 10 is
 * therefore one read and one saved write. UpdateItemOnCloud records a coin-bought item in P31Prefs
 * and posts it under BASE_URL.
 */
using UnityEngine;
using System;

public static class RALVENIXGameConstants {

    #region IDS_AND_URLS
    // The host or a test points these at a server of its own. Paths are appended to BASE_URL
    // with "?" or "&" as their query start, e.g. BASE_URL + "/player_progress&game_id=...".
    public static string BASE_URL = "http://api.example";
    /// <summary>
    /// PointAt sets this to b + "/links".
    /// </summary>
    public static string interstitialLink = "http://api.example/links";
    /// <summary>
    /// The trailing slash lets pack names be appended directly, and PointAt keeps it by writing b +
    /// "/packs/".
    /// </summary>
    public static string DownloadableContentURL = "http://api.example/packs/";
    /// <summary>
    /// Host.PointAt finds this field and the eight others whose names end in DataURL by that
    /// suffix, and keeps only each URL's last path segment. Renaming a field away from the suffix,
    /// or adding one that has it, changes which URLs get redirected.
    /// </summary>
    public static string LockedItemCoinDataURL = "http://api.example/data/LockedItemCoin";
    public static string CoinMultiplierDataURL = "http://api.example/data/CoinMultiplier";
    public static string ScoreMultiplierDataURL = "http://api.example/data/ScoreMultiplier";
    public static string MultiplayerScoreMultiplierDataURL = "http://api.example/data/multiplayer_score_multiplier";
    public static string OutfitCategoryDataURL = "http://api.example/data/OutFitCategory";
    public static string MultiplayerOutfitCategoryDataURL = "http://api.example/data/MultiplayerOutfitCategory";
    public static string SpecialEventDataURL = "http://api.example/data/SpecialEventScoring";
    public static string MultiplayerCoinMultiplierDataURL = "http://api.example/data/MultiplayerCoinMultiplier";
    public static string MultiplayerScoreMappingDataURL = "http://api.example/data/MultiplayerOfflineScoreMapping";
    /// <summary>
    /// PointAt does not touch the store, privacy and showcase links below, since none of their
    /// names ends in DataURL.
    /// </summary>
    public static string AppRateURL = "http://store.example/apps/details?id=com.example.game";
    public static string UpdateUrl = "http://store.example/apps/details?id=com.example.game&referrer=utm_source%3Dupdate_popup";
    public static string UpdateiOSUrl = "http://store.example/ios/app/game";
    public static string MoreGamesURL = "http://store.example/developer?id=studio";
    public static string PrivacyPolicyUrl = "http://www.studio.example/privacy";
    public static string PrivacyPolicyUrliOS = "http://www.studio.example/privacy_ios";
    public static string ShowCaseBrandURL = "http://www.studio.example/showcase";
    /// <summary>
    /// UpdateItemOnCloud sends this as game_id.
    /// </summary>
    public static string _gameId = "game_android";
    public static string feedbackGameId = "game_android";
    public static string gamePlatform = "android";
    public static string DownloadedFolderName = "allAssets_v1";
    public static int AssetUploadedVersion = 2;
    public static string pnsID = "YOUR_PNS_APP_ID";
    /// <summary>
    /// RALVENIXAdHelper.bannerID picks the phone or tablet id through DeviceSize.isPhone. The exit
    /// banner ids below are picked the same way.
    /// </summary>
    public static string mopubBannerPhoneID = "YOUR_MOPUB_PHONE_BANNER_ID";
    public static string mopubBannerTabID = "YOUR_MOPUB_TAB_BANNER_ID";
    public static string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_BANNER_ID_PHONE";
    public static string mopubExitAdTabID = "YOUR_MOPUB_EXIT_BANNER_ID_TAB";
    /// <summary>
    /// OnRewardedVideoReceivedReward compares the stored placement against these three names. They
    /// have to stay distinct, since the first match in its if-else chain wins.
    /// </summary>
    public static string CollectNow_ID = "CollectNow";
    public static string DoubleBonus_ID = "DoubleBonus";
    public static string REWARDBOX_ID = "RewardBox";
    public static string IFS_SCORE_ABOVE_8 = "YOUR_ACHIEVEMENT_SCORE_ABOVE_8";
    public static string IFS_SUBMIT_100_DESIGNS = "YOUR_ACHIEVEMENT_SUBMIT_100_DESIGNS";
    public static string IFS_SUBMIT_10_DESIGNS = "YOUR_ACHIEVEMENT_SUBMIT_10_DESIGNS";
    public static string IFS_SUBMIT_ENTRY = "YOUR_ACHIEVEMENT_SUBMIT_ENTRY";
    public static string IFS_UNLOCK_ALL_GARMENT = "YOUR_ACHIEVEMENT_UNLOCK_ALL_GARMENT";
    // Indexed like DynamicPrices: 0 unlock-all, 1-5 coin packs 1-5, 6 remove-ads, 7 unlock mode,
    // 8-9 coin packs 6-7, 10-15 offers 1-6.
    public static string[] purchaseIDs = new string[] { "com.ralnovan.fashiondiva.unlockall", "com.ralnovan.fashiondiva.coinpack1",
        "com.ralnovan.fashiondiva.coinpack2", "com.ralnovan.fashiondiva.coinpack3", "com.ralnovan.fashiondiva.coinpack4",
        "com.ralnovan.fashiondiva.coinpack5", "com.ralnovan.fd.removeads", "com.ralnovan.fashiondiva.unlockmode",
        "com.ralnovan.fashiondiva.coinpack6", "com.ralnovan.fashiondiva.coinpack7", "com.ralnovan.fashiondiva.offers1",
        "com.ralnovan.fashiondiva.offers2", "com.ralnovan.fashiondiva.offers3", "com.ralnovan.fashiondiva.offers4",
        "com.ralnovan.fashiondiva.offers5", "com.ralnovan.fashiondiva.offers6" };
    /// <summary>
    /// Display strings, one per purchaseIDs entry at the same index. Both arrays hold 16 entries;
    /// for example, index 8, coin pack 6, shows "$19.99". A product added to one array needs its
    /// entry at the same index in the other.
    /// </summary>
    public static string[] DynamicPrices = new string[] { "$2.99", "$0.99", "$1.99", "$3.99", "$6.99", "$9.99", "$0.99", "$2.99",
        "$19.99", "$39.99", "$4.99", "$4.99", "$4.99", "$4.99", "$4.99", "$4.99" };
    #endregion

    #region WARDROBE
    // Items with an id up to these counts are bundled; higher ids come with the asset packs.
    public static int topCount = 2, pantCount = 2, dressCount = 2, beachCount = 2, accessoryCount = 2, jewelleryCount = 2,
        shoesCount = 2, bagCount = 2, propCount = 2, hairCount = 2, eyesCount = 2, lipsCount = 2;
    /// <summary>
    /// Twelve kind names, the same kinds as the twelve count fields above but in a different order.
    /// An index here does not line up with that field list.
    /// </summary>
    public static string[] allItem = new string[] { "accessory", "bag", "beach", "dress", "hair", "jewellery", "pant", "shoes", "top", "prop", "eyes", "lips" };
    public static string[] eventTypes = new string[] { "Formal", "Casual", "Events", "Sporty", "Beach", "Party" };
    /// <summary>
    /// Seven entries, all 0 until something fills them.
    /// </summary>
    public static int[] dailyRewards = new int[7];
    /// <summary>
    /// Sets the length of the array that unlockedOutfits returns. It is private, so only this class
    /// reads it.
    /// </summary>
    static int outfitSlots = 100;
    #endregion

    #region REMOTE_CONFIG
    /// <summary>
    /// These defaults hold until code assigns the fields, and nothing in this class does.
    /// </summary>
    public static int IngameCoin = 500;
    public static int multiplayerUnlock = 1000, multiplayerUnlockViaLevel = 5, votingUnlock = 1000, winnerUnlock = 1000;
    public static int SinglePlayeUnlock = 0, SinglePlayeUnlockViaLevel = 0, WinnerUnlockViaMultiplayer = 0;
    /// <summary>
    /// InterstitialTimer is the least number of seconds between interstitials in
    /// RALVENIXAdHelper.CheckForInterstitial.
    /// </summary>
    public static int InterstitialTimer = 60, showUnlockPopup = 0, defaultLevelsUnlocked = 3, PopupSessionCount = 3, IngameInterstitial = 0;
    /// <summary>
    /// Seven pack amounts rising from 1500 to 250000; for example, CoinPack_6 is 120000.
    /// </summary>
    public static int CoinPack_1 = 1500, CoinPack_2 = 3000, CoinPack_3 = 10000, CoinPack_4 = 25000, CoinPack_5 = 50000, CoinPack_6 = 120000, CoinPack_7 = 250000;
    public static int LevelBonus = 50, BonusIncrement = 10, BonusMultiplier = 2, PromoteUpsellCoinpack = 1;
    public static int profile_SinglePlayerEventsCap = 10, profile_MultiPlayerEventsCap = 10;
    public static int multiplayerTimer = 120, additionalMultiplayerTimeCost = 100, additionalMultiplayerSeconds = 30, ResponseTimeForMultiplayer = 10;
    /// <summary>
    /// RemoteConfigCacheSeconds at 3600 is one hour.
    /// </summary>
    public static int LowEndDeviceEventCount = 5, IdleFocusTime = 5, RemoteConfigCacheSeconds = 3600;
    public static float RewardIntervalTime = 4f;
    /// <summary>
    /// Nine comma-separated names that match, by name, the nine store_...Position fields in
    /// SESSION. Nothing in this class parses the string.
    /// </summary>
    public static string StoreOrderData = "store_buyall,store_valuepack,store_supersale,store_hotdeal,store_steal,store_bargain,store_budget,store_noads,store_moreoffers";
    /// <summary>
    /// All three names also appear in StoreOrderData's list.
    /// </summary>
    public static string IngameCoinPackOrder = "store_budget,store_bargain,store_steal";
    /// <summary>
    /// Holds as comma-separated text the same two names MainmenuPosition holds as an array. This
    /// class does not keep the two in step.
    /// </summary>
    public static string MainmenuPositionList = "singleplayer,multiplayer";
    public static string[] MainmenuPosition = new string[] { "singleplayer", "multiplayer" };
    /// <summary>
    /// The values 1 and 2 follow the order of singleplayer and multiplayer in MainmenuPosition.
    /// </summary>
    public static int SinglePlayerPos = 1, MultiPlayerPos = 2;
    /// <summary>
    /// Text form of RewardCoinMultiplier; both hold the single value 2.
    /// </summary>
    public static string RewardCoinMultiplierList = "2";
    public static float[] RewardCoinMultiplier = new float[] { 2f };
    /// <summary>
    /// Text form of Rewards; both list the same five amounts, from 100 to 300 in steps of 50.
    /// </summary>
    public static string RewardBoxCoinList = "100,150,200,250,300";
    public static int[] Rewards = new int[] { 100, 150, 200, 250, 300 };
    /// <summary>
    /// JSON text mapping eleven language codes to a label, and every code here has the same English
    /// text.
    /// </summary>
    public static string feedbackButtonText = "{\"en\":\"Feedback\",\"fr\":\"Feedback\",\"it\":\"Feedback\",\"es\":\"Feedback\",\"pt\":\"Feedback\",\"de\":\"Feedback\",\"id\":\"Feedback\",\"ru\":\"Feedback\",\"tr\":\"Feedback\",\"ja\":\"Feedback\",\"zh\":\"Feedback\"}";
    public static string feedbackPopupText = "{\"en\":\"Tell us what you think\",\"fr\":\"Tell us what you think\",\"it\":\"Tell us what you think\",\"es\":\"Tell us what you think\",\"pt\":\"Tell us what you think\",\"de\":\"Tell us what you think\",\"id\":\"Tell us what you think\",\"ru\":\"Tell us what you think\",\"tr\":\"Tell us what you think\",\"ja\":\"Tell us what you think\",\"zh\":\"Tell us what you think\"}";
    /// <summary>
    /// Versions are floats, so 2.6 and 2.60 are the same value and 2.10 is lower than 2.6.
    /// </summary>
    public static float latest_version = 2.6f;
    #endregion

    #region SESSION
    /// <summary>
    /// Per-run state. None of these fields is saved, so each launch starts from these initial
    /// values, and every bool in this region starts false.
    /// </summary>
    public static Sprite bgSpt;
    public static bool isFloating, isLoading, tutorialVisible, showVoteWinPanel, openProfile, DontTriggerEvent, EventTriggered, isPhoneX;
    public static bool clickedOnStyleDiary, clickedOnStyleEvent, clickedOnVoteOtherEvent, clickedOnWinners, ShowingDailyRewardsFromFreeGift;
    public static bool showNoContestAlertForUpdate, showTimeUpLoseScreen, isCoinageDataLoaded, isStoreLoaded, RewardsOpen, UpdateAlertShown;
    public static bool isShowingLocationPermission, isShowingWritePermission, isSignInPopupAppeared, isURLOpened, askStoragePermission;
    /// <summary>
    /// These strings start as string.Empty, not null.
    /// </summary>
    public static string storeAccessed = string.Empty, BotLookAccessed = string.Empty, LEVELSTARTSOURCE = string.Empty, rewardsystemClickedFrom = string.Empty;
    public static string lastPlayedLevel = string.Empty, outfitID = string.Empty, PreviousScene = string.Empty;
    /// <summary>
    /// pageNum starts at 1, and the other ints start at 0.
    /// </summary>
    public static int pageNum = 1, currentPageNum, totalEvents, purchasedTime, ProfileImageCounter, SinglePlayerLevelPool, Special_Pack, votingRewardCoin;
    /// <summary>
    /// Nine positions, one per name in StoreOrderData, all 0 until set.
    /// </summary>
    public static int store_buyallPosition, store_valuepackPosition, store_supersalePosition, store_hotdealPosition, store_stealPosition,
        store_bargainPosition, store_budgetPosition, store_noadsPosition, store_moreOfferPosition;
    #endregion

    #region GETTER_SETTER
    /// <summary>
    /// A missing key reads as the default given in the getter. Every set writes the key and calls
    /// PlayerPrefs.Save at once, so coinBalance += 100 on a balance of 500 stores 600 and saves it
    /// straight away.
    /// </summary>
    public static int coinBalance { get { return PlayerPrefs.GetInt("coinBalance", 0); } set { PlayerPrefs.SetInt("coinBalance", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Host checks this key with HasKey to tell a returning player, and any set creates the key.
    /// </summary>
    public static int sessionCount { get { return PlayerPrefs.GetInt("sessionCount", 0); } set { PlayerPrefs.SetInt("sessionCount", value); PlayerPrefs.Save(); } }
    public static int GamePlayCount { get { return PlayerPrefs.GetInt("GamePlayCount", 0); } set { PlayerPrefs.SetInt("GamePlayCount", value); PlayerPrefs.Save(); } }
    public static int LevelsPlayed { get { return PlayerPrefs.GetInt("LevelsPlayed", 0); } set { PlayerPrefs.SetInt("LevelsPlayed", value); PlayerPrefs.Save(); } }
    public static int MultiplayerLevelsPlayed { get { return PlayerPrefs.GetInt("MultiplayerLevelsPlayed", 0); } set { PlayerPrefs.SetInt("MultiplayerLevelsPlayed", value); PlayerPrefs.Save(); } }
    public static int defaultUnlockledLevelsPlayed { get { return PlayerPrefs.GetInt("defaultUnlockledLevelsPlayed", 0); } set { PlayerPrefs.SetInt("defaultUnlockledLevelsPlayed", value); PlayerPrefs.Save(); } }
    public static int ConsecutiveDay { get { return PlayerPrefs.GetInt("ConsecutiveDay", 0); } set { PlayerPrefs.SetInt("ConsecutiveDay", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Defaults to 10, not 0, when the key is missing.
    /// </summary>
    public static int GracePlay { get { return PlayerPrefs.GetInt("GracePlay", 10); } set { PlayerPrefs.SetInt("GracePlay", value); PlayerPrefs.Save(); } }
    public static int IAP_VIEW_COUNT { get { return PlayerPrefs.GetInt("IAP_VIEW_COUNT", 0); } set { PlayerPrefs.SetInt("IAP_VIEW_COUNT", value); PlayerPrefs.Save(); } }
    public static int BUYCOUNTER { get { return PlayerPrefs.GetInt("BUYCOUNTER", 0); } set { PlayerPrefs.SetInt("BUYCOUNTER", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// The language is stored as a number matching the EnumLanguage and LangIndex values, and reads
    /// 0 when unset.
    /// </summary>
    public static int currentLanguage { get { return PlayerPrefs.GetInt("currentLanguage", 0); } set { PlayerPrefs.SetInt("currentLanguage", value); PlayerPrefs.Save(); } }
    public static int totalScore { get { return PlayerPrefs.GetInt("totalScore", 0); } set { PlayerPrefs.SetInt("totalScore", value); PlayerPrefs.Save(); } }
    public static int multiplayerTotalScore { get { return PlayerPrefs.GetInt("multiplayerTotalScore", 0); } set { PlayerPrefs.SetInt("multiplayerTotalScore", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Kept as a float under its own key, separate from the int multiplayerTotalScore.
    /// </summary>
    public static float totalMultiplayerScore { get { return PlayerPrefs.GetFloat("totalMultiplayerScore", 0); } set { PlayerPrefs.SetFloat("totalMultiplayerScore", value); PlayerPrefs.Save(); } }
    public static int TotalMultiplayerWin { get { return PlayerPrefs.GetInt("TotalMultiplayerWin", 0); } set { PlayerPrefs.SetInt("TotalMultiplayerWin", value); PlayerPrefs.Save(); } }
    public static int EventsParticipated { get { return PlayerPrefs.GetInt("EventsParticipated", 0); } set { PlayerPrefs.SetInt("EventsParticipated", value); PlayerPrefs.Save(); } }
    public static int totalClosetValue { get { return PlayerPrefs.GetInt("totalClosetValue", 0); } set { PlayerPrefs.SetInt("totalClosetValue", value); PlayerPrefs.Save(); } }
    public static int totalCoinSpent { get { return PlayerPrefs.GetInt("totalCoinSpent", 0); } set { PlayerPrefs.SetInt("totalCoinSpent", value); PlayerPrefs.Save(); } }
    public static int BoughtCoin { get { return PlayerPrefs.GetInt("BoughtCoin", 0); } set { PlayerPrefs.SetInt("BoughtCoin", value); PlayerPrefs.Save(); } }
    public static int EarnedCoin { get { return PlayerPrefs.GetInt("EarnedCoin", 0); } set { PlayerPrefs.SetInt("EarnedCoin", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// CoinsEarned and EarnedCoin are separate keys, and each property reads only its own.
    /// </summary>
    public static int CoinsEarned { get { return PlayerPrefs.GetInt("CoinsEarned", 0); } set { PlayerPrefs.SetInt("CoinsEarned", value); PlayerPrefs.Save(); } }
    public static int coinsEarnedOverall { get { return PlayerPrefs.GetInt("coinsEarnedOverall", 0); } set { PlayerPrefs.SetInt("coinsEarnedOverall", value); PlayerPrefs.Save(); } }
    public static int rewardSystemCoinsEarned { get { return PlayerPrefs.GetInt("rewardSystemCoinsEarned", 0); } set { PlayerPrefs.SetInt("rewardSystemCoinsEarned", value); PlayerPrefs.Save(); } }
    public static int DoubleCoinCounter { get { return PlayerPrefs.GetInt("DoubleCoinCounter", 0); } set { PlayerPrefs.SetInt("DoubleCoinCounter", value); PlayerPrefs.Save(); } }
    public static int ItemUnlockCounter { get { return PlayerPrefs.GetInt("ItemUnlockCounter", 0); } set { PlayerPrefs.SetInt("ItemUnlockCounter", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Defaults to 14 when the key is missing.
    /// </summary>
    public static int lockedItemCount { get { return PlayerPrefs.GetInt("lockedItemCount", 14); } set { PlayerPrefs.SetInt("lockedItemCount", value); PlayerPrefs.Save(); } }
    public static int outfitUnlockCount { get { return PlayerPrefs.GetInt("outfitUnlockCount", 0); } set { PlayerPrefs.SetInt("outfitUnlockCount", value); PlayerPrefs.Save(); } }
    public static int FBOfflinePlayedLevelCount { get { return PlayerPrefs.GetInt("FBOfflinePlayedLevelCount", 0); } set { PlayerPrefs.SetInt("FBOfflinePlayedLevelCount", value); PlayerPrefs.Save(); } }
    public static int FBOnlinePlayedLevelCount { get { return PlayerPrefs.GetInt("FBOnlinePlayedLevelCount", 0); } set { PlayerPrefs.SetInt("FBOnlinePlayedLevelCount", value); PlayerPrefs.Save(); } }
    public static int offlineLevelPlayedCount { get { return PlayerPrefs.GetInt("offlineLevelPlayedCount", 0); } set { PlayerPrefs.SetInt("offlineLevelPlayedCount", value); PlayerPrefs.Save(); } }
    public static int noInternetCount { get { return PlayerPrefs.GetInt("noInternetCount", 0); } set { PlayerPrefs.SetInt("noInternetCount", value); PlayerPrefs.Save(); } }
    public static int HijabDressAlertCount { get { return PlayerPrefs.GetInt("HijabDressAlertCount", 0); } set { PlayerPrefs.SetInt("HijabDressAlertCount", value); PlayerPrefs.Save(); } }
    public static int HijabHairAlertCount { get { return PlayerPrefs.GetInt("HijabHairAlertCount", 0); } set { PlayerPrefs.SetInt("HijabHairAlertCount", value); PlayerPrefs.Save(); } }
    public static int HijabJewelAlertCount { get { return PlayerPrefs.GetInt("HijabJewelAlertCount", 0); } set { PlayerPrefs.SetInt("HijabJewelAlertCount", value); PlayerPrefs.Save(); } }
    public static int ImagesVotedOn { get { return PlayerPrefs.GetInt("ImagesVotedOn", 0); } set { PlayerPrefs.SetInt("ImagesVotedOn", value); PlayerPrefs.Save(); } }
    public static int votedImageCounter { get { return PlayerPrefs.GetInt("votedImageCounter", 0); } set { PlayerPrefs.SetInt("votedImageCounter", value); PlayerPrefs.Save(); } }
    public static int saveImageCounter { get { return PlayerPrefs.GetInt("saveImageCounter", 0); } set { PlayerPrefs.SetInt("saveImageCounter", value); PlayerPrefs.Save(); } }
    public static int submitImageCounter { get { return PlayerPrefs.GetInt("submitImageCounter", 0); } set { PlayerPrefs.SetInt("submitImageCounter", value); PlayerPrefs.Save(); } }
    public static int UpdateAlertCount { get { return PlayerPrefs.GetInt("UpdateAlertCount", 0); } set { PlayerPrefs.SetInt("UpdateAlertCount", value); PlayerPrefs.Save(); } }
    public static int RateUsPopupCount { get { return PlayerPrefs.GetInt("RateUsPopupCount", 0); } set { PlayerPrefs.SetInt("RateUsPopupCount", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Three day counters, each under its own key and independent of the PopupShownDay flags below.
    /// </summary>
    public static int RateUs_CountDay_1 { get { return PlayerPrefs.GetInt("RateUs_CountDay_1", 0); } set { PlayerPrefs.SetInt("RateUs_CountDay_1", value); PlayerPrefs.Save(); } }
    public static int RateUs_CountDay_2 { get { return PlayerPrefs.GetInt("RateUs_CountDay_2", 0); } set { PlayerPrefs.SetInt("RateUs_CountDay_2", value); PlayerPrefs.Save(); } }
    public static int RateUs_CountDay_3 { get { return PlayerPrefs.GetInt("RateUs_CountDay_3", 0); } set { PlayerPrefs.SetInt("RateUs_CountDay_3", value); PlayerPrefs.Save(); } }

    /// <summary>
    /// Bools are stored as 1 or 0, and any stored value other than 1 reads as false.
    /// </summary>
    public static bool multiPlayerUnlocked { get { return PlayerPrefs.GetInt("multiPlayerUnlocked", 0) == 1; } set { PlayerPrefs.SetInt("multiPlayerUnlocked", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool votingUnlocked { get { return PlayerPrefs.GetInt("votingUnlocked", 0) == 1; } set { PlayerPrefs.SetInt("votingUnlocked", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool winnerUnlocked { get { return PlayerPrefs.GetInt("winnerUnlocked", 0) == 1; } set { PlayerPrefs.SetInt("winnerUnlocked", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool SinglePlayerUnlocked { get { return PlayerPrefs.GetInt("SinglePlayerUnlocked", 0) == 1; } set { PlayerPrefs.SetInt("SinglePlayerUnlocked", value ? 1 : 0); PlayerPrefs.Save(); } }
    /// <summary>
    /// The only bool here that defaults to true, since its getter falls back to 1.
    /// </summary>
    public static bool isSoundOn { get { return PlayerPrefs.GetInt("isSoundOn", 1) == 1; } set { PlayerPrefs.SetInt("isSoundOn", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool changedLanguage { get { return PlayerPrefs.GetInt("changedLanguage", 0) == 1; } set { PlayerPrefs.SetInt("changedLanguage", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool V1_3_ContentUpdated { get { return PlayerPrefs.GetInt("V1_3_ContentUpdated", 0) == 1; } set { PlayerPrefs.SetInt("V1_3_ContentUpdated", value ? 1 : 0); PlayerPrefs.Save(); } }
    /// <summary>
    /// RALVENIXAdHelper reads this on every interstitial and banner call, so a set takes effect at
    /// the next call.
    /// </summary>
    public static bool removeAds { get { return PlayerPrefs.GetInt("removeAds", 0) == 1; } set { PlayerPrefs.SetInt("removeAds", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool unlockAllMode { get { return PlayerPrefs.GetInt("unlockAllMode", 0) == 1; } set { PlayerPrefs.SetInt("unlockAllMode", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool unlockAllOutfits { get { return PlayerPrefs.GetInt("unlockAllOutfits", 0) == 1; } set { PlayerPrefs.SetInt("unlockAllOutfits", value ? 1 : 0); PlayerPrefs.Save(); } }
    /// <summary>
    /// unlockAllMode, unlockAllOutfits and unlockedAll are three separate keys, and setting one
    /// leaves the others unchanged.
    /// </summary>
    public static bool unlockedAll { get { return PlayerPrefs.GetInt("unlockedAll", 0) == 1; } set { PlayerPrefs.SetInt("unlockedAll", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool MopubGDPRPopupShown { get { return PlayerPrefs.GetInt("MopubGDPRPopupShown", 0) == 1; } set { PlayerPrefs.SetInt("MopubGDPRPopupShown", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool MoPubConsentShown { get { return PlayerPrefs.GetInt("MoPubConsentShown", 0) == 1; } set { PlayerPrefs.SetInt("MoPubConsentShown", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool RateUsDone { get { return PlayerPrefs.GetInt("RateUsDone", 0) == 1; } set { PlayerPrefs.SetInt("RateUsDone", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool RateUs_PopupShownDay_1 { get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_1", 0) == 1; } set { PlayerPrefs.SetInt("RateUs_PopupShownDay_1", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool RateUs_PopupShownDay_2 { get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_2", 0) == 1; } set { PlayerPrefs.SetInt("RateUs_PopupShownDay_2", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool RateUs_PopupShownDay_3 { get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_3", 0) == 1; } set { PlayerPrefs.SetInt("RateUs_PopupShownDay_3", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool ProfileTutorialShown { get { return PlayerPrefs.GetInt("ProfileTutorialShown", 0) == 1; } set { PlayerPrefs.SetInt("ProfileTutorialShown", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool votingTutorialShown { get { return PlayerPrefs.GetInt("votingTutorialShown", 0) == 1; } set { PlayerPrefs.SetInt("votingTutorialShown", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool voteBackAlertShown { get { return PlayerPrefs.GetInt("voteBackAlertShown", 0) == 1; } set { PlayerPrefs.SetInt("voteBackAlertShown", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool scoredAboveEight { get { return PlayerPrefs.GetInt("scoredAboveEight", 0) == 1; } set { PlayerPrefs.SetInt("scoredAboveEight", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool submitEntryFirstTime { get { return PlayerPrefs.GetInt("submitEntryFirstTime", 0) == 1; } set { PlayerPrefs.SetInt("submitEntryFirstTime", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool submitTenDesign { get { return PlayerPrefs.GetInt("submitTenDesign", 0) == 1; } set { PlayerPrefs.SetInt("submitTenDesign", value ? 1 : 0); PlayerPrefs.Save(); } }
    public static bool submitHundredDesign { get { return PlayerPrefs.GetInt("submitHundredDesign", 0) == 1; } set { PlayerPrefs.SetInt("submitHundredDesign", value ? 1 : 0); PlayerPrefs.Save(); } }

    /// <summary>
    /// This and the data versions below read 0 until they are first set.
    /// </summary>
    public static float INSTALLED_VERSION { get { return PlayerPrefs.GetFloat("INSTALLED_VERSION", 0); } set { PlayerPrefs.SetFloat("INSTALLED_VERSION", value); PlayerPrefs.Save(); } }
    public static float LockItemCoinDataVersion { get { return PlayerPrefs.GetFloat("LockItemCoinDataVersion", 0); } set { PlayerPrefs.SetFloat("LockItemCoinDataVersion", value); PlayerPrefs.Save(); } }
    public static float CoinMultiplierDataVersion { get { return PlayerPrefs.GetFloat("CoinMultiplierDataVersion", 0); } set { PlayerPrefs.SetFloat("CoinMultiplierDataVersion", value); PlayerPrefs.Save(); } }
    public static float MultiplayerCoinMultiplierDataVersion { get { return PlayerPrefs.GetFloat("MultiplayerCoinMultiplierDataVersion", 0); } set { PlayerPrefs.SetFloat("MultiplayerCoinMultiplierDataVersion", value); PlayerPrefs.Save(); } }
    public static float ScoreMultiplierDataVersion { get { return PlayerPrefs.GetFloat("ScoreMultiplierDataVersion", 0); } set { PlayerPrefs.SetFloat("ScoreMultiplierDataVersion", value); PlayerPrefs.Save(); } }
    public static float MultiplayerScoreMultiplierDataVersion { get { return PlayerPrefs.GetFloat("MultiplayerScoreMultiplierDataVersion", 0); } set { PlayerPrefs.SetFloat("MultiplayerScoreMultiplierDataVersion", value); PlayerPrefs.Save(); } }
    public static float OutfitCategoryDataVersion { get { return PlayerPrefs.GetFloat("OutfitCategoryDataVersion", 0); } set { PlayerPrefs.SetFloat("OutfitCategoryDataVersion", value); PlayerPrefs.Save(); } }
    public static float MultiplayerOutfitCategoryDataVersion { get { return PlayerPrefs.GetFloat("MultiplayerOutfitCategoryDataVersion", 0); } set { PlayerPrefs.SetFloat("MultiplayerOutfitCategoryDataVersion", value); PlayerPrefs.Save(); } }
    public static float MultiplayerScoreMappingDataVersion { get { return PlayerPrefs.GetFloat("MultiplayerScoreMappingDataVersion", 0); } set { PlayerPrefs.SetFloat("MultiplayerScoreMappingDataVersion", value); PlayerPrefs.Save(); } }
    public static float SinglePlayerLevelOrderDataVersion { get { return PlayerPrefs.GetFloat("SinglePlayerLevelOrderDataVersion", 0); } set { PlayerPrefs.SetFloat("SinglePlayerLevelOrderDataVersion", value); PlayerPrefs.Save(); } }

    /// <summary>
    /// The language as a code, "en" by default, under its own key. currentLanguage keeps a number
    /// under another key, and this class does not keep the two in step.
    /// </summary>
    public static string GameLanguage { get { return PlayerPrefs.GetString("GameLanguage", "en"); } set { PlayerPrefs.SetString("GameLanguage", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Empty until set, and UpdateItemOnCloud sends it as user_id, so an unset id posts an empty
    /// user_id.
    /// </summary>
    public static string googlePlayerId { get { return PlayerPrefs.GetString("googlePlayerId", string.Empty); } set { PlayerPrefs.SetString("googlePlayerId", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// The name and avatar URL are also empty until set.
    /// </summary>
    public static string googlePlayerName { get { return PlayerPrefs.GetString("googlePlayerName", string.Empty); } set { PlayerPrefs.SetString("googlePlayerName", value); PlayerPrefs.Save(); } }
    public static string googlePlayerAvatarUrl { get { return PlayerPrefs.GetString("googlePlayerAvatarUrl", string.Empty); } set { PlayerPrefs.SetString("googlePlayerAvatarUrl", value); PlayerPrefs.Save(); } }
    public static string PNSRegistrationID { get { return PlayerPrefs.GetString("PNSRegistrationID", string.Empty); } set { PlayerPrefs.SetString("PNSRegistrationID", value); PlayerPrefs.Save(); } }

    // Kept as DateTime.ToBinary text, like installDay.
    public static DateTime RewardStoredDate
    {
        // A missing key reads as "0", and DateTime.FromBinary(0) is DateTime.MinValue. A stored
        // value that is not a whole number makes long.Parse throw.
        get { return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("RewardStoredDate", "0"))); }
        // ToBinary keeps the Kind along with the time, and FromBinary in the getter reads both
        // back.
        set { PlayerPrefs.SetString("RewardStoredDate", value.ToBinary().ToString()); PlayerPrefs.Save(); }
    }

    // Always outfitSlots long, free slots string.Empty, so the next unlock can be written at
    // outfitUnlockCount. Saved as one comma-joined string.
    public static string[] unlockedOutfits
    {
        get {
            string[] slots = new string[outfitSlots];
            // With no key, Split gives one empty string, so all 100 slots come back empty. For
            // example, "a,b" gives the slots "a" and "b" followed by 98 empty ones, and saved
            // entries past the 100th are dropped.
            string[] saved = PlayerPrefs.GetString("unlockedOutfits", string.Empty).Split(',');
            for (int i = 0; i < slots.Length; i++)
                slots[i] = i < saved.Length ? saved[i] : string.Empty;
            return slots;
        }
        // Joining and then trimming trailing commas drops empty slots at the end but keeps those
        // in the middle. For example, { "a", "", "c", "" } is stored as "a,,c", and an all-empty
        // array is stored as an empty string.
        set { PlayerPrefs.SetString("unlockedOutfits", string.Join(",", value).TrimEnd(',')); PlayerPrefs.Save(); }
    }
    #endregion

    // Records the item as bought with coins in P31Prefs (UserPrefs.isItemUnlockedByCoin) and posts it
    // the way InGameScript.updateInventory does; the answer is not read.
    public static void UpdateItemOnCloud(string itemId)
    {
        // This is written before the reachability check, so the local record is kept even when
        // offline.
        Prime31.P31Prefs.setBool(itemId, true);
        // When offline, nothing is posted and nothing here tries again later.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
        WWWForm _form = new WWWForm();
        _form.AddField("game_id", _gameId);
        _form.AddField("user_id", googlePlayerId);
        // lang is the code form from GameLanguage, which is "en" when unset.
        _form.AddField("lang", GameLanguage);
        // item_id is the same id just set in P31Prefs.
        _form.AddField("item_id", itemId);
        // Passing a form makes WWW send a POST to BASE_URL + "/update_inventory", so after PointAt
        // the request reaches the server Host started.
        new WWW(BASE_URL + "/update_inventory", _form);
    }
}
