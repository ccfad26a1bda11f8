/*
 * Bootstraps a long-lived singleton that loads the game's configuration and opens its SQLite
 * closet database. Awake keeps the first instance; Start picks the UI language, fills the JSON
 * config fields (a non-empty PlayerPrefs string wins over the bundled TextAsset), parses the item
 * layer XML and ends with initializeDB. handleFlashUpdateScenario uses stored version values to
 * choose between a first-run setup and rebuilding the database from the bundled dbFile.
 * handleDatabase_V1_5, ManageCloset and checkItemsUnlocked then re-mark coin-unlocked items in
 * that database. They all share the `connection` field, the per-category table fields and static
 * values on RALVENIXGameConstants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using SimpleJSON;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using SQLite4Unity3d;
using UnityEngine.Events;

public class GameDatas : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; initializeDB and unlockItem reach the live object through it,
    /// so Awake must run before either.
    /// </summary>
    public static GameDatas instance;
    public static bool HEADERNOTLOADED;

    /// <summary>
    /// Bundled database bytes. They are written to persistentDataPath/starFD.db whenever the
    /// database is created or rebuilt, replacing whatever file was there.
    /// </summary>
    public TextAsset dbFile;
    /// <summary>
    /// Connection initializeDB queries through; after initializeDB it refers to the same object as
    /// `connection`.
    /// </summary>
    public SQLiteConnection conn;
    public static string _selectedLang = string.Empty;

    public CanvasOptions sideCanvasSelected;
    public CanvasCategory lowerCanvasSelected;

    public int contestId;

    public int SinglePlayerEventID;

    public string eventName;

    public string eventDescription;

    public bool onlineContest;

    public string onlineInGameBG;

    public string EventCount = "0";

    public XmlNodeList xmls;

    public XmlNodeList OnlineXML;

    public XmlNodeList resultXML;

    public XmlNodeList progressXML;

    public List<Table>[] BotLook;

    public List<Table>[] purchasableItems;

    public float myCurrentScore;

    public float botScore;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Filled by Start. specialEventData and multiplayerOfflineScoreMap are set only when their
    /// PlayerPrefs key holds text and have no fallback, so they can stay null; Start does not
    /// assign StoreOrder.
    /// </summary>
    public JSONNode multiplayer_bg_map;
    public JSONNode singleplayer_levelOrder;
    public JSONNode dressCords;
    public JSONNode itemCoinage;
    public JSONNode coinMultiplier;
    public JSONNode multiplayerCoinMultiplier;
    public JSONNode offlineOutFitCategory;
    public JSONNode multiplayerOutFitCategory;
    public JSONNode specialEventData;
    public JSONNode scoreMultiplier;
    public JSONNode multiplayerScoreMultiplier;
    public JSONNode multiplayerOfflineScoreMap;
    public JSONNode StoreOrder;
    public JSONNode feedbackButton;
    public JSONNode feedbackPopup;


    /// <summary>
    /// Inspector-assigned JSON and XML sources, used as fallbacks when PlayerPrefs holds no
    /// override, and as the only source for the level order, background map and layer data.
    /// </summary>
    public TextAsset multiplayer_bg_map_text;
    public TextAsset singleplayer_levelOrder_text;
    public TextAsset dressCoordsText;
    public TextAsset itemLayerText;
    public TextAsset itemCoinageText;
    public TextAsset coinMultiplierText;
    public TextAsset multiplayerCoinMultiplierText;
    public TextAsset offlineOutFitCategoryText;
    public TextAsset multiplayerOutFitCategoryText;
    public TextAsset specialEventDataText;
    public TextAsset scoreMultiplierText;
    public TextAsset multiplayerScoreMultiplierText;
    public TextAsset multiplayerOfflineScoreMapText;
    /// <summary>
    /// Static so the parsed layer tree set in Start is reachable without the instance.
    /// </summary>
    public static TextAsset itemMainLayer;
    public static XMLNode LayerXML;

    //Flash local Sol files path
    public string flashPath;
    //Flash Closet Database local files path
    public string flashDBPath;
    public int MultiplayerOfflineScoreMapId;
    public int MultiplayerIndex;
    public int timeSpent;
    public string isSpecialEvent;
    public string[] recommended;
    public string[] mustHave;
    AudioListener audioList;
    public Dictionary<string, UnityEngine.UI.Image> profileImageMapping;
    public Dictionary<string, UnityEngine.UI.Image> onlineImageMapping;

    /// <summary>
    /// Fixed at 100 slots, filled by loadImages by multiplayer event index; an index of 100 or more
    /// throws inside that loop's try, so those headers are skipped.
    /// </summary>
    public Sprite[] OnlinelevelHeaderImageArr = new Sprite[100];

    public Dictionary<int, string> playedEventSort;
    public Dictionary<int, Sprite> onlineWinner;
    public Dictionary<int, Sprite> onlineVoting;
    /// <summary>
    /// Connection shared by the database methods. Null means the next caller opens a new one;
    /// ManageCloset and checkItemsUnlocked clear it when they finish.
    /// </summary>
    public SQLiteConnection connection;

    /// <summary>
    /// Each category field holds the result of Table&lt;T&gt;() on whichever connection was current
    /// when it was last assigned.
    /// </summary>
    public IEnumerable<DressTable> dresses;

    public IEnumerable<AccTable> accessories;

    public IEnumerable<BagTable> bags;

    public IEnumerable<BeachTable> beachwears;

    public IEnumerable<HairTable> hairs;

    public IEnumerable<JewelleryTable> jewelleries;

    public IEnumerable<PantTable> pants;

    public IEnumerable<ShoeTable> shoes;

    public IEnumerable<TopTable> tops;

    public IEnumerable<PropTable> prop;

    public IEnumerable<EyesTable> eyes;

    public IEnumerable<LipsTable> lips;

    /// <summary>
    /// checkItemsUnlocked appends the scoreMap of each coin-unlocked item here; the list must
    /// already exist when it runs.
    /// </summary>
    public List<string> pastUnlockedItemArr;
    public static bool isSetting;
    public int OnlineEventPlayedCount;
    public static int unlockCost;

    /// <summary>
    /// Paired with OnDisable so the sceneLoaded handler is removed when this component is disabled
    /// or destroyed.
    /// </summary>
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    /// <summary>
    /// Writes PlayerPrefs to disk on every scene load, so values set in the previous scene survive
    /// a crash.
    /// </summary>
    void OnLevelLoaded(Scene s, LoadSceneMode mode)
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Focus is lost when the app goes to the background, often the last chance to persist
    /// PlayerPrefs before the process is killed.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            PlayerPrefs.Save();
        }
    }

    void OnApplicationQuit()
    {
    }

    public static string currentItem;

    //Read the Item list and find the coinage to be used for unlock.
    JSONNode dynamic_Coin_Data;
    string json_item_coinage;
    // Use this for initialization

    void Start()
    {
        DontDestroyOnLoad(this);
        //Add dynamic coinage
        TextAsset update1 = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
        json_item_coinage = update1.text;
        dynamic_Coin_Data = JSON.Parse(json_item_coinage);
        itemCoinage = dynamic_Coin_Data;
        // Must run before any SelectLanguage call below.
        TextLocalization.Init();
        //Load Default Language

        if (RALVENIXGameConstants.changedLanguage == false)
        {
            if (Application.systemLanguage == SystemLanguage.French)
            {
                TextLocalization.SelectLanguage("French");
                RALVENIXGameConstants.GameLanguage = "fr";
                GAHelper.LogEvent("Default Language", "Language", "Francais", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Francais");
                RALVENIXGameConstants.currentLanguage = 1;
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                TextLocalization.SelectLanguage("English");
                RALVENIXGameConstants.GameLanguage = "en";
                GAHelper.LogEvent("Default Language", "Language", "English", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "English");
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                TextLocalization.SelectLanguage("German");
                RALVENIXGameConstants.GameLanguage = "de";
                RALVENIXGameConstants.currentLanguage = 5;
                GAHelper.LogEvent("Default Language", "Language", "Deutsche", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Deutsche");
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                TextLocalization.SelectLanguage("Italian");
                RALVENIXGameConstants.currentLanguage = 2;
                RALVENIXGameConstants.GameLanguage = "it";
                GAHelper.LogEvent("Default Language", "Language", "Italiano", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Italiano");
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                TextLocalization.SelectLanguage("Spanish");
                RALVENIXGameConstants.GameLanguage = "es";
                RALVENIXGameConstants.currentLanguage = 3;
                GAHelper.LogEvent("Default Language", "Language", "Espanol", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Espanol");
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                TextLocalization.SelectLanguage("Portuguese");
                RALVENIXGameConstants.GameLanguage = "pt";
                RALVENIXGameConstants.currentLanguage = 4;
                GAHelper.LogEvent("Default Language", "Language", "Portugues", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Portugues");
            }
            else if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                TextLocalization.SelectLanguage("Indonesian");
                RALVENIXGameConstants.GameLanguage = "id";
                RALVENIXGameConstants.currentLanguage = 6;
                GAHelper.LogEvent("Default Language", "Language", "Indonesian", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Indonesian");
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                TextLocalization.SelectLanguage("Russian");
                RALVENIXGameConstants.GameLanguage = "ru";
                RALVENIXGameConstants.currentLanguage = 7;
                GAHelper.LogEvent("Default Language", "Language", "Russian", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Russian");
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                TextLocalization.SelectLanguage("Turkish");
                RALVENIXGameConstants.GameLanguage = "tr";
                RALVENIXGameConstants.currentLanguage = 8;
                GAHelper.LogEvent("Default Language", "Language", "Turkish", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Turkish");
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                TextLocalization.SelectLanguage("Japanese");
                RALVENIXGameConstants.GameLanguage = "ja";
                RALVENIXGameConstants.currentLanguage = 9;
                GAHelper.LogEvent("Default Language", "Language", "Japanese", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Japanese");
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                TextLocalization.SelectLanguage("Mandarin");
                RALVENIXGameConstants.GameLanguage = "zh";
                RALVENIXGameConstants.currentLanguage = 10;
                GAHelper.LogEvent("Default Language", "Language", "Mandarin", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "Mandarin");
            }
            else
            {
                TextLocalization.SelectLanguage("English");
                RALVENIXGameConstants.GameLanguage = "en";
                RALVENIXGameConstants.currentLanguage = 0;
                GAHelper.LogEvent("Default Language", "Language", "English", 1);
                GAHelper.LogFireBaseEvent("language", "default_language", "English");
            }
        }
        else
        {
            // A saved choice maps the index back through the same table and logs nothing. Example:
            // 5 selects "German" and "de"; any index outside 0 to 10 falls back to English.
            switch (RALVENIXGameConstants.currentLanguage)
            {
                case 0:
                    {
                        TextLocalization.SelectLanguage("English");
                        RALVENIXGameConstants.GameLanguage = "en";
                    }
                    break;
                case 1:
                    {

                        TextLocalization.SelectLanguage("French");
                        RALVENIXGameConstants.GameLanguage = "fr";
                    }
                    break;
                case 2:
                    {
                        TextLocalization.SelectLanguage("Italian");
                        RALVENIXGameConstants.GameLanguage = "it";
                    }
                    break;
                case 3:
                    {
                        TextLocalization.SelectLanguage("Spanish");
                        RALVENIXGameConstants.GameLanguage = "es";
                    }
                    break;

                case 4:
                    {
                        TextLocalization.SelectLanguage("Portuguese");
                        RALVENIXGameConstants.GameLanguage = "pt";
                    }
                    break;

                case 5:
                    {
                        TextLocalization.SelectLanguage("German");
                        RALVENIXGameConstants.GameLanguage = "de";
                    }
                    break;

                case 6:
                    {
                        TextLocalization.SelectLanguage("Indonesian");
                        RALVENIXGameConstants.GameLanguage = "id";
                    }
                    break;

                case 7:
                    {
                        TextLocalization.SelectLanguage("Russian");
                        RALVENIXGameConstants.GameLanguage = "ru";
                    }
                    break;

                case 8:
                    {
                        TextLocalization.SelectLanguage("Turkish");
                        RALVENIXGameConstants.GameLanguage = "tr";
                    }
                    break;
                case 9:
                    {
                        TextLocalization.SelectLanguage("Japanese");
                        RALVENIXGameConstants.GameLanguage = "ja";
                    }
                    break;

                case 10:
                    {
                        TextLocalization.SelectLanguage("Mandarin");
                        RALVENIXGameConstants.GameLanguage = "zh";
                    }
                    break;
                default:
                    {
                        TextLocalization.SelectLanguage("English");
                        RALVENIXGameConstants.GameLanguage = "en";
                    }
                    break;
            }
        }


        // isListenerActive and setListenerToggle dereference this, so the GameObject needs an
        // AudioListener.
        audioList = transform.GetComponent<AudioListener>();
        onlineImageMapping = new Dictionary<string, UnityEngine.UI.Image>();
        profileImageMapping = new Dictionary<string, UnityEngine.UI.Image>();
        // The base coordinates are loaded first, then every top-level key from dressCoords(Update)
        // replaces the base entry of the same key whole, or adds it if new. The update asset must
        // exist or update.text throws.
        dressCords = JSON.Parse(dressCoordsText.text);
        //For Updated Dress Options
        TextAsset update = Resources.Load("dressCoords(Update)") as TextAsset;
        JSONNode update_dressCords = JSON.Parse(update.text);
        foreach (KeyValuePair<string, JSONNode> pair in update_dressCords)
        {
            dressCords[pair.Key] = pair.Value;
        }

        feedbackButton = JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
        feedbackPopup = JSON.Parse(RALVENIXGameConstants.feedbackPopupText);


        // PlayerPrefs.GetString returns an empty string for a missing key, so each check below
        // treats "never stored" and "stored empty" alike and falls back to the TextAsset where one
        // is given.
        if (PlayerPrefs.GetString("json_special_event_data") != string.Empty)
        {
            specialEventData = JSON.Parse(PlayerPrefs.GetString("json_special_event_data").ToString());
        }


        if (PlayerPrefs.GetString("json_outfit_category") != string.Empty)
        {
            offlineOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_outfit_category").ToString());
        }
        else
        {
            offlineOutFitCategory = JSON.Parse(offlineOutFitCategoryText.text);
        }

        if (PlayerPrefs.GetString("json_multiplayer_outfit_category") != string.Empty)
        {
            multiplayerOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_outfit_category").ToString());
        }
        else
        {
            multiplayerOutFitCategory = JSON.Parse(multiplayerOutFitCategoryText.text);
        }


        if (PlayerPrefs.GetString("json_coin_multiplier") != string.Empty)
        {
            coinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_coin_multiplier").ToString());
        }
        else
        {
            coinMultiplier = JSON.Parse(coinMultiplierText.text);
        }

        if (PlayerPrefs.GetString("json_multiplayer_coin_multiplier") != string.Empty)
        {
            multiplayerCoinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_coin_multiplier").ToString());
        }
        else
        {
            multiplayerCoinMultiplier = JSON.Parse(multiplayerCoinMultiplierText.text);
        }


        if (PlayerPrefs.GetString("json_score_multiplier") != string.Empty)
        {
            scoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_score_multiplier").ToString());
        }
        else
        {
            scoreMultiplier = JSON.Parse(scoreMultiplierText.text);
        }

        // Overwrites the itemCoinage value set from LockedItemCoin at the top of Start. unlockItem
        // reads coin values from the result.
        if (PlayerPrefs.GetString("json_item_coinage") != string.Empty)
        {
            itemCoinage = JSON.Parse(PlayerPrefs.GetString("json_item_coinage").ToString());
        }
        else
        {
            itemCoinage = JSON.Parse(itemCoinageText.text);
        }

        if (PlayerPrefs.GetString("json_multiplayer_score_map_data") != string.Empty)
        {
            multiplayerOfflineScoreMap = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_map_data").ToString());
        }

        if (PlayerPrefs.GetString("json_multiplayer_score_multiplier") != string.Empty)
        {
            multiplayerScoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_multiplier").ToString());
        }
        else
        {
            multiplayerScoreMultiplier = JSON.Parse(multiplayerScoreMultiplierText.text);
        }

        // Parsed once into the static LayerXML.
        itemMainLayer = itemLayerText;
        XMLParser parser = new XMLParser();
        LayerXML = parser.Parse(itemMainLayer.text);

        // Level order and background map have no PlayerPrefs override and always come from the
        // bundled assets.
        singleplayer_levelOrder = JSON.Parse(singleplayer_levelOrder_text.text);
        multiplayer_bg_map = JSON.Parse(multiplayer_bg_map_text.text);
        // Runs last, after the config above is loaded; it relies on instance having been set in
        // Awake.
        initializeDB();

    }

    /// <summary>
    /// Classifies the launch and prepares data for it. While V1_3_ContentUpdated is false, the try
    /// looks for legacy shared-object and database files; any exception there, such as a missing
    /// directory, lands in the catch, which marks content as updated and logs the user as new or
    /// updated. Version checks then decide whether to unlock content, rebuild the database, or on
    /// the first session re-copy it.
    /// </summary>
    public void handleFlashUpdateScenario()
    {
        try
        {
            if (RALVENIXGameConstants.V1_3_ContentUpdated == false)
            {
                flashPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/#SharedObjects/International_Fashion_Stylist.swf";
                flashPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/#SharedObjects/In#/ternational_Fashion_Stylist.swf/";
                flashDBPath = "/data/user/0/com.ralnovan.fashiondiva/com.ralnovan.fashiondiva/Local Store/";

                // GetFiles throws DirectoryNotFoundException when the legacy folder is absent,
                // which sends a device without legacy data straight to the catch.
                DirectoryInfo dir = new DirectoryInfo(flashPath);
                FileInfo[] info = dir.GetFiles("international_fashion.sol");
                foreach (FileInfo f in info)
                {
                    print("Location of shared object:" + f.FullName);
                }
                string fileLocn = string.Empty;

                // This is for Any V1 User 
                checkItemsUnlocked(flashDBPath + "starFD.db");

                fileLocn = (flashPath + "/" + "international_fashion.sol");
                SolDecoder.Decoder decoder = new SolDecoder.Decoder();
                string decodedString = decoder.Decode(fileLocn, true);
            }


        }
        catch
        {
            //First Run on Version 1.3

            RALVENIXGameConstants.V1_3_ContentUpdated = true;
            // GetInt returns 0 for a missing key, so a device that never stored NEWUSER counts as
            // new once and is then flagged 1.
            if (PlayerPrefs.GetInt("NEWUSER") == 0)
            {

                // Setting the installed version to the latest makes the version comparisons
                // further down treat a new user as current.
                RALVENIXGameConstants.INSTALLED_VERSION = RALVENIXGameConstants.latest_version;

                GAHelper.LogEvent("New Users", "Tap");
                PlayerPrefs.SetInt("NEWUSER", 1);
                // The key carries Application.version, so the install-date events fire once per
                // app version. Example: version "2.6" uses key "InstallDate2.6".
                if (!PlayerPrefs.HasKey("InstallDate" + Application.version))
                {
                    PlayerPrefs.SetInt("InstallDate" + Application.version, 1);

                    GAHelper.LogFireBaseEvent("install_day", "day_count", System.DateTime.Now.Date.ToString());
                    GAHelper.LogEvent("Install Date", "New User", System.DateTime.Now.Date.ToString(), 1);
                }



                // Stored as DateTime.ToBinary text; reading it back needs long.Parse followed by
                // DateTime.FromBinary.
                PlayerPrefs.SetString("installDay", System.DateTime.Now.ToBinary().ToString());
            }
            else
            {
                if (!PlayerPrefs.HasKey("InstallDate" + Application.version))
                {
                    PlayerPrefs.SetInt("InstallDate" + Application.version, 1);

                    GAHelper.LogFireBaseEvent("install_day", "day_count", System.DateTime.Now.Date.ToString());
                    GAHelper.LogEvent("Install Date", "Updated User", System.DateTime.Now.Date.ToString(), 1);

                }

                GAHelper.LogEvent("Updated Users", "Tap");
            }

        }

        float versionNumber;

        // TryParse fails on a missing or empty versionNum, which skips the block. Example: a
        // stored "2.4" on first run is below 2.5, so LevelsPlayed becomes 50 and multiplayer
        // opens; "2.5" changes nothing.
        if (UserPrefs.isFirstRun() && float.TryParse(PlayerPrefs.GetString("versionNum"), NumberStyles.Float, CultureInfo.InvariantCulture, out versionNumber))
        {
            if (versionNumber < 2.5f)
            {
                Debug.Log("Its an update");
                RALVENIXGameConstants.LevelsPlayed = 50;
                RALVENIXGameConstants.multiPlayerUnlocked = true;
            }
        }


        // An INSTALLED_VERSION of 0 is left alone; any value strictly between 0 and 1.9 is treated
        // as an older install that is past first run, which lets the next block run.
        if (RALVENIXGameConstants.INSTALLED_VERSION > 0 && RALVENIXGameConstants.INSTALLED_VERSION < 1.9f)
        {
            RALVENIXGameConstants.V1_3_ContentUpdated = true;
            UserPrefs.setFirstRunFalse();
        }

        // Only a launch that is past first run and has updated content compares the installed
        // version with the running one.
        if (RALVENIXGameConstants.V1_3_ContentUpdated == true && (UserPrefs.isFirstRun() == false))
        {
            // float.Parse throws on a version string with more than one dot, such as "2.5.1".
            // Application.version must stay a plain decimal number.
            float latest_version = float.Parse(Application.version, CultureInfo.InvariantCulture);
            if (RALVENIXGameConstants.INSTALLED_VERSION < latest_version)
            {
                // Example: installed 2.4 and app "2.6": 2.4 <= 2.4 unlocks single player, the
                // installed version becomes 2.6 and the database is rebuilt. On the next launch
                // 2.6 < 2.6 is false, so the else branch runs.
                if (RALVENIXGameConstants.INSTALLED_VERSION <= 2.4f)
                {
                    RALVENIXGameConstants.SinglePlayerUnlocked = true;
                }
                RALVENIXGameConstants.INSTALLED_VERSION = latest_version;
                handleDatabase_V1_5();
            }
            else
            {

                // Runs only when sessionCount is exactly 1. It re-copies the bundled database and
                // re-applies coin unlocks through ManageCloset.
                if (RALVENIXGameConstants.sessionCount == 1)
                {
                    // Looks at the StyleDiary level just after the last counted one. If that level
                    // has a score above zero or isCracked set, it is added to LevelsPlayed.
                    EventInfo lastEventPlayed = new EventInfo(MyGame.EventCategory.StyleDiary, RALVENIXGameConstants.LevelsPlayed + 1);
                    if (lastEventPlayed.score > 0f || lastEventPlayed.isCracked == true)
                    {
                        RALVENIXGameConstants.LevelsPlayed++;
                    }

                    string destinationPath = Application.persistentDataPath + "/" + "starFD.db";
                    // If the folder exists the old file is deleted first; File.Delete does nothing
                    // when the file is absent. Write errors are swallowed, and
                    // setFirstDatabaseFalse runs only after a successful write.
                    bool exists = System.IO.Directory.Exists(Application.persistentDataPath);
                    if (!exists)
                        System.IO.Directory.CreateDirectory(Application.persistentDataPath);
                    else
                        System.IO.File.Delete(destinationPath);
                    try
                    {
                        System.IO.File.WriteAllBytes(destinationPath, dbFile.bytes);
                        UserPrefs.setFirstDatabaseFalse();
                    }
                    catch (System.Exception e)
                    {

                    }

                    ManageCloset(destinationPath);
                }
            }
        }
    }

    /// <summary>
    /// Records itemName in the next slot of unlockedOutfits and adds its coin value to
    /// totalClosetValue, but only when the slot at outfitUnlockCount is an empty string. Example:
    /// count 3, slot 3 empty, coinage entry {"coins":"50"} gives slot 3 = itemName, total +50,
    /// count 4. A missing or non-numeric coin entry is ignored and the item is still recorded. The
    /// slot must exist, since its index is read outside the try.
    /// </summary>
    public void unlockItem(string itemName)
    {
        string[] tempArr = RALVENIXGameConstants.unlockedOutfits;
        bool isInsertitem = false;

        if (tempArr[RALVENIXGameConstants.outfitUnlockCount] == string.Empty)
        {
            isInsertitem = true;
        }
        else
        {
            isInsertitem = false;
        }
        if (isInsertitem == true)
        {
            tempArr[RALVENIXGameConstants.outfitUnlockCount] = itemName;
            try
            {
                RALVENIXGameConstants.totalClosetValue += int.Parse(instance.itemCoinage[itemName]["coins"]);
            }
            catch

            {

            }
            RALVENIXGameConstants.outfitUnlockCount = RALVENIXGameConstants.outfitUnlockCount + 1;
            // The array is written back along with the incremented count.
            RALVENIXGameConstants.unlockedOutfits = tempArr;
        }
    }

    /// <summary>
    /// Rebuilds the player's database from the bundled dbFile and recomputes unlock totals. The
    /// counters and unlocked list are reset before ManageCloset, so the unlockItem calls there
    /// rebuild them from zero instead of adding to old totals.
    /// </summary>
    public void handleDatabase_V1_5()
    {
        //Inserting Databse  
        string destinationPath = Application.persistentDataPath + "/" + "starFD.db";
        // A connection opened by GameDatas.Start points at the file replaced below, so ManageCloset
        // is left to open the new one.
        connection = null;
        bool exists = System.IO.Directory.Exists(Application.persistentDataPath);
        if (!exists)
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        else
            try
            {
                System.IO.File.Delete(destinationPath);
            }
            catch
            {

            }
        try
        {
            System.IO.File.WriteAllBytes(destinationPath, dbFile.bytes);
            UserPrefs.setFirstDatabaseFalse();
        }
        catch (System.Exception e)
        {

        }


        RALVENIXGameConstants.totalClosetValue = 0;
        RALVENIXGameConstants.outfitUnlockCount = 0;

        RALVENIXGameConstants.unlockedOutfits = new string[0];

        ManageCloset(destinationPath);
    }

    /// <summary>
    /// The parameter shadows the flashDBPath field; only the parameter is used. A connection is
    /// opened only if the file exists and none is held. Open failures are swallowed, and the Table
    /// calls below then throw when connection is still null. Ten categories are scanned (hairs and
    /// props are loaded but not scanned). Each item whose scoreMap UserPrefs reports as
    /// coin-unlocked is set to "unlocked", counted through unlockItem and saved with Update, so
    /// unlockedOutfits fills in category order: dresses, tops, pants, jewellery, shoes, bags,
    /// accessories, beachwear, eyes, lips.
    /// </summary>
    public void ManageCloset(string flashDBPath)
    {
        try
        {
            Debug.Log("Manage Closet Called");
            if (File.Exists(flashDBPath))
            {
                if (connection == null)
                {
                    connection = new SQLiteConnection(flashDBPath, SQLiteOpenFlags.ReadWrite, false);
                }
            }
            else
            {
                Debug.Log("The file does not exist!! : " + flashDBPath);

            }
        }
        catch
        {

        }
        accessories = connection.Table<AccTable>();

        bags = connection.Table<BagTable>();

        beachwears = connection.Table<BeachTable>();

        dresses = connection.Table<DressTable>();

        hairs = connection.Table<HairTable>();

        jewelleries = connection.Table<JewelleryTable>();

        pants = connection.Table<PantTable>();

        shoes = connection.Table<ShoeTable>();

        tops = connection.Table<TopTable>();

        prop = connection.Table<PropTable>();

        eyes = connection.Table<EyesTable>();

        lips = connection.Table<LipsTable>();


        foreach (DressTable item in dresses)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (TopTable item in tops)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (PantTable item in pants)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);

            }
        }

        foreach (JewelleryTable item in jewelleries)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {

                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (ShoeTable item in shoes)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (BagTable item in bags)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);

            }
        }

        foreach (AccTable item in accessories)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (BeachTable item in beachwears)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (EyesTable item in eyes)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {

                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        foreach (LipsTable item in lips)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                unlockItem(item.scoreMap.ToString());
                connection.Update(item);
            }
        }

        // Only the field is cleared, so the next database call opens a new connection; no Close or
        // Dispose is called here, and the table fields keep the queries they were given.
        connection = null;
    }

    /// <summary>
    /// Opens a connection when the database file is already in place and none is held; otherwise
    /// checkItemsUnlocked creates the file and marks unlocks.
    /// </summary>
    public void handleDatabase_V1_3()
    {
        //Inserting Database  
        string destinationPath = Application.persistentDataPath + "/" + "starFD.db";

        if (File.Exists(destinationPath))
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(destinationPath, SQLiteOpenFlags.ReadWrite, false);
            }
        }
        else
        {
            checkItemsUnlocked(destinationPath);
        }
    }


    /// <summary>
    /// Overwrites the given path with the bundled database, opens it when no connection is held and
    /// marks coin-unlocked rows in ten categories. Unlike ManageCloset, it does not touch
    /// unlockedOutfits or totalClosetValue; it only appends each scoreMap to pastUnlockedItemArr.
    /// Write errors are not caught here and reach the caller.
    /// </summary>
    public void checkItemsUnlocked(string _databaseFileName)
    {
        // Only persistentDataPath is checked or created, not the folder of the target path;
        // WriteAllBytes then fails if that folder is missing.
        bool exists = System.IO.Directory.Exists(Application.persistentDataPath);
        if (!exists)
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        else
            System.IO.File.Delete(_databaseFileName);

        System.IO.File.WriteAllBytes(_databaseFileName, dbFile.bytes);
        UserPrefs.setFirstDatabaseFalse();

        if (File.Exists(_databaseFileName))
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(_databaseFileName, SQLiteOpenFlags.ReadWrite, false);
            }
        }
        accessories = connection.Table<AccTable>();
        bags = connection.Table<BagTable>();
        beachwears = connection.Table<BeachTable>();
        dresses = connection.Table<DressTable>();
        hairs = connection.Table<HairTable>();
        jewelleries = connection.Table<JewelleryTable>();


        pants = connection.Table<PantTable>();
        shoes = connection.Table<ShoeTable>();
        tops = connection.Table<TopTable>();
        prop = connection.Table<PropTable>();
        eyes = connection.Table<EyesTable>();
        lips = connection.Table<LipsTable>();

        foreach (DressTable item in dresses)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);
                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (TopTable item in tops)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (PantTable item in pants)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);
                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (JewelleryTable item in jewelleries)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);

            }
        }

        foreach (ShoeTable item in shoes)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (BagTable item in bags)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);

            }
        }

        foreach (AccTable item in accessories)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (BeachTable item in beachwears)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);


                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (EyesTable item in eyes)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        foreach (LipsTable item in lips)
        {
            if (UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString()))
            {
                item.lockState = "unlocked";
                connection.Update(item);

                pastUnlockedItemArr.Add(item.scoreMap);
            }
        }

        connection = null;
    }

    /// <summary>
    /// Inserts one dress row with only its label set, so the other columns take their defaults; a
    /// connection must already be open.
    /// </summary>
    public void insertNewItems_V1_3()
    {
        //Insert new Item into starFD.db
        DressTable dress = new DressTable() { label = "DRES_091" };
        connection.Insert(dress);
    }

    /// <summary>
    /// Reports the enabled state of the AudioListener found in Start.
    /// </summary>
    public bool isListenerActive()
    {
        return audioList.enabled;
    }

    /// <summary>
    /// Flips that enabled state; while the listener is disabled, audio playback is silent.
    /// </summary>
    public void setListenerToggle()
    {

        if (isListenerActive() == true)
        {
            audioList.enabled = false;
        }
        else
        {
            audioList.enabled = true;
        }
    }

    /// <summary>
    /// Makes sure the database file exists and binds every category field to it. First launch
    /// copies dbFile in. A later launch whose file has gone rebuilds it through
    /// handleDatabase_V1_5, which ends with connection null, so a new connection is opened next.
    /// Example: fresh install copies, clears the flag, finds the file and opens a connection. Any
    /// exception is only logged, which can leave the table fields unset.
    /// </summary>
    public void initializeDB()
    {
        try
        {



            string destinationPath = Application.persistentDataPath + "/" + "starFD.db";
            if (UserPrefs.isFirstDatabase())
            {

                bool exists = System.IO.Directory.Exists(Application.persistentDataPath);
                if (!exists)
                    System.IO.Directory.CreateDirectory(Application.persistentDataPath);
                System.IO.File.WriteAllBytes(destinationPath, dbFile.bytes);
                UserPrefs.setFirstDatabaseFalse();

            }
            else if (!UserPrefs.isFirstDatabase() && !File.Exists(destinationPath))
            {
                GameDatas.instance.handleDatabase_V1_5();
            }

            if (File.Exists(destinationPath))
            {
                // An existing shared connection is reused so the same database is not opened
                // twice.
                if (GameDatas.instance.connection == null)
                {
                    conn = new SQLiteConnection(destinationPath, SQLiteOpenFlags.ReadWrite, false);
                    GameDatas.instance.connection = conn;

                }
                else
                {
                    conn = GameDatas.instance.connection;
                }
            }
            else
            {
                // The file is still missing: rebuild it, then open a connection to the path
                // without checking again that the file now exists.
                GameDatas.instance.handleDatabase_V1_5();

                if (GameDatas.instance.connection == null)
                {
                    conn = new SQLiteConnection(destinationPath, SQLiteOpenFlags.ReadWrite, false);
                    GameDatas.instance.connection = conn;

                }
                else
                {
                    conn = GameDatas.instance.connection;
                }
            }

            instance.accessories = conn.Table<AccTable>();

            instance.bags = conn.Table<BagTable>();

            instance.beachwears = conn.Table<BeachTable>();

            instance.dresses = conn.Table<DressTable>();

            instance.hairs = conn.Table<HairTable>();

            instance.jewelleries = conn.Table<JewelleryTable>();

            instance.pants = conn.Table<PantTable>();

            instance.shoes = conn.Table<ShoeTable>();

            instance.tops = conn.Table<TopTable>();

            instance.prop = conn.Table<PropTable>();

            instance.eyes = conn.Table<EyesTable>();

            instance.lips = conn.Table<LipsTable>();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("INIT Database Catch error:" + ex.Message);
        }
    }

    /// <summary>
    /// Reads android.os.Build.VERSION.SDK_INT through JNI; "I" is the JNI signature for an int
    /// field.
    /// </summary>
    public int GetSDKLevel()
    {
        System.IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
        System.IntPtr sdkField = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
        int sdkLevel = AndroidJNI.GetStaticIntField(versionClass, sdkField);
        return sdkLevel;
    }

    //Read Image from Local Path
    public IEnumerator loadImages()
    {
        string onlineImgDir = Application.persistentDataPath + "/" + "online_images";
        string finalDir = Application.persistentDataPath + "/" + "online_images" + "/";
        Debug.Log("DownloadingContent.totalMultiplayerEventCount" + DownloadingContent.totalMultiplayerEventCount);
        for (int i = 0; i < DownloadingContent.totalMultiplayerEventCount; i++)
        {
            string filename = DownloadingContent.instance.EventHeaderURL[i].Substring(DownloadingContent.instance.EventHeaderURL[i].LastIndexOf('/') + 1);
            string promoDir = finalDir + "promo";
            Debug.Log("DownloadingContent.instance.::::::::::::::::::" + promoDir + "/" + filename);
            try
            {
                instance.OnlinelevelHeaderImageArr[i] = DownloadingContent.instance.LoadPNG(promoDir + "/" + filename);
            }
            catch
            {
            }

        }

        yield return true;
    }
}
