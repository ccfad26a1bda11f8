/*
 * Runs the intro screen. Start loads ad plugins, migrates the stored theme unlock order from older
 * versions, logs a new-or-updated-user event and reschedules the reminder notification. It also
 * queries in-app products and owned purchases and hooks Play Games sign-in events, though Awake
 * has already started sign-in before those handlers attach. Order in Start matters, because the
 * stored version string is compared and migrated before it is overwritten with versionNum.
 * Purchase and price callbacks write flags to PlayerPrefs and prices to GameData, and Update turns
 * the Escape key into an exit popup with a banner ad.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using UnityEngine.UI;
using System.Linq;


public class IntroductionUI : MonoBehaviour {

	public AudioClip BGIntro;
	public GameObject exitPopUp;
	public GameObject defaultAd;
    /// <summary>
    /// Start writes this to PlayerPrefs under "versionNum" on every launch, and the next launch
    /// compares the stored value with it to decide on migration and on the user event.
    /// </summary>
    public static string versionNum = "2.2";
	private string advertisingID;
	private bool limitTracking;
	/// <summary>
	/// Ad_ID fills this from the device's advertising id, and the end of Start sends it as an
	/// analytics property.
	/// </summary>
	public static string AD_ID;
	void Start () {

		// The exit-popup banner units and the in-game banner units are both registered here, so
		// the exit banners used in Update and ClosePopup come from units already loaded.
		string[] mopubBannerIds =  {GameData.mopubExitBannerID_Phone, GameData.mopubExitBannerID_Tab ,GameData.PhoneBannerID,GameData.TabBannerID};
		string[] mopubInterstitialIds =  { GameData.PhoneInterstitialID,GameData.TabInterstitialID };
		MoPub.loadBannerPluginsForAdUnits(mopubBannerIds);
		MoPub.loadInterstitialPluginsForAdUnits(mopubInterstitialIds);
		MoPubHelper.LoadPluginForAdIds();
		GameData.isShowingLocationPermission = GameData.isShowingWritePermission = true;
		// Migration runs only when the ShowedStory key exists; without that key the stored theme
		// order is left as it is.
		if (PlayerPrefs.HasKey("ShowedStory")) {  
			print ("PlayerPrefs.GetString (versionNum)******************"  + PlayerPrefs.GetString ("versionNum"));
			handleVersionUpdate ();  
			if (PlayerPrefs.GetString ("versionNum") != "2.2" && PlayerPrefs.GetString ("versionNum") != "2.1" && PlayerPrefs.GetString ("versionNum") != "2.0"  && PlayerPrefs.GetString ("versionNum") != "1.9" && PlayerPrefs.GetString ("versionNum") != "1.8" && PlayerPrefs.GetString ("versionNum") != "1.7" && PlayerPrefs.GetString ("versionNum") != "1.6" && PlayerPrefs.GetString ("versionNum") != "1.5")
			{
			}
		}

		// The event is logged once per install and once per version change, because eventTriggered
		// is set below and versionNum is overwritten later in Start. A stored Stars11 above zero
		// marks the player as updated rather than new.
		if ( !PlayerPrefs.HasKey("eventTriggered") ||  PlayerPrefs.GetString ("versionNum") != versionNum) {
			if(PlayerPrefs.GetInt("Stars11") > 0){
				GAHelper.LogEvent ("Updated User", "Tap");
				Debug.Log("Updated User");
			}
			else
			{
				GAHelper.LogEvent ("New User", "Tap");
				Debug.Log("New User");
			}
			PlayerPrefs.SetInt("eventTriggered",1);
		}

		// Tablets get the tablet banner and interstitial ids in GameData, while phones keep
		// whatever GameData already holds.
		if (AndroidDeviceCheck.androidDevType ().Contains ("TAB")) {  
			GameData.bannerID = "YOUR_MOPUB_TABLET_BANNER_ID";
			GameData.interstitialID = "YOUR_MOPUB_TABLET_INTERSTITIAL_ID";
		}
		// This line must stay after handleVersionUpdate and the user-event check, since both of
		// them read the previously stored version.
		PlayerPrefs.SetString ("versionNum",versionNum.ToString());



		PlayerPrefs.SetInt ("UnlockedColors", 1);  
		// The interstitial is requested only while AdsRemoved is 0, and
		// queryInventorySucceededEvent sets that flag to 1 for ad-removal purchases.
		if(PlayerPrefs.GetInt("AdsRemoved") == 0)
		{

			MoPubHelper.RequestInterstitial();
		}
		// Every pending notification, including any scheduled by a previous launch, is cancelled
		// before one new reminder is scheduled. The reminder clock therefore restarts on each
		// launch, with 60 * 60 * 48 = 172800 seconds putting it 48 hours after this start.
		EtceteraAndroid.cancelAllNotifications();
		EtceteraAndroid.cancelNotification (PlayerPrefs.GetInt ("CancelNotif",0));
		EtceteraAndroid.cancelNotification (GameData.notificationID);
		string[] notificationStrings = { "Supermodels are waiting for you!" , "The judges await your next show!" , "Have you tried all the themes yet?", "Have you tried all the themes yet?"};
		EtceteraAndroid.scheduleNotification (60 * 60 * 48, "Fashion Diva", notificationStrings[UnityEngine.Random.Range(0,3)],"Play Fashion Diva", "","smallicon", "largeicon", GameData.notificationID);

		AudioManager.PlayBGM (BGIntro);

		GameServicesHelper.init ();   
 
		// A banner that ThemeSelection created earlier is hidden on return to the intro, with the
		// phone or tablet id chosen by device size.
		if(ThemeSelection.bannerCreated)
		{
			string adID = DeviceSize.isPhone ()? GameData.PhoneBannerID : GameData.TabBannerID;
			MoPubHelper.hideBanner (adID);
		}
		// The play counter kept in LevelUI is reset each time the intro starts.
		LevelUI.gamePlayNumber = 1;
		// Two purchase paths start here. queryInventory asks for owned purchases of the six ids
		// and is answered through queryInventorySucceededEvent, while QueryProducts asks for
		// prices through the IAP callback.
		Prime31.IAP.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );
 		Prime31.GoogleIAB.queryInventory (new string[] {GameData.purchaseIDs[0], GameData.purchaseIDs [1], GameData.purchaseIDs [2], GameData.purchaseIDs [3],GameData.purchaseIDs [4],GameData.purchaseIDs [5]});

		Prime31.GoogleIABManager.queryInventorySucceededEvent 	+= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.billingSupportedEvent         	+= billingSupportedEvent;
		QueryProducts();

		// Awake called authenticate before Start runs, so these handlers catch its result only if
		// it arrives after this point. Whichever handler fires first removes both.
		Prime31.GPGManager.authenticationSucceededEvent 	+= HandleauthenticationSucceededEvent;
		Prime31.GPGManager.authenticationFailedEvent 		+= HandleauthenticationFailedEvent;

		Prime31.PlayGameServices.setToastSettings (GPGToastPlacement.Top);
		Prime31.PlayGameServices.setToastSettings (GPGToastPlacement.Top);
		 
 
 		// The three advantage slots held by StoreUI are reset on each intro start.
 		StoreUI.allAdvantages = new int[3];



		//to check if the theme unlock flow was changed
		checkNextUnlockableTheme();
		// Ad_ID must fill AD_ID before the analytics call that sends it.
		Ad_ID ();
		GAHelper.LogEvent ("Advertising IDs", "Property",AD_ID , (long)1);
	}

	/// <summary>
	/// Adds at most one theme to the stored unlock order per call. If every costProgression entry
	/// is 0, the order is first reset to the full themeUnlockFlow. Then, while fewer than 10 themes
	/// are stored and StarCount reaches costProgression at the next index, themeUnlockFlow at that
	/// index is appended unless it is already present. For example, with stored {1, 10, 8} the
	/// length is 3, so StarCount is compared with costProgression[3] and themeUnlockFlow[3] becomes
	/// the fourth entry. Achievements are then granted from the last entry and from a full list of
	/// 10.
	/// </summary>
	private void checkNextUnlockableTheme()
	{
		int _totalCount = 0;
		for (int i = 0; i < GameData.costProgression.Length; i++) {
			if (GameData.costProgression [i] == 0) {
				_totalCount++;
				print ("totalCount:"+_totalCount);
			}

		}
		print ("totalCount:"+_totalCount);
		print("GameData.costProgression.Length**********************************:"+GameData.costProgression.Length);
		// When every cost is 0, the star check below passes at every index, so the whole flow is
		// stored at once.
		if (_totalCount>=GameData.costProgression.Length) {
			PlayerPrefsX.SetIntArray ("ThemeOrder", GameData.themeUnlockFlow);  
			Debug.Log ("totalCount:***********" +_totalCount);
		}

		// The arguments 1, 1 are the PlayerPrefsX fallback values used when the key is absent.
		int[] unlockedStuff = PlayerPrefsX.GetIntArray ("ThemeOrder", 1, 1);
		Debug.Log("StarHandler.StarCount)))))))))))))))))))))))))))))))" + StarHandler.StarCount);
		// The Length < 10 test keeps the index into costProgression and themeUnlockFlow below 10.
		if (unlockedStuff.Length<10 && StarHandler.StarCount>=GameData.costProgression[unlockedStuff.Length])
		{
			int next = GameData.themeUnlockFlow[unlockedStuff.Length];
			// This flag becomes true when next is already stored, and only then is the append
			// skipped.
			bool notAlreadyPresent = false;
			for(int i=0; i<unlockedStuff.Length; i++)
			{
				if(next == unlockedStuff[i])
				{
					notAlreadyPresent = true;
				}
			}
			if(!notAlreadyPresent)
			{
				//add theme to last
				int[] newOrder = new int[unlockedStuff.Length+1];
				for(int i=0; i<unlockedStuff.Length; i++)
				{
					newOrder[i] = unlockedStuff[i];
				}
				newOrder[newOrder.Length-1] = next;
				PlayerPrefsX.SetIntArray ("ThemeOrder", newOrder);
				unlockedStuff = newOrder;
			}
			//Achivements
			if(unlockedStuff[unlockedStuff.Length-1] == 10 && PlayerPrefs.GetInt( "Divalicious!",0) == 0)
			{
                // Each achievement's PlayerPrefs key is set next to its unlock call, so it is sent
                // at most once until the prefs are cleared.
                Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQFQ",true);
                PlayerPrefs.SetInt ("Divalicious!", 1);
			}
			if(unlockedStuff[unlockedStuff.Length-1] == 9 && PlayerPrefs.GetInt("Style Whizkid!",0) == 0)
			{
                Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQCw",true);
				PlayerPrefs.SetInt ("Style Whizkid!", 1);
			}
			if(unlockedStuff[unlockedStuff.Length-1] == 5 && PlayerPrefs.GetInt("All the Advantages!",0) == 0)
			{
                Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQBQ",true);
                PlayerPrefs.SetInt( "All the Advantages!", 1);
			}
			if(unlockedStuff[unlockedStuff.Length-1] == 3 && PlayerPrefs.GetInt("Rapid-Fire Fashion!",0) == 0)
			{
				PlayerPrefs.SetInt("Rapid-Fire Fashion!", 1);
                Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQCA",true);
			}
			// Once all 10 themes are stored, the full-set achievement is sent, along with Choice
			// Couture and any of three earlier achievements whose keys are still unset.
			if(unlockedStuff.Length == 10 && PlayerPrefs.GetInt ("Fashion Universe!" ,0) == 0)
			{
				PlayerPrefs.SetInt("Fashion Universe!", 1);
                PlayServiceHelper.instance.reportAchivement("CgkI55GS4uMHEAIQCg");
				 
				if(PlayerPrefs.GetInt("Rapid-Fire Fashion!",0) == 0)
				{
					PlayerPrefs.SetInt("Rapid-Fire Fashion!", 1);
                    Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQCA",true);
				}
				if(PlayerPrefs.GetInt("All the Advantages!",0) == 0)
				{
                    Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQBQ",true);
					PlayerPrefs.SetInt( "All the Advantages!", 1);
				}
				if(PlayerPrefs.GetInt( "Choice Couture!",0) == 0)
				{
					PlayerPrefs.SetInt ("Choice Couture!", 1);
                    PlayServiceHelper.instance.reportAchivement("CgkI55GS4uMHEAIQCQ");
				}
				if(PlayerPrefs.GetInt("Style Whizkid!",0) == 0)
				{
                    Prime31.PlayGameServices.unlockAchievement("CgkI55GS4uMHEAIQCw",true);
					PlayerPrefs.SetInt("Style Whizkid!", 1);
				}
			}
	 
		}
		print ("unlockedStuff::::::"+unlockedStuff.Length);
	}

	/// <summary>
	/// Calls through JNI into the Android advertising-id client using the current Unity activity,
	/// then copies the id string into AD_ID. The limit-tracking flag is only stored in its field.
	/// AndroidJavaClass needs the Android runtime, so this runs only in an Android player.
	/// </summary>
	private void Ad_ID ()
	{
		// retrieve the unity player
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject  currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		// retrieve the AdvertisingIdClient$Info
		AndroidJavaClass client = new AndroidJavaClass ("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		AndroidJavaObject infoObject = client.CallStatic<AndroidJavaObject> ("getAdvertisingIdInfo", currentActivity); 
		                                                                
		advertisingID = infoObject.Call<string> ("getId").ToString();   
		limitTracking = infoObject.Call<bool> ("isLimitAdTrackingEnabled");
		AD_ID = advertisingID;
	}
	/// <summary>
	/// Migrates the stored theme order for any stored version other than 2.0, 2.1 or 2.2. A list of
	/// n entries is replaced by a fixed list of n + 1; for example, 3 stored themes become {1, 10,
	/// 8, 9}, and 9 become the whole themeUnlockFlow. Lengths of 1 and of 10 or more match no case
	/// and stay as stored. This must run before Start writes the new versionNum, or the old value
	/// is lost.
	/// </summary>
	public void handleVersionUpdate()
	{
		
		print ("(PlayerPrefs.GetInt (versionNum))::::" + PlayerPrefs.GetString ("versionNum"));
		if (PlayerPrefs.GetString ("versionNum") != "2.0" && PlayerPrefs.GetString ("versionNum") != "2.1"  && PlayerPrefs.GetString ("versionNum") != "2.2") {
			GameData.modifiedOldDB = 0;
			int[] unlockedThemeArray = PlayerPrefsX.GetIntArray ("ThemeOrder", 1, 1);

			int[] newThemeArray =new int[0];
			print ("JJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJ:"+unlockedThemeArray.Length);
			switch (unlockedThemeArray.Length) {

			case 2:
				
				newThemeArray = new int[] {1, 10, 8};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 3:
				
				newThemeArray = new int[] {1, 10, 8,9};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 4:
				
				newThemeArray = new int[] {1, 10, 8,9,7};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 5:
				
				newThemeArray = new int[] {1, 10, 8,9,7,6};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 6:
				
				newThemeArray = new int[] {1, 10, 8,9,7,6,5};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 7:
				
				newThemeArray = new int[] {1, 10, 8,9,7,6,5,4};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 8:
				
				newThemeArray = new int[] {1, 10, 8,9,7,6,5,4,3};
				PlayerPrefsX.SetIntArray ("ThemeOrder", newThemeArray); 
				break;
			case 9:
				
				PlayerPrefsX.SetIntArray ("ThemeOrder", GameData.themeUnlockFlow); 	 
			break;
			}
		}
	}

	void Awake()
	{
		// Sign-in starts here, before Start attaches the success and failure handlers.
		Prime31.PlayGameServices.authenticate ();

	}


	private void HandleauthenticationFailedEvent (string error)
	{
		// The alert handler removes itself after one click, and both sign-in handlers unsubscribe
		// so the alert shows at most once per scene and a later Intro's sign-in runs only its own.
		GPGManager.authenticationFailedEvent 		-= HandleauthenticationFailedEvent;
		GPGManager.authenticationSucceededEvent 	-= HandleauthenticationSucceededEvent;
		// Only the out-of-date Play services error shows an alert; any other failure just removes
		// the handlers.
		if (error.Contains ("SERVICE_VERSION_UPDATE_REQUIRED")) {
			EtceteraAndroidManager.alertButtonClickedEvent += SignInHandler;
			EtceteraAndroid.showAlert ("Update Google Play Services", "Unfortunately your Google Play Services App is not updated. Please update it with the latest version and restart the game.", "Update Now");
		}
	}
	public static List<string> dynamicPriceList = new List<string>();
	public static string dynamicCurrency = string.Empty;
 

	/// <summary>
	/// The handler unsubscribes before acting, so a single button tap is handled once, and only the
	/// Update Now label opens the Google Play services store page.
	/// </summary>
	private static void SignInHandler(string text){
		
		EtceteraAndroidManager.alertButtonClickedEvent -= SignInHandler;
		if (text == "Update Now") {
			Application.OpenURL ("market://details?id=com.google.android.gms");
		}
	}

	/// <summary>
	/// Sets the googlesingout flag to 1 and sends the registration post through SendEmailData,
	/// which requires a scene object named Managers that carries that component.
	/// </summary>
	private void HandleauthenticationSucceededEvent (string obj)
	{
		Debug.Log ("authentication succedded tester");
		PlayerPrefs.SetInt ("googlesingout",1);
		GameObject.Find ("Managers").GetComponent<SendEmailData>().SendMyData ();
		Prime31.GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
		Prime31.GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
	}

	/// <summary>
	/// Escape toggles the exit flow. An open exit popup is closed and its banner destroyed.
	/// Otherwise, with a network and ads not removed, the popup opens with an exit banner. Failing
	/// both, defaultAd is shown instead.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (exitPopUp.activeSelf) {

				exitPopUp.SetActive (false);
				string adID = DeviceSize.isPhone () ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
				MoPubHelper.BannerDestroy(adID);
			}
			else if (EventHandler.NetworkAvailable(false) && PlayerPrefs.GetInt ("AdsRemoved", 0) == 0) {
				exitPopUp.SetActive (true);  
				MoPubHelper.CreateExitBanner ();
				string adID = DeviceSize.isPhone () ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
				MoPubHelper.showBanner (adID);
			}
			else {
				defaultAd.gameObject.SetActive (true);
			}

		}
	}

	public void navigateToGame()
	{
		// The store page opens only when EventHandler.NetworkAvailable(true) returns true.
		if (EventHandler.NetworkAvailable (true)) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=air.com.ralnovan.starfashiondesigner&referrer=utm_source%3Dexit_banner%26utm_campaign%3Dftds\n");
		}
	}

    /// <summary>
    /// The scene change is requested first, and the analytics events below still run in this call,
    /// recording whether the device had any network reachability at the tap.
    /// </summary>
    public void Continue(){
		Debug.Log ("Continue*******************");
		Application.LoadLevel ("ThemeSelection");
		Debug.Log ("Continue*******************AFTER");
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GAHelper.LogEvent ("Internet On", "Tap to Continue");
		}
		else {
			GAHelper.LogEvent ("Internet Off", "Tap to Continue");
		}
		Debug.Log ("GAHelper*******************GAHelper");
		GAHelper.LogEvent ("Start Game", "Tap");

    }
    public void CloseGame(GameObject popup)
    {
        Application.Quit();

    }
	public void ClosePopup(GameObject popup)
	{
		// The exit banner is chosen by device size and destroyed before the popup is hidden.
		string adID = DeviceSize.isPhone () ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
		MoPub.destroyBanner (adID);
		exitPopUp.SetActive(false);
	}
    

    /// <summary>
    /// Wipes every PlayerPrefs key, including ThemeOrder, AdsRemoved, eventTriggered and
    /// versionNum, so the next Start logs the player as a New User.
    /// </summary>
    public void DeletePrefs(){
        PlayerPrefs.DeleteAll();
    }
	/// <summary>
	/// Asks for price data on the six purchase ids and fills a 6-slot price array by product id.
	/// Coin packs 1 to 4 go to slots 0 to 3, ad removal goes to slot 4 and unlock-all to slot 5.
	/// Unlisted ids are skipped, and a slot whose product is missing from the reply stays null.
	/// tempPrice is empty, so each slot holds the price string as given, and the array replaces
	/// GameData.DynamicPrices only when the list is not null.
	/// </summary>
	private void QueryProducts()
	{

		var productIds = new string[]{ GameData.purchaseIDs[0],GameData.purchaseIDs[1],GameData.purchaseIDs[2],GameData.purchaseIDs[3],GameData.purchaseIDs[4],GameData.purchaseIDs[5]};
		Prime31.IAP.requestProductData(productIds, productIds, productList =>
			{
				Debug.Log("Product list received");

				// BillingNotSup is reset to 0 whenever a product reply arrives, even when the list
				// is null.
				PlayerPrefs.SetInt ("BillingNotSup", 0);   

				if (productList != null) {
					string[] dynamicPrices = new string[6];
					string tempPrice = string.Empty;
					for (int i = 0; i < productList.Count; i++) {
						switch (productList [i].productId) {
						case "com.ralnovan.fashiondiva.coinpack1":
							dynamicPrices [0] = tempPrice + productList [i].price;
							break;
						case "com.ralnovan.fashiondiva.coinpack2":
							dynamicPrices [1] = tempPrice + productList [i].price;
							break;
						case "com.ralnovan.fashiondiva.coinpack3":
							dynamicPrices [2] = tempPrice + productList [i].price;
							break;
						case "com.ralnovan.fashiondiva.coinpack4":
							dynamicPrices [3] = tempPrice + productList [i].price;
							break;
						case "com.ralnovan.fd.removeads":
							dynamicPrices [4] = tempPrice + productList [i].price;
							break;
						case "com.ralnovan.fashiondiva.unlockall":
							dynamicPrices [5] = tempPrice + productList [i].price;
							break;
						}
						Debug.Log("purchased " + productList[i].description);
						Debug.Log("dynamic currency" + productList[0].currencyCode);
						Debug.Log("PRICE: " + productList[i].productId);
					}


					GameData.DynamicPrices = dynamicPrices;
				}
			});
	}

	 
	/// <summary>
	/// Sets the billing flag to true; this handler never clears it.
	/// </summary>
	private void billingSupportedEvent()
	{
		GameData.isBillingSupported = true;
	}


	/// <summary>
	/// Reads owned items from Prime31.IAP.androidPurchasedItems rather than from the purchases
	/// argument. Owning purchaseIDs[4] sets AdsRemoved and hides the game banner. Owning
	/// purchaseIDs[5] does the same and also sets GotAll and unlocks every theme through StoreUI.
	/// The log builder appends ids with no separator after "Purchases Done".
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		var sb = new System.Text.StringBuilder ("Purchases Done");
		foreach (var item in Prime31.IAP.androidPurchasedItems) {
			sb.Append (item.productId);
			Debug.Log (sb.ToString ());
			//for removing ads
			if(item.productId == GameData.purchaseIDs [4])
			{
				PlayerPrefs.SetInt ("AdsRemoved", 1);
				string adID = DeviceSize.isPhone () ? GameData.PhoneBannerID : GameData.TabBannerID;
				MoPubHelper.hideBanner (adID);
			}
			//for product get all
			if(item.productId == GameData.purchaseIDs [5])
			{
				PlayerPrefs.SetInt ("GotAll", 1);
				PlayerPrefs.SetInt ("AdsRemoved", 1);
				string adID = DeviceSize.isPhone () ? GameData.PhoneBannerID : GameData.TabBannerID;
				MoPubHelper.hideBanner (adID);
				StoreUI.UnlockThemes();
			}

			Debug.Log (sb.ToString ());
		}
	}
}
