/*
 * Keeps game-tuning JSON data available to GameDatas: coin and score multipliers, outfit
 * categories, multiplayer score mapping, special event data and more. One persistent instance
 * starts loading from Start or updateMethod. LoadValuesOffline fills the PlayerPrefs-backed string
 * properties from stored copies or bundled Resources text and parses them at once. When a network
 * route exists, the LoadValuesOnline coroutine then downloads each set, stores each success or
 * bundled fallback through the same properties, and parses again. populateValues turns each string
 * into a JSONNode field and raises matching version numbers in RALVENIXGameConstants, then
 * loadTargetsCoinage hands the nodes to GameDatas.instance, which must exist before any load runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Json = SimpleJSON;

public class LoadDynamicData : MonoBehaviour
{
    /// <summary>
    /// Static handle to the one surviving instance, set in Awake; a second copy of the object
    /// destroys itself instead of replacing it.
    /// </summary>
    public static LoadDynamicData dynamicData;

    /// <summary>
    /// Each JSONNode field holds the latest parse of its string and is replaced on every
    /// populateValues call that reaches its line.
    /// </summary>
    public Json.JSONNode dynamic_Coin_Data;

    /// <summary>
    /// Only LoadValuesOnline sets this node, and loadTargetsCoinage does not pass it to GameDatas,
    /// so it is read through this instance alone.
    /// </summary>
    public Json.JSONNode root_values;

    public Json.JSONNode dynamic_coinMultiplier_Data;
    public Json.JSONNode dynamic_multiplayercoinMultiplier_Data;

    public Json.JSONNode dynamic_scoreMultiplier_Data;
    public Json.JSONNode dynamic_multiplayer_scoreMultiplier_Data;

    public Json.JSONNode dynamic_outfit_category_Data;
    public Json.JSONNode dynamic_multiplayer_outfit_category_Data;

    public Json.JSONNode dynamic_special_event_Data;

    public Json.JSONNode dynamic_multiplayer_score_mapping;

    /// <summary>
    /// Parsed and version-checked in populateValues but not copied into GameDatas; its string
    /// property is never assigned in this class, so it reflects whatever PlayerPrefs already holds.
    /// </summary>
    public Json.JSONNode dynamic_singleplayer_levelOrder;


    /// <summary>
    /// Each static property below reads and writes one PlayerPrefs key of the same name, returning
    /// string.Empty when the key is absent, so any assignment persists across sessions and is
    /// shared no matter which instance makes it.
    /// </summary>
    public static string json_single_player_level_order
    {
        get { return PlayerPrefs.GetString("json_single_player_level_order", string.Empty); }
        set { PlayerPrefs.SetString("json_single_player_level_order", value); }
    }

    public static string json_multiplayer_score_map_data
    {
        get { return PlayerPrefs.GetString("json_multiplayer_score_map_data", string.Empty);}
        set { PlayerPrefs.SetString("json_multiplayer_score_map_data", value); }
    }

    public static string json_special_event_data
    {
        get { return PlayerPrefs.GetString("json_special_event_data", string.Empty); }
        set { PlayerPrefs.SetString("json_special_event_data", value); }
    }

    public static string json_outfit_category
    {
        get { return PlayerPrefs.GetString("json_outfit_category", string.Empty); }
        set { PlayerPrefs.SetString("json_outfit_category", value); }
    }

    public static string json_multiplayer_outfit_category
    {
        get { return PlayerPrefs.GetString("json_multiplayer_outfit_category", string.Empty); }
        set { PlayerPrefs.SetString("json_multiplayer_outfit_category", value); }
    }

    public static string json_multiplayer_coin_multiplier
    {
        get { return PlayerPrefs.GetString("json_multiplayer_coin_multiplier", string.Empty); }
        set { PlayerPrefs.SetString("json_multiplayer_coin_multiplier", value); }
    }

    public static string json_coin_multiplier
    {
        get { return PlayerPrefs.GetString("json_coin_multiplier", string.Empty); }
        set { PlayerPrefs.SetString("json_coin_multiplier", value); }
    }

    public static string json_item_coinage
    {
        get { return PlayerPrefs.GetString("json_item_coinage", string.Empty); }
        set { PlayerPrefs.SetString("json_item_coinage", value); }
    }

    public static string json_score_multiplier
    {
        get { return PlayerPrefs.GetString("json_score_multiplier", string.Empty); }
        set { PlayerPrefs.SetString("json_score_multiplier", value); }
    }

    public static string json_multiplayer_score_multiplier
    {
        get { return PlayerPrefs.GetString("json_multiplayer_score_multiplier", string.Empty); }
        set { PlayerPrefs.SetString("json_multiplayer_score_multiplier", value); }
    }


    /// <summary>
    /// Survives between coroutine runs on this instance, so a failed root request can still parse
    /// text from an earlier successful one.
    /// </summary>
    private string rootjsonstring;

    /// <summary>
    /// Public entry point to reload all data on demand, following the same offline-then-online path
    /// as Start.
    /// </summary>
    public void updateMethod()
    {
        // Clearing the flag first makes the check below always pass, so each call reloads the
        // offline values and, when reachable, starts another download pass even if one already
        // finished.
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        if (!RALVENIXGameConstants.isCoinageDataLoaded)
        {
            Debug.Log("LoadValuesOnline");
            // Reachability only says a network route exists, not that the requests will succeed;
            // each request failure is handled separately inside the coroutine.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // The offline load runs first so GameDatas has values at once; the coroutine
                // replaces them only after every download has finished.
                LoadValuesOffline();
                StartCoroutine("LoadValuesOnline");
            }
            else
            {
                LoadValuesOffline();
            }
        }
    }
    void Awake()
    {
        // The first instance marks its GameObject to survive scene loads and becomes the shared
        // handle; later copies are removed below.
        if (dynamicData == null)
        {
            DontDestroyOnLoad(gameObject);
            dynamicData = this;
        }
        else if (dynamicData != this)
        {
            // Destroys the whole duplicate GameObject, including any other components on it, not
            // just this script.
            Destroy(gameObject);
        }
    }
    void Start()
    {

        RALVENIXGameConstants.isShowingLocationPermission = RALVENIXGameConstants.isShowingWritePermission = true;
        // Skips loading when a previous online pass already completed; the flag becomes true only
        // at the end of LoadValuesOnline, never after an offline-only load.
        if (!RALVENIXGameConstants.isCoinageDataLoaded)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                LoadValuesOffline();
                StartCoroutine("LoadValuesOnline");
            }
            else
            {
                LoadValuesOffline();
            }
        }
    }

    private IEnumerator LoadValuesOnline()
    {
        // The legacy WWW request starts on construction, and yielding it suspends the coroutine
        // until it completes or fails.
        WWW rootwww = new WWW(RALVENIXGameConstants.interstitialLink);
        yield return rootwww;
        if (rootwww.error == null)
        {
            rootjsonstring = rootwww.text;
        }
        else
        {
            Debug.Log("ERROR: " + rootwww.error);
        }
        // On a failed request rootjsonstring keeps the text from an earlier successful run. On
        // the first run it is still null, and there is nothing to parse.
        if (rootjsonstring != null)
        {
            root_values = Json.JSON.Parse(rootjsonstring);
        }

        // All nine requests are created before the first yield, so they download in parallel; the
        // yields below only wait in a fixed order, and a request that already finished returns at
        // once.
        WWW www_CD = new WWW(RALVENIXGameConstants.LockedItemCoinDataURL);
        WWW www_CM = new WWW(RALVENIXGameConstants.CoinMultiplierDataURL);
        WWW www_SM = new WWW(RALVENIXGameConstants.ScoreMultiplierDataURL);
        WWW www_MSCM = new WWW(RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL);
        WWW www_OC = new WWW(RALVENIXGameConstants.OutfitCategoryDataURL);
        WWW www_MC = new WWW(RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL);
        WWW www_SE = new WWW(RALVENIXGameConstants.SpecialEventDataURL);
        WWW www_MCM = new WWW(RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL);
        WWW www_MSM = new WWW(RALVENIXGameConstants.MultiplayerScoreMappingDataURL);

        yield return www_CD;

        // A successful body is stored as-is with no JSON check, so malformed text is persisted and
        // only fails later in populateValues.
        if (www_CD.error == null)
        {
            json_item_coinage = www_CD.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_CD.error);
            // On failure the bundled asset is kept on GameDatas and also persisted, which
            // overwrites any copy stored by an earlier successful download; for example, a device
            // that fetched coin data yesterday but errors today ends up with the bundled text
            // under that key.
            TextAsset textAssetCoinage = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
            GameDatas.instance.itemCoinageText = textAssetCoinage;
            json_item_coinage = textAssetCoinage.text;
        }

        yield return www_CM;

        if (www_CM.error == null)
        {
            json_coin_multiplier = www_CM.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_CM.error);
            TextAsset textAssetCoinMultiplier = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
            GameDatas.instance.coinMultiplierText = textAssetCoinMultiplier;
            json_coin_multiplier = textAssetCoinMultiplier.text;
        }

        yield return www_MCM;

        if (www_MCM.error == null)
        {
            json_multiplayer_coin_multiplier = www_MCM.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_MCM.error);
            TextAsset textAssetMutiPlayerCoinMultiplier = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
            GameDatas.instance.multiplayerCoinMultiplierText = textAssetMutiPlayerCoinMultiplier;
            json_multiplayer_coin_multiplier = textAssetMutiPlayerCoinMultiplier.text;
        }

        yield return www_SM;

        if (www_SM.error == null)
        {
            json_score_multiplier = www_SM.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_SM.error);
            TextAsset textAssetScoreMultiplier = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
            GameDatas.instance.scoreMultiplierText = textAssetScoreMultiplier;
            json_score_multiplier = textAssetScoreMultiplier.text;
        }

        yield return www_MSCM;

        if (www_MSCM.error == null)
        {
            // Logs the full downloaded body, which can be long.
            Debug.Log("json_multiplayer_score_multiplier:::::::::::::::::::::::::::::::::::::::::::::::::::::Loaded following JSON string" + www_MSCM.text);
            json_multiplayer_score_multiplier = www_MSCM.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_MSCM.error);
            TextAsset textAssetMPScoreMultiplier = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
            GameDatas.instance.multiplayerScoreMultiplierText = textAssetMPScoreMultiplier;
            json_multiplayer_score_multiplier = textAssetMPScoreMultiplier.text;
        }

        yield return www_OC;

        if (www_OC.error == null)
        {
            json_outfit_category = www_OC.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_OC.error);
            TextAsset textAssetOutfitCategory = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
            GameDatas.instance.offlineOutFitCategoryText = textAssetOutfitCategory;
            json_outfit_category = textAssetOutfitCategory.text;
        }

        yield return www_MC;

        if (www_MC.error == null)
        {
            json_multiplayer_outfit_category = www_MC.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_MC.error);
            TextAsset textAssetmultiPlayerOutfitCategory = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
            GameDatas.instance.multiplayerOutFitCategoryText = textAssetmultiPlayerOutfitCategory;
            json_multiplayer_outfit_category = textAssetmultiPlayerOutfitCategory.text;
        }

        yield return www_SE;

        if (www_SE.error == null)
        {
            json_special_event_data = www_SE.text;
        }
        else
        {
            Debug.Log("ERROR: " + www_SE.error);
            TextAsset textAssetSpecialEvent = (TextAsset) Resources.Load("SpecialEventScoring", typeof(TextAsset));
            GameDatas.instance.specialEventDataText = textAssetSpecialEvent;
            json_special_event_data = textAssetSpecialEvent.text;
        }

        yield return www_MSM;

        if (www_MSM.error == null)
        {
            json_multiplayer_score_map_data = www_MSM.text;
        }
        else
        {
            Debug.Log("json_multiplayer_score_map_data: " + www_MSM.error);
            TextAsset textAssetOfflineScoreMap = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
            GameDatas.instance.multiplayerOfflineScoreMapText = textAssetOfflineScoreMap;
            json_multiplayer_score_map_data = textAssetOfflineScoreMap.text;
        }

        // Parsing runs once after all nine waits, and the loaded flag is set only afterwards, so a
        // failed request delays nothing but is replaced by its bundled fallback.
        populateValues();
        RALVENIXGameConstants.isCoinageDataLoaded = true;
    }

    private void populateValues()
    {
        try
        {
            // Every parse sits in one try block, so if any step throws, the remaining fields keep
            // their values from the previous call and loadTargetsCoinage below still runs with
            // that mix.
            dynamic_Coin_Data = Json.JSON.Parse(json_item_coinage);
            // Versions only ever rise: with the constant at 1.0, a parsed version of 1.5 sets it
            // to 1.5, while 0.8 leaves it at 1.0.
            if (dynamic_Coin_Data["version"].AsFloat > RALVENIXGameConstants.LockItemCoinDataVersion)
            {
                RALVENIXGameConstants.LockItemCoinDataVersion = dynamic_Coin_Data["version"].AsFloat;
            }

            dynamic_coinMultiplier_Data = Json.JSON.Parse(json_coin_multiplier);
            if (dynamic_coinMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.CoinMultiplierDataVersion)
            {
                RALVENIXGameConstants.CoinMultiplierDataVersion = dynamic_coinMultiplier_Data["version"].AsFloat;
            }

            dynamic_multiplayercoinMultiplier_Data = Json.JSON.Parse(json_multiplayer_coin_multiplier);
            if (dynamic_multiplayercoinMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion)
            {
                RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion = dynamic_multiplayercoinMultiplier_Data["version"].AsFloat;
            }

            dynamic_scoreMultiplier_Data = Json.JSON.Parse(json_score_multiplier);
            if (dynamic_scoreMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.ScoreMultiplierDataVersion)
            {
                RALVENIXGameConstants.ScoreMultiplierDataVersion = dynamic_scoreMultiplier_Data["version"].AsFloat;
            }

            dynamic_multiplayer_scoreMultiplier_Data = Json.JSON.Parse(json_multiplayer_score_multiplier);
            if (dynamic_multiplayer_scoreMultiplier_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion)
            {
                RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion = dynamic_multiplayer_scoreMultiplier_Data["version"].AsFloat;
            }

            dynamic_outfit_category_Data = Json.JSON.Parse(json_outfit_category);
            if (dynamic_outfit_category_Data["version"].AsFloat > RALVENIXGameConstants.OutfitCategoryDataVersion)
            {
                RALVENIXGameConstants.OutfitCategoryDataVersion = dynamic_outfit_category_Data["version"].AsFloat;
            }

            dynamic_multiplayer_outfit_category_Data = Json.JSON.Parse(json_multiplayer_outfit_category);
            if (dynamic_multiplayer_outfit_category_Data["version"].AsFloat > RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion)
            {
                RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion = dynamic_multiplayer_outfit_category_Data["version"].AsFloat;
            }

            dynamic_multiplayer_score_mapping = Json.JSON.Parse(json_multiplayer_score_map_data);
            if (dynamic_multiplayer_score_mapping["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMappingDataVersion)
            {
                RALVENIXGameConstants.MultiplayerScoreMappingDataVersion = dynamic_multiplayer_score_mapping["version"].AsFloat;
            }

            // Special event data is parsed without any version check, unlike the other sets.
            dynamic_special_event_Data = Json.JSON.Parse(json_special_event_data);

            // Its string comes only from the PlayerPrefs key, since neither load path in this
            // class assigns it.
            dynamic_singleplayer_levelOrder = Json.JSON.Parse(json_single_player_level_order);
            if (dynamic_singleplayer_levelOrder["version"].AsFloat > RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion)
            {
                RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion = dynamic_singleplayer_levelOrder["version"].AsFloat;
            }
        }
        catch
        {
        }

        // Called outside the try block, so GameDatas is updated even after a parse error.
        loadTargetsCoinage();
    }

    /// <summary>
    /// Copies every parsed node into GameDatas.
    /// </summary>
    private void loadTargetsCoinage()
    {
        // Hands over nine nodes; the single-player level order and root_values stay on this object
        // only.
        GameDatas.instance.itemCoinage = dynamic_Coin_Data;
        GameDatas.instance.coinMultiplier = dynamic_coinMultiplier_Data;
        GameDatas.instance.scoreMultiplier = dynamic_scoreMultiplier_Data;
        GameDatas.instance.multiplayerScoreMultiplier = dynamic_multiplayer_scoreMultiplier_Data;
        GameDatas.instance.offlineOutFitCategory = dynamic_outfit_category_Data;
        GameDatas.instance.multiplayerOutFitCategory = dynamic_multiplayer_outfit_category_Data;
        GameDatas.instance.multiplayerCoinMultiplier = dynamic_multiplayercoinMultiplier_Data;
        GameDatas.instance.specialEventData = dynamic_special_event_Data;
        GameDatas.instance.multiplayerOfflineScoreMap = dynamic_multiplayer_score_mapping;
    }

    /// <summary>
    /// For each data set, uses the PlayerPrefs copy when the key holds text and otherwise the
    /// bundled Resources asset of the matching name, then parses everything.
    /// </summary>
    private void LoadValuesOffline()
    {
        //Coinage Data
        if (PlayerPrefs.GetString("json_item_coinage") == string.Empty)
        {
            // A key that has never been stored reads as empty, so the bundled asset is used and,
            // through the setter, written to PlayerPrefs; the next run then reads that stored
            // copy.
            TextAsset textAssetCoinage = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
            json_item_coinage = textAssetCoinage.text;
        }
        else
        {
            // Reading the stored value and assigning it back rewrites the same text under the same
            // key, so the effect is just loading it into the property.
            json_item_coinage = PlayerPrefs.GetString("json_item_coinage");
        }

        //Coin Multiplier
        if (PlayerPrefs.GetString("json_coin_multiplier") == string.Empty)
        {
            TextAsset textAssetCoinMultiplier = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
            json_coin_multiplier = textAssetCoinMultiplier.text;
        }
        else
        {
            json_coin_multiplier = PlayerPrefs.GetString("json_coin_multiplier");
        }

        //Score Multiplier
        if (PlayerPrefs.GetString("json_score_multiplier") == string.Empty)
        {
            TextAsset textAssetScoreMultiplier = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
            json_score_multiplier = textAssetScoreMultiplier.text;

        }
        else
        {
            json_score_multiplier = PlayerPrefs.GetString("json_score_multiplier");
        }

        //Multiplayer score multiplier
        if (PlayerPrefs.GetString("json_multiplayer_score_multiplier") == string.Empty)
        {
            TextAsset textAssetMPScoreMultiplier = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
            json_multiplayer_score_multiplier = textAssetMPScoreMultiplier.text;
        }
        else
        {
            json_multiplayer_score_multiplier = PlayerPrefs.GetString("json_multiplayer_score_multiplier");
        }

        //Single Player Outfit categroy
        if (PlayerPrefs.GetString("json_outfit_category") == string.Empty)
        {
            TextAsset textAssetOutfitCategory = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
            json_outfit_category = textAssetOutfitCategory.text;
        }
        else
        {
            json_outfit_category = PlayerPrefs.GetString("json_outfit_category");
        }

        //Multiplayer Outfit categroy
        if (PlayerPrefs.GetString("json_multiplayer_outfit_category") == string.Empty)
        {
            TextAsset textAssetOutfitCategory = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
            json_multiplayer_outfit_category = textAssetOutfitCategory.text;
        }
        else
        {
            json_multiplayer_outfit_category = PlayerPrefs.GetString("json_multiplayer_outfit_category");
        }

        // Special event data has no bundled fallback on this path; whatever PlayerPrefs holds,
        // empty or not, is written back unchanged.
        json_special_event_data = PlayerPrefs.GetString("json_special_event_data");

        //Multiplayer Coin multiplier
        if (PlayerPrefs.GetString("json_multiplayer_coin_multiplier") == string.Empty)
        {
            TextAsset textAssetMutiPlayerCoinMultiplier = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
            json_multiplayer_coin_multiplier = textAssetMutiPlayerCoinMultiplier.text;
        }
        else
        {
            json_multiplayer_coin_multiplier = PlayerPrefs.GetString("json_multiplayer_coin_multiplier");
        }

        //Multiplayer Score Mapping
        if (PlayerPrefs.GetString("json_multiplayer_score_map_data") == string.Empty)
        {
            TextAsset textAssetMutilPlayerOfflineScoreMap = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
            json_multiplayer_score_map_data = textAssetMutilPlayerOfflineScoreMap.text;
        }
        else
        {
            json_multiplayer_score_map_data = PlayerPrefs.GetString("json_multiplayer_score_map_data");
        }

        // Parsing waits until every string is set so that populateValues and loadTargetsCoinage
        // see a complete set.
        populateValues();
    }


}
