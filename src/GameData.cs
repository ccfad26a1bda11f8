/*
 * Holds the game's shared settings and content tables as static fields on one scene component, so
 * any script can read them without holding a reference. On Awake it picks a localization language
 * from the device language and sets the localized word for "infinite". On Start it caps the frame
 * rate and parses the level XML from an assigned text asset into a static node that other code
 * reads afterwards. Some values (prices and coin or timer settings) live in PlayerPrefs behind
 * static properties that save on every write. Most tables are arrays indexed by theme, ten entries
 * each, matching the order of themeNames.
 */
using UnityEngine.UI;
using UnityEngine;
using Prime31;

/// <summary>
/// Because almost every field is static, values outlive the component and any scene change and are
/// reset only when the app restarts; only ta and language belong to the instance.
/// </summary>
public class GameData : MonoBehaviour {


    #region VAR - One time init
    /// <summary>
    /// Static flags are shared by every scene and keep their value until changed in code or the
    /// process restarts, so a flag set true stays set for the rest of the session.
    /// </summary>
    public static bool updatePopupShown = false;
    public static bool isURLOpened=false;
    public static bool isBadgeClcked=false;
    public static bool isShowingWritePermission=true;
    public static bool fromGame=false;
    public static bool isIntReq=false;
    public static bool fashionWinPopupShown = false;
    public static bool restartTap=false;
    /// <summary>
    /// No initializer, so it starts false until something assigns it.
    /// </summary>
    public static bool isBillingSupported;
    /// <summary>
    /// Starts at zero; nothing in this class changes it.
    /// </summary>
    public static int modifiedOldDB = 0;
    public static string UpdateGameUrl = "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dupdate_popup";
    public static string FLURRY_ANDROID_ID = "YOUR_FLURRY_ANDROID_ID";
    public static string GAMESERVICES_ANDROID_ID = "YOUR_GAMESERVICES_APP_ID";
    public static string mopubExitBannerID_Phone = "YOUR_MOPUB_EXIT_BANNER_ID_PHONE";
    public static string mopubExitBannerID_Tab = "YOUR_MOPUB_EXIT_BANNER_ID_TAB";

    #endregion

    #region VAR Linked_with_Method
    public static bool homeTap=false;
    public static string GATheme_Key=string.Empty;
    public static string yoyoName=string.Empty;
	//Interstitial
	public static string requestURL = "http://api.example/games/init?game_id=fashion_diva_android";
	public static string feedbackURL = "http://api.example/feedback/submit";
	public static bool askLocationPermission;
	public static bool askWritePermission;
	public static bool isShowingLocationPermission;
	/// <summary>
	/// Plain static counters with no persistence; they go back to these starting values on each
	/// launch.
	/// </summary>
	public static int interstitFreq=3;
	public static int gamePlayCount = 0;
	/// <summary>
	/// Same starting value as the default that energy_timer_value returns when nothing is stored.
	/// </summary>
	public static int energyInterval = 360;
	/// <summary>
	/// Ten theme names; this order sets the theme index that the per-theme arrays below use.
	/// </summary>
	public static string[] themeNames = new string[]{"Glam Rock","Sporty Chic","Vintage","Oriental","Bohemian","Lingerie","Japanese Hime","Indian","Futuristic","Celebrity Style"};
	/// <summary>
	/// bannerID and interstitialID start equal to the phone IDs; nothing in this class switches
	/// them to the tab IDs.
	/// </summary>
	public static string bannerID="YOUR_MOPUB_PHONE_BANNER_ID";
	public static string interstitialID = "YOUR_MOPUB_PHONE_INTERSTITIAL_ID";
	public static string PhoneBannerID="YOUR_MOPUB_PHONE_BANNER_ID";
	public static string PhoneInterstitialID = "YOUR_MOPUB_PHONE_INTERSTITIAL_ID";
	public static string TabBannerID="YOUR_MOPUB_TAB_BANNER_ID";
	public static string TabInterstitialID = "YOUR_MOPUB_TAB_INTERSTITIAL_ID";
	/// <summary>
	/// One entry per theme, in themeNames order, rising from 0 for the first theme.
	/// </summary>
	public static int[] costProgression = new int[]{0,15,30,45,60,75,90,105,115,130};
	
	/// <summary>
	/// Allocated with ten zeros (one per theme); nothing in this class fills it, so it stays all
	/// zero until other code writes it.
	/// </summary>
	public static int[] fashionshowcost = new int[10];
	/// <summary>
	/// Holds each number from 1 to 10 exactly once, so it is a full reordering of the ten themes.
	/// </summary>
	public static int[] themeUnlockFlow = new int[]{1,10,8,9,7,6,5,4,3,2};
	/// <summary>
	/// Only the first theme starts unlocked; the array is not persisted here, so it resets to this
	/// on every launch.
	/// </summary>
	public static bool[] unlockedThemes = new bool[]{true,false,false,false,false,false,false,false,false,false};
	public static int[] fashionshowenergy = new int[10];
	public static int fashionUnlockStarMultiplier = 9;
	public static string storeSource = "Theme Selection";
	public static string rateAchSource = "Options Menu";
	/// <summary>
	/// Serialized instance field set in the Inspector; Start copies it into the static t so code
	/// without a reference can reach it.
	/// </summary>
	public TextAsset ta;
	public static TextAsset t;
	/// <summary>
	/// Null until Start has run; Unity runs every Awake before any Start, so scripts that read this
	/// in their own Awake still get null.
	/// </summary>
	public static XMLNode LevelXML;
	public static int restartCount=0;
    
    public static string registrationID = string.Empty;
    public static int notificationID = 500;
    public static string infinite_text = string.Empty;
    public static string AppID = "YOUR_ITUNES_APP_ID";
    #endregion
    
    #region Var Not_In_Use?

    //Strings
    public static string _selectedLang;
    /// <summary>
    /// Instance field that nothing in this class reads or writes.
    /// </summary>
    private SystemLanguage language;
    //Numbers
    public static int removeads_coin;
    /// <summary>
    /// Static starting value; the persisted amount is read through rate_us_coins, whose default is
    /// also 500.
    /// </summary>
    public static int rateus_coins = 500;// Number of coins added for Rateus
    public static int energy_value;
    //Booleans
    public static bool isPaused = false;

    //Arrays
    public static int[] themeSelectionPos = new int[] { -670, 420, 420, 270, -40, -40, -350, -670, -350, -640 };

	/// <summary>
	/// Static initializers run in textual order, so AppID (declared above) is already set when this
	/// concatenation runs; if the field moved above AppID, the null would concatenate as empty and
	/// leave only the prefix.
	/// </summary>
	public static string ITUNES_URL = "itms-apps://itunes.apple.com/en/app/id"+AppID;
	public static bool isIphone4 = false;
    #endregion


    #region GETTER_SETTER
    public static int showUnlockPopup=0;
    public static string latestVersion="2.2";
    public static bool missingItem = false;

    /// <summary>
    /// Prices as display strings, persisted through PlayerPrefsX and indexed like purchaseIDs (six
    /// entries each).
    /// </summary>
    public static string[] DynamicPrices
    {
        // Reading asks for a one-element default array filled with "1"; any stored array shorter
        // than five, including that default on a fresh install, is replaced by the six built-in
        // prices, which are saved and returned. A stored array of five or more is returned as is,
        // so the getter reads storage twice in that case.
        get {
            if (PlayerPrefsX.GetStringArray("DynamicPrices", "1",1).Length < 5)
            {
                PlayerPrefsX.SetStringArray("DynamicPrices", new string[] { "$0.99", "$1.99", "$3.99", "$6.99", "$0.99" ,"$2.99"});
                return new string[] { "$0.99", "$1.99", "$3.99", "$6.99", "$0.99","$2.99" };
            }
            else
                return PlayerPrefsX.GetStringArray("DynamicPrices", "1",1);
        }

        // Saves the new array and hands the same array to StoreUI so the store shows it without
        // reading storage again.
        set {
            PlayerPrefsX.SetStringArray("DynamicPrices",value);
            StoreUI.DynamicPrices = value;
        }
    }


    /// <summary>
    /// Persisted under the key "rateuscoins", defaulting to 500; the setter calls PlayerPrefs.Save
    /// at once so the value survives a crash or kill right after it is set.
    /// </summary>
    public static int rate_us_coins
    {
        get { return PlayerPrefs.GetInt("rateuscoins",500); }
        set
        {
            PlayerPrefs.SetInt("rateuscoins", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Persisted under "energytimer" with default 360, the same as energyInterval; each write is
    /// saved at once.
    /// </summary>
    public static int energy_timer_value
    {
        get { return PlayerPrefs.GetInt("energytimer",360); }
        set
        {
            PlayerPrefs.SetInt("energytimer", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Persisted under "removeadscoins" with default 5000; each write is saved at once.
    /// </summary>
    public static int remove_ads_coin
    {
        get { return PlayerPrefs.GetInt("removeadscoins",5000); }
        set
        {
            PlayerPrefs.SetInt("removeadscoins", value);
            PlayerPrefs.Save();
        }
    }
    #endregion


    #region STATIC_VAR
    /// <summary>
    /// Ten rows, one per theme in themeNames order; each row lists numbers for that theme, and a
    /// number can recur within a row.
    /// </summary>
    public static int[][] eyeThemes = new int[][]{new int[]{5,6,8,14,15,1,11},new int[]{7,10,14,15,16,11},
        new int[]{2,7,9,10,14,15,11},new int[]{2,3,4,11,13,16,11},new int[]{2,3,9,11,13,14,1,11},
        new int[]{3,4,5,9,11,13,14,11},new int[]{17,18,19,20,21},new int[]{22,23,24,25,26},
        new int[]{27,28,29,30,31},new int[]{32,33,34,35,36}
	};
	
	/// <summary>
	/// Ten rows, one per theme; each row begins with its own row index (row 0 starts with 0, row 9
	/// with 9), followed by the other indices in an order.
	/// </summary>
	public static int[][] eyeHierarchy = new int[][]{new int[]{0,3,5,1,4,2,6,7,8},new int[]{1,3,0,4,5,2,6,7,8},new int[]{2,4,5,3,1,0,6,7,8},
		new int[]{3,1,4,0,5,2,6,7,8},new int[]{4,5,2,3,0,1,6,7,8},new int[]{5,4,2,3,0,1,6,7,8},new int[]{6,0,5,2,1,4,3,7,8},
		new int[]{7,5,0,4,8,2,1,3,6},new int[]{8,3,4,0,1,5,6,2,7},new int[]{9,7,2,3,5,1,0,4,6,8}
	};
	
	/// <summary>
	/// Per-theme number lists built the same way as eyeThemes, one row per theme in themeNames
	/// order.
	/// </summary>
	public static int[][] hairThemes = new int[][]{new int[]{5,6,7,8,10,11,19,12},new int[]{9,10,11,19,12},
		new int[]{1,2,3,4,12},new int[]{16,17,18,12},new int[]{13,14,15,12},new int[]{12,8,7,16,12},new int[]{19,20,21,22}
		,new int[]{23,24,25,12},new int[]{27,28,29,12},new int[]{30,31,32,12}
	};
	
	/// <summary>
	/// Built like eyeHierarchy: every row starts with its own row index, from 0 to 9.
	/// </summary>
	public static int[][] hairHierarchy = new int[][]{new int[]{0,1,5,4,2,3,6,7,8},new int[]{1,0,5,4,2,3,6,7,8},new int[]{2,4,5,3,1,0,6,7,8},
		new int[]{3,4,2,0,5,1,6,7,8},new int[]{4,5,2,3,1,0,6,7,8},new int[]{5,4,2,0,1,3,6,7,8},new int[]{6,0,5,2,1,3,4,7,8},
		new int[]{7,5,4,0,2,8,1,3,6},new int[]{8,3,5,6,4,2,0,1,7},new int[]{9,1,6,7,4,5,2,5,8,0}
	};
	
	/// <summary>
	/// Per-theme number lists in the same layout as eyeThemes and hairThemes.
	/// </summary>
	public static int[][] lipThemes = new int[][]{new int[]{3,6,7,9,10,11,12,13},new int[]{2,4,5,11,13,14,15}
		,new int[]{4,5,6,8,12,14,1},new int[]{2,4,5,6,8,12,14,1},new int[]{2,4,5,6,12,14,15,1}
		,new int[]{2,4,5,6,8,10,12,14},new int[]{16,17,18,19,20},new int[]{21,22,23,24,25},
		new int[]{26,27,28,29,30},new int[]{31,32,33,34,35}
	};
	
	/// <summary>
	/// Like the other hierarchy tables, row n begins with n for every n from 0 to 9.
	/// </summary>
	public static int[][] lipHierarchy = new int[][]{new int[]{0,3,5,1,4,2,6,7,8},new int[]{1,3,0,4,5,2,6,7,8},
		new int[]{2,4,5,3,1,0,6,7,8},new int[]{3,1,4,0,5,2,6,7,8},new int[]{4,5,2,3,0,1,6,7,8},
		new int[]{5,4,2,3,0,1,6,7,8},new int[]{6,5,0,4,2,3,1,7,8},new int[]{7,5,4,0,8,2,1,3,6},
		new int[]{8,5,4,3,6,0,2,1,7},new int[]{9,7,5,1,2,0,3,4,6,8}
	};
	
	
	/// <summary>
	/// Localization keys, one per theme in themeNames order, not display text.
	/// </summary>
	public static string[] themeIntroTexts = new string[]{"THEME_INTRO_SUBTEXT_GLAMROCK","THEME_INTRO_SUBTEXT_SPORTY","THEME_INTRO_SUBTEXT_VINTAGE",
		"THEME_INTRO_SUBTEXT_ORIENTAL","THEME_INTRO_SUBTEXT_BOHEMIAN","THEME_INTRO_SUBTEXT_LINGERIE","THEME_INTRO_SUBTEXT_HIME",
		"THEME_INTRO_SUBTEXT_INDIAN","THEME_INTRO_SUBTEXT_FUTURISTIC","THEME_INTRO_SUBTEXT_CELEBRITY"
	};
	
	/// <summary>
	/// Indexed as [theme][mandate][tag], with three tag strings per mandate; one tag can join
	/// several words with '&amp;', such as "black&amp;red". The last five themes share the same
	/// three mandates.
	/// </summary>
	public static string[][][] themeMandates = new string[][][]{new string[][]{new string[]{"black","leather","red"},new string[]{"gold","shimmer","gloss"},new string[]{"leather","black&red","fur"}},
		new string[][]{new string[]{"blue&sneakers","printed","multicolored"},new string[]{"red","pink","multicolored"},new string[]{"white&black","printed","multicolored"},new string[]{"printed&stripes","floral","multicolored"}}
		,new string[][]{new string[]{"white&silver","printed","blue"},new string[]{"stripes","printed","leather"},new string[]{"buckle&belt","leather","black"},new string[]{"gold&silver","shimmer","gloss"}}
		,new string[][]{new string[]{"printed","floral&blue","multicolored"},new string[]{"floral&tassels","printed","multicolored"},new string[]{"tassels&blue&white&red&orange","multicolored","printed"},new string[]{"buckle&beads","leather","black"},new string[]{"stripes&fans","printed","blue"}}
		,new string[][]{new string[]{"pink&purple","red&silk","leather"},new string[]{"white","feather","white&gold"},new string[]{"feather&stripes","printed","leather"},new string[]{"printed","red","purple"}}
		,new string[][]{new string[]{"purple","feather","lace"},new string[]{"multicolored","stripes","black&purple"},new string[]{"multicolored","stripes","purple&red"}}
		,new string[][]{new string[]{"purple","feather","lace"},new string[]{"multicolored","stripes","black&purple"},new string[]{"multicolored","stripes","purple&red"}}
		,new string[][]{new string[]{"purple","feather","lace"},new string[]{"multicolored","stripes","black&purple"},new string[]{"multicolored","stripes","purple&red"}}
		,new string[][]{new string[]{"purple","feather","lace"},new string[]{"multicolored","stripes","black&purple"},new string[]{"multicolored","stripes","purple&red"}}
		,new string[][]{new string[]{"purple","feather","lace"},new string[]{"multicolored","stripes","black&purple"},new string[]{"multicolored","stripes","purple&red"}}
	};
	
	/// <summary>
	/// Same [theme][mandate][tag] layout as themeMandates with three tags per mandate, but the
	/// number of mandates varies by theme, from four to ten.
	/// </summary>
	public static string[][][] FashionShowMandate = new string[][][]{new string[][]{new string[]{"black&red","leather","buckle"},new string[]{"belt&buckle","leather","black"},new string[]{"stripes","leather","gold"},new string[]{"black&gold","shimmer","leather"},new string[]{"shimmer","gold","gloss"},new string[]{"red","leather","buckle"}},
		new string[][]{new string[]{"blue","purple&pink","printed"},new string[]{"red&silver","multicolored","white"},new string[]{"orange&white","printed","multicolored"},new string[]{"purple&pink","red","multicolored"},new string[]{"silver","white","printed"},new string[]{"sneakers&stripes","red&blue","multicolored"},new string[]{"printed","multicolored","blue&red"}	},
		new string[][]{new string[]{"blue","purple","red"},new string[]{"red","orange","leather"},new string[]{"belt&buckle&feather","leather","black&purple"},new string[]{"multicolored&bows","red","leather"},new string[]{"buckle&hats&belt","leather","black"},new string[]{"shimmer&bows","gold","gloss"},new string[]{"leather&printed","floral","white"}},
		new string[][]{new string[]{"floral&blue","printed","silk"},new string[]{"printed","stripes","blue"},new string[]{"stripes","printed","silk"},new string[]{"layered","multicolored","printed"},new string[]{"printed&beads","floral&blue","white"},new string[]{"floral&multicolored","printed&white","silk"},new string[]{"florals","printed&white","blue"},new string[]{"silk&tassels","printed","floral"},new string[]{"leather&floral","blue","printed"},new string[]{"pink&silver&silk","printed","white"}	},
		new string[][]{new string[]{"tassels&printed","printed","pink"},new string[]{"printed&pinks","purple","white"},new string[]{"gold&tassels","printed","white"},new string[]{"blue","purple","multicolored"}
		},new string[][]{new string[]{"leather","black","gold"},new string[]{"buckle&stripes","leather","black"},new string[]{"gold","shimmer","gloss"},new string[]{"red","leather","multicolored"},new string[]{"pink&black&white","leather","gold"},new string[]{"red&lace","shimmer","gold"}
		},new string[][]{new string[]{"leather","black","gold"},new string[]{"buckle&stripes","leather","black"},new string[]{"gold","shimmer","gloss"},new string[]{"red","leather","multicolored"},new string[]{"pink&black&white","leather","gold"},new string[]{"red&lace","shimmer","gold"}
		},new string[][]{new string[]{"leather","black","gold"},new string[]{"buckle&stripes","leather","black"},new string[]{"gold","shimmer","gloss"},new string[]{"red","leather","multicolored"},new string[]{"pink&black&white","leather","gold"},new string[]{"red&lace","shimmer","gold"}
		},new string[][]{new string[]{"leather","black","gold"},new string[]{"buckle&stripes","leather","black"},new string[]{"gold","shimmer","gloss"},new string[]{"red","leather","multicolored"},new string[]{"pink&black&white","leather","gold"},new string[]{"red&lace","shimmer","gold"}
		},new string[][]{new string[]{"leather","black","gold"},new string[]{"buckle&stripes","leather","black"},new string[]{"gold","shimmer","gloss"},new string[]{"red","leather","multicolored"},new string[]{"pink&black&white","leather","gold"},new string[]{"red&lace","shimmer","gold"}
		}
	};
	
	/// <summary>
	/// Indexed [theme][mandate][0]; each string is a title, a newline, then a one-sentence
	/// description, so splitting on '\n' separates the two.
	/// </summary>
	public static string[][][] themeMandatesName = new string[][][]{new string[][]{new string[]{"Daredevil Black\nCreate a fab rock look using the color black!"},
		new string[]{"Gold Revolution\nStyle a revolutionary look with an excess of gold."},new string[]{"Heartstopper Red\nCreate a look that's heartstoppingly gorgeous with the color red."},
		new string[]{"Leather Madness\nUse a lot of leather to style this look!"}
		},new string[][]{new string[]{"Sporty Blue\nGet playful and stylish with items that are blue."},
			new string[]{"Racy Reds\nGive your models a fierce look with items that are red."},new string[]{"Zebra Vogue\nBe inspired by zebras and create a white and black look."},
			new string[]{"Madhatter Parade\nGive your models a funky sporty look with tees, sneakers and  hats."},new string[]{"Haute Sports\nGive sports fashion a classy edge with prints, stripes and furs."}
		},new string[][]{new string[]{"Silver Belles\nDress your models in white and silver items."},
			new string[]{"Vixen Vogue\nGive your models a dazzling fierce look with items that have stripes and tassels."},
			new string[]{"Nostalgia Mode\nRevisit the 1920s by creating a look with items that have bows and beads."},
			new string[]{"Chic Rebellion\nCreate a pretty rebel look with belts, boots and bracelets."},new string[]{"Glitter Girls\nMake your models shine in items of silver and gold."}
		},new string[][]{new string[]{"Guanxi Girl\nCreate a stunning mixed look with items that have prints and feathers."},
			new string[]{"Zen Butterfly\nGive your models a pretty Oriental look with flowers and tassels."},new string[]{"Han Hippie\nStyle a free-spirirted look with multicolored items and items that have tassels."},
			new string[]{"Shinto Lady\nCreate a fierce look for your models with belts and beads."},new string[]{"Akome Style\nPay a tribute to Eastern culture with items that have stripes and fans. "}
		},new string[][]{new string[]{"Hippie Hues\nUse purple and pink items to create this bohemian look."},new string[]{"White for Peace\nCreate an ode to peace with an excess of white items."},
			new string[]{"Stripes and Feathers\nStyle your models with items that have stripe patterns or feathers."},new string[]{"Prints and Beads\nStyle your models like gypsies with prints and beads."}
		},new string[][]{new string[]{"Purple Teasers\nCreate a teasing look using a lot of purple items."},new string[]{"Pleasure Feathers\nUse a lot of feathers to style this naughty look."},
			new string[]{"Color Sensation\nCreate this colorful look using multicolored items."},new string[]{"Rainbow Love\nGet inspired by rainbows and create a look with multicolored items."}
		},new string[][]{new string[]{"HIME\nHIME DESCRIPTION"}}, new string[][]{new string[]{"Purple Teasers\nCreate a teasing look using a lot of purple items."},new string[]{"Pleasure Feathers\nUse a lot of feathers to style this naughty look."},
			new string[]{"Color Sensation\nCreate this colorful look using multicolored items."},new string[]{"Rainbow Love\nGet inspired by rainbows and create a look with multicolored items."}
		},new string[][]{new string[]{"Purple Teasers\nCreate a teasing look using a lot of purple items."},new string[]{"Pleasure Feathers\nUse a lot of feathers to style this naughty look."},
			new string[]{"Color Sensation\nCreate this colorful look using multicolored items."},new string[]{"Rainbow Love\nGet inspired by rainbows and create a look with multicolored items."}
		},new string[][]{new string[]{"Purple Teasers\nCreate a teasing look using a lot of purple items."},new string[]{"Pleasure Feathers\nUse a lot of feathers to style this naughty look."},
			new string[]{"Color Sensation\nCreate this colorful look using multicolored items."},new string[]{"Rainbow Love\nGet inspired by rainbows and create a look with multicolored items."}
		}
	};
	
	/// <summary>
	/// Both start as ten zeros, one per theme, and nothing in this class fills them.
	/// </summary>
	public static int[] NormalLevelCount = new int[10];
	public static int[] fashionShowCount = new int[10];
	
	/// <summary>
	/// Indexed [theme][band][choice]: ten themes, each with six groups of localization keys whose
	/// names follow score bands 0, 1to3, 4to5, 6to7, 8to9 and 10. Groups with two keys give
	/// alternative lines for the same band.
	/// </summary>
	public static string[][][] judgeLines = new string[][][]{new string[][]{new string[]{"JUDGE_RESPONSE_0_ZIA"},new string[]{"JUDGE_RESONSE_1to3_ZIA"},new string[]{"JUDGE_RESPONSE_4to5_ZIA_1","JUDGE_RESPONSE_4to5_ZIA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_ZIA_1","JUDGE_RESPONSE_6to7_ZIA_2"},new string[]{"JUDGE_RESPONSE_8to9_ZIA_2","JUDGE_RESPONSE_8to9_ZIA_3"},new string[]{"JUDGE_RESPONSE_10_ZIA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_JAZZ"},new string[]{"JUDGE_RESONSE_1to3_JAZZ"},new string[]{"JUDGE_RESPONSE_4to5_JAZZ_1","JUDGE_RESPONSE_4to5_JAZZ_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_JAZZ_1","JUDGE_RESPONSE_6to7_JAZZ_2"},new string[]{"JUDGE_RESPONSE_8to9_JAZZ_1","JUDGE_RESPONSE_8to9_JAZZ_2"},new string[]{"JUDGE_RESPONSE_10_JAZZ"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_RAZZA"},new string[]{"JUDGE_RESPONSE_0_RAZZA"},new string[]{"JUDGE_RESPONSE_4to5_RAZZA_1","JUDGE_RESPONSE_4to5_RAZZA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_RAZZA_1","JUDGE_RESPONSE_6to7_RAZZA_2"},new string[]{"JUDGE_RESPONSE_8to9_RAZZA_1","JUDGE_RESPONSE_8to9_RAZZA_2"},new string[]{"JUDGE_RESPONSE_10_RAZZA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_AKIRA"},new string[]{"JUDGE_RESPONSE_1to3_AKIRA"},new string[]{"JUDGE_RESPONSE_4to5_AKIRA_1","JUDGE_RESPONSE_4to5_AKIRA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_AKIRA_1","JUDGE_RESPONSE_6to7_AKIRA_2"},new string[]{"JUDGE_RESPONSE_8to9_AKIRA_1","JUDGE_RESPONSE_8to9_AKIRA_2"},new string[]{"JUDGE_RESPONSE_10_AKIRA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_DELPHINA"},new string[]{"JUDGE_RESPONSE_1to3_DELPHINA"},new string[]{"JUDGE_RESPONSE_4to5_DELPHINA_1","JUDGE_RESPONSE_4to5_DELPHINA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_DELPHINA_1","JUDGE_RESPONSE_6to7_DELPHINA_2"},new string[]{"JUDGE_RESPONSE_8to9_DELPHINA_1","JUDGE_RESPONSE_8to9_DELPHINA_2"},new string[]{"JUDGE_RESPONSE_10_DELPHINA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_KRIS"},new string[]{"JUDGE_RESPONSE_1to3_KRIS"},new string[]{"JUDGE_RESPONSE_4to5_KRIS_1","JUDGE_RESPONSE_4to5_KRIS_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_KRIS_1","JUDGE_RESPONSE_6to7_KRIS_2"},new string[]{"JUDGE_RESPONSE_8to9_KRIS_1","JUDGE_RESPONSE_8to9_KRIS_2"},new string[]{"JUDGE_RESPONSE_10_KRIS"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_AKIRA"},new string[]{"JUDGE_RESPONSE_1to3_AKIRA"},new string[]{"JUDGE_RESPONSE_4to5_AKIRA_1","JUDGE_RESPONSE_4to5_AKIRA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_AKIRA_1","JUDGE_RESPONSE_6to7_AKIRA_2"},new string[]{"JUDGE_RESPONSE_8to9_AKIRA_1","JUDGE_RESPONSE_8to9_AKIRA_2"},new string[]{"JUDGE_RESPONSE_10_AKIRA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_DELPHINA"},new string[]{"JUDGE_RESPONSE_1to3_DELPHINA"},new string[]{"JUDGE_RESPONSE_4to5_DELPHINA_1","JUDGE_RESPONSE_4to5_DELPHINA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_DELPHINA_1","JUDGE_RESPONSE_6to7_DELPHINA_2"},new string[]{"JUDGE_RESPONSE_8to9_DELPHINA_1","JUDGE_RESPONSE_8to9_DELPHINA_2"},new string[]{"JUDGE_RESPONSE_10_DELPHINA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_ZIA"},new string[]{"JUDGE_RESONSE_1to3_ZIA"},new string[]{"JUDGE_RESPONSE_4to5_ZIA_1","JUDGE_RESPONSE_4to5_ZIA_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_ZIA_1","JUDGE_RESPONSE_6to7_ZIA_2"},new string[]{"JUDGE_RESPONSE_8to9_ZIA_2","JUDGE_RESPONSE_8to9_ZIA_3"},new string[]{"JUDGE_RESPONSE_10_ZIA"}
	},new string[][]{new string[]{"JUDGE_RESPONSE_0_JAZZ"},new string[]{"JUDGE_RESONSE_1to3_JAZZ"},new string[]{"JUDGE_RESPONSE_4to5_JAZZ_1","JUDGE_RESPONSE_4to5_JAZZ_2"}
		,new string[]{"JUDGE_RESPONSE_6to7_JAZZ_1","JUDGE_RESPONSE_6to7_JAZZ_2"},new string[]{"JUDGE_RESPONSE_8to9_JAZZ_1","JUDGE_RESPONSE_8to9_JAZZ_2"},new string[]{"JUDGE_RESPONSE_10_JAZZ"}
	}
	};
	
	/// <summary>
	/// Rows mix two layouts: the first six rows hold five intro lines each for one theme, while the
	/// later rows hold ten entries, one per theme in themeNames order (welcome keys, judge names,
	/// titles, end-popup keys, image names). Some entries are localization keys and others are
	/// literal text.
	/// </summary>
	public static string[][] levelIntroText = new string[][]{new string[]{"THEME_INTRO_TEXT_GLAMROCK","START A ROCK REVOLUTION!","ROCK AND ROLL FASHION, BABY!",
		"MUSIC, FASHION, MAGIC!","FASHION_SHOW_INTRO_TEXT1"},new string[]{"SPORT MEETS STREET!","PLAY THE FASHION FIELD!","BLAZE WITH SPORTING STYLE!",
			"SPRINT TO THE FASHION FINISH LINE!","Ready for the Fashion Olympics?"},new string[]{"TRAVEL BACK IN TIME!","OLD HOLLYWOOD GLAMOUR!","CREATE AN ART DECO PARADISE!",
			"ROARING TWENTIES FASHION!","Make history on the runway!"},new string[]{"ONCE UPON A TIME IN JAPAN!","CHINA TOWN STYLE!","PRINCESSES OF THE FAR EAST!",
			"WONDERS OF THE ORIENT!","THEME_INTRO_TEXT_ORIENTAL"},new string[]{"THEME_INTRO_TEXT_BOHEMIAN","CALLING ALL GYPSIES AND DREAMERS!","PEACE, LOVE, FASHION!",
			"NATURE FASHION CO.!","Bring the runway to life!"},new string[]{"TEASING TIME!","UNLEASH THE HOTNESS!","DREAMS, LACE, FEATHERS!",
			"HOTNESS FACTOR 100%!","THEME_INTRO_TEXT_LINGERIE"},new string[]{"THEME_WELCOME_TEXT_GLAMROCK","THEME_WELCOME_TEXT_SPORTY","THEME_WELCOME_TEXT_VINTAGE",
			"THEME_WELCOME_TEXT_ORIENTAL","THEME_WELCOME_TEXT_BOHEMIAN","THEME_WELCOME_TEXT_LINGERIE","THEME_WELCOME_TEXT_HIME",
			"THEME_WELCOME_TEXT_INDIAN","THEME_WELCOME_TEXT_FUTURISTIC","THEME_WELCOME_TEXT_CELEBRITY"},new string[]{"Zia","Jazz","Razza",
			"Akira","Delphina","Kris","Akira","Delphina","Zia","Jazz"},new string[]{"Glam Rock Queen","Sporty Style Star","Vintage Style Icon",
			"Oriental Fashionista","Bohemian Fashion Celebrity","Prince Of Lingerie","Asian Fashion Sensation","Cultural Fashion Expert","Alternative Fashion Expert","Global Fashion Expert"},
		new string[]{"Fashion_show_End_Pop_up_TEXT_GLAM",
			"Fashion_show_End_Pop_up_TEXT_CELEBRITY",
			"Fashion_show_End_Pop_up_TEXT_Indian",
			"Fashion_show_End_Pop_up_TEXT_Futuristic",
			"Fashion_show_End_Pop_up_TEXT_HIME",
			"Fashion_show_End_Pop_up_TEXT_LINGERIE",
			"Fashion_show_End_Pop_up_TEXT_BOHEMIAN",
			"Fashion_show_End_Pop_up_TEXT_ORIENTAL",
			"Fashion_show_End_Pop_up_TEXT_VINTAGE",
			"Fashion_show_End_Pop_up_TEXT_CELEBRITY" },
		new string[]{"chapter-select-themeIntro_01","chapter-select-themeIntro_10","chapter-select-themeIntro_07","chapter-select-themeIntro_06",
			"chapter-select-themeIntro_04","chapter-select-themeIntro_02","chapter-select-themeIntro_03","chapter-select-themeIntro_08","chapter-select-themeIntro_05","chapter-select-themeIntro_09"}
	};
	/// <summary>
	/// Six product IDs in the same order as the six default DynamicPrices, so index i of one
	/// matches index i of the other.
	/// </summary>
	public static string[] purchaseIDs = new string[] { "com.ralnovan.fashiondiva.coinpack1", "com.ralnovan.fashiondiva.coinpack2","com.ralnovan.fashiondiva.coinpack3",
		"com.ralnovan.fashiondiva.coinpack4","com.ralnovan.fd.removeads","com.ralnovan.fashiondiva.unlockall" };
	/// <summary>
	/// Its value 5 is also the last index of purchaseIDs.
	/// </summary>
	public enum PROD_TYPE { getFreeCoins = 5 }

    /// <summary>
    /// popUpTexts and popUpTexts2 are parallel: index i of the first is the heading key and index i
    /// of the second the matching subtext key.
    /// </summary>
    public static string[] popUpTexts = { "POPUP_GET_EXTRA_TIME_TEXT", "POPUP_OUT_OF_ENERGY" };
    public static string[] popUpTexts2 = { "POPUP_GET_EXTRA_TIME_SUBTEXT", "POPUP_INSUFFICIENT_ENERGY_SUBTEXT1" };
    #endregion
    /// <summary>
    /// Runs before any Start, so the language is chosen before scripts read localized text in their
    /// own Start. TextLocalization.Init is called before any SelectLanguage call.
    /// </summary>
    void Awake(){

        TextLocalization.Init();
		// Five device languages are matched by name; any other language falls through to the final
		// branch and gets English, just as English does.
		if (Application.systemLanguage == SystemLanguage.French)
		 {
            TextLocalization.SelectLanguage("French");
            // infinite_text is set in the same branch as the language, so the word always matches
            // the chosen language.
            infinite_text = "infini";
        }
		 else if (Application.systemLanguage == SystemLanguage.English)
		 {
            TextLocalization.SelectLanguage("English");
            infinite_text = "Infinite";
        }
		else if (Application.systemLanguage == SystemLanguage.German)
		{
            TextLocalization.SelectLanguage("German");
            infinite_text = "Unendlich";
        }
		else if (Application.systemLanguage == SystemLanguage.Italian)
		{
            TextLocalization.SelectLanguage("Italian");
            // Italian and Spanish use the same word here.
            infinite_text = "Infinito";
        }
		else if (Application.systemLanguage == SystemLanguage.Spanish)
		{
            TextLocalization.SelectLanguage("Spanish");
            infinite_text = "Infinito";
        }
        else
		{
            TextLocalization.SelectLanguage("English");
            infinite_text = "Infinite";
        }
    }
    /// <summary>
    /// The getter stores "English" into _selectedLang and returns it, whatever the setter stored
    /// before, so a read overwrites any earlier set.
    /// </summary>
    public string setlanguage
    {
        get { return _selectedLang = "English"; }
        set
        {
            _selectedLang = value;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Caps rendering at 30 frames per second for the whole app, not just this scene.
        Application.targetFrameRate = 30;
        // ta must be assigned in the Inspector; if it is null, reading t.text in the next step
        // throws and LevelXML stays null.
        t = ta;
        var PP = new XMLParser ();
        // Parses the whole asset once and keeps the result in the static LevelXML, so later
        // readers share this one tree and do not parse it again.
        LevelXML = PP.Parse (t.text);
    }
    /// <summary>
    /// Checks only Unity's reachability flag, with no request to a server; showPrompt defaults to
    /// true, so a call with no argument shows the alert when offline.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true)
    {
        // Only NotReachable counts as offline; a carrier-data or local-network connection both
        // return true.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // The alert is shown through EtceteraAndroid, and false is returned whether or not it
            // was shown.
            if (showPrompt)
                EtceteraAndroid.showAlert("Network Unavailable", "Please connect to the network and try again.", "OK");
            return false;
		}
		return true;
	}
}
