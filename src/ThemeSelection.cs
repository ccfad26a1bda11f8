using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ThemeSelection : MonoBehaviour
{

    public CanvasGroup themes;
    public static int myCurrentAngle;
    public Text totalStars;
    public Text totalCoins;
    public Text purchaseVal1, purchaseVal2;
    public GameObject rateBtn, purchaseBtn1, purchaseBtn2;
    public GameObject permissionPopup;
    public Sprite gSignIn, gSignOut;
    public Image googleBtn;
    public GameObject storyScreen, updatePopup;

    public GameObject judgeScreen;
    public GameObject exitPopUp;
    public GameObject optionMenu;
    public static bool bannerCreated = false;
    public string themeName = string.Empty;
    public GameObject freecoins, defaultAd;
    public Image judgeIcon;
    public GameObject coinPatch, starPatch;
    public Text TitleText;
    public GameObject feedback;
    public GameObject bottomPanel;
    public GameObject ThemeLockedPopup;
    public GameObject themeUnlockable, themeNotUnlockable, sequenceUnlockable;
    public static float yPos = -670;
    public Button themeLockedYes;
    public Text themeLockedStarsNeededText;
    public Text unlockThemeText;
    public Text themeDescription;
    public static string TapFrom = string.Empty;

    void Awake()
    {
        purchaseVal1.text = purchaseVal2.text = GameData.DynamicPrices[(int)GameData.PROD_TYPE.getFreeCoins];
        if (PlayerPrefs.GetInt("GotAll", 0) == 1)
        {
            purchaseBtn1.GetComponent<Button>().interactable = purchaseBtn2.GetComponent<Button>().interactable = false;
        }
    }
    void Start()
    {
        Time.timeScale = 1;
        UnityEngine.Debug.Log("TimeScale: " + Time.timeScale);
        if (AndroidDeviceCheck.androidDevType().Contains("TAB"))
        {
            GameData.bannerID = "YOUR_MOPUB_TABLET_BANNER_ID";
            GameData.interstitialID = "YOUR_MOPUB_TABLET_INTERSTITIAL_ID";
        }
        if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && !bannerCreated)
            {
                bannerCreated = true;
                MoPubHelper.createBanner(GameData.bannerID);
            }
        if (PlayerPrefs.GetInt("AdsRemoved") == 0)
            MoPubHelper.RequestInterstitial();

        int[] tempThemeArr = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
        UnityEngine.Debug.Log("unlockedStuff::::**************:" +tempThemeArr.Length);
        if (PlayerPrefs.GetInt("GotAll", 0) == 1)
        {
           
            PlayerPrefs.SetInt("freecoinsview", 1);

        }
        if (tempThemeArr.Length >= 7)
        {
            PlayerPrefs.SetInt("freecoinsview", 1);
        }

        if (!PlayerPrefs.HasKey("freecoinsview"))
             freecoins.SetActive(true);
        else
            freecoins.SetActive(false);
        freecoins.SetActive(false);
        GameData.fromGame = false;
        GameData.storeSource = "Theme Selection";
        if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0)
            {
                string bannerId = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

                MoPubHelper.showBanner(bannerId);
            }

        if (PlayerPrefs.GetInt("ShowedStory", 0) == 0)
        {
            storyScreen.SetActive(true);
            PlayerPrefs.SetInt("ShowedStory", 1);
        }
        else
        {
            storyScreen.SetActive(false);
        }
        if (GameServicesHelper.isAuthenticated() || PlayerPrefs.GetInt("gsignin") == 1)
        {
            googleBtn.sprite = gSignOut;
        }
        else
        {
            googleBtn.sprite = gSignIn;
        }
        totalStars.text = StarHandler.StarCount.ToString();
        totalCoins.text = CoinHandler.CoinCount.ToString();
        InvokeRepeating("UpdateText", 2.0f, 2.0f);
        print(GameData.latestVersion + "**************" + PlayerPrefs.GetFloat("versionNum"));
        if (GameData.latestVersion != PlayerPrefs.GetString("versionNum") && !GameData.updatePopupShown)
        {
            GameData.updatePopupShown = true;
            updatePopup.SetActive(true);
            GAHelper.LogEvent("Update popup - Shown", "Tap");
        }
        UnityEngine.Debug.Log("GameData.isShowingLocationPermission:" + GameData.isShowingLocationPermission);
        if (GameData.isShowingLocationPermission)
        {
            print("Haila");
            AskLocationPermission();
            GameData.isShowingLocationPermission = false;
        }
        int ptr = 0;
        if (PlayerPrefs.HasKey("LastThemeNum"))
        {
            ptr = PlayerPrefs.GetInt("LastThemeNum");
            yPos = GameData.themeSelectionPos[ptr - 1];
        }

        print("THEMMMMMMMMMMMMMMMMMMMMMMMMMM" + ptr);
        print("yPos::::::" + yPos);
        GameObject.Find("GridViewContainer").GetComponent<RectTransform>().localPosition = new Vector3(0, yPos, 0);
    }
    public void ClosePermission() //close permission popup
    {
        permissionPopup.SetActive(false);
        Application.LoadLevel("ThemeSelection");

    }

    public void RequestPermission()
    {
        permissionPopup.SetActive(false);
        Application.LoadLevel("ThemeSelection");
        ShowNativePermissionPopup();
    }
    public void ShowNativePermissionPopup()
    {


        print("ShowNativePermissionPopup********************");

        Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.RECORD_AUDIO" }, 575757);
    }

    void AskLocationPermission()
    {
        GameData.isShowingLocationPermission = true;
        string[] str = new string[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.RECORD_AUDIO" };
        Debug.Log("Location Rationale: " + Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(str[0]));
        GAHelper.LogEvent ("Ad Permission - Popup", "Ad Permission Popup Shown");
        if (!Prime31.EtceteraAndroid.checkSelfPermission(str[0]) && GameData.askLocationPermission == false && !Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(str[0]))
        {

            GameData.askLocationPermission = true;
            permissionPopup.SetActive(true);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(str[0]) && GameData.askLocationPermission == true && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(str[0]))
        {
            permissionPopup.SetActive(true);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(str[0]) && GameData.askLocationPermission == false && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(str[0]))
        {
            permissionPopup.SetActive(true);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(str[0]) && GameData.askLocationPermission == true && !Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(str[0]))
        {
            permissionPopup.SetActive(true);
        }
    }

    public void purchaseGetAll1()
    {
		if(EventHandler.NetworkAvailable (true))
		{
			ThemeLockedPopup.SetActive (false);
			themeNotUnlockable.SetActive (false);
			sequenceUnlockable.SetActive (false);
			int viviTheme = LevelData.themeNumber;
			
			GAHelper.LogEvent ("Get Pay to Unlock", "Source", GameData.themeNames[viviTheme-1], 1);
            if (GameData.isBillingSupported)
            {
                StoreUI.BuyItemGeneric((int)GameData.PROD_TYPE.getFreeCoins);
            }
            else
            {
#if UNITY_ANDROID
                Prime31.EtceteraAndroid.showAlert("NO ACCOUNT CONFIGURED", "PLEASE LOGIN INTO YOUR GOOGLE ACCOUNT AND TRY AGAIN LATER.", "OK");
#endif
            }
			
		}
    }

    public void purchaseGetAll()
    {
		if(EventHandler.NetworkAvailable (true))
		{
			GAHelper.LogEvent ("Get - Get All", "Tap");
            if (GameData.isBillingSupported)
            {

                StoreUI.BuyItemGeneric((int)GameData.PROD_TYPE.getFreeCoins);
            }
            else
            {
#if UNITY_ANDROID
                Prime31.EtceteraAndroid.showAlert("NO ACCOUNT CONFIGURED", "PLEASE LOGIN INTO YOUR GOOGLE ACCOUNT AND TRY AGAIN LATER.", "OK");
#endif
            }
        }
    }

    public void rateUs()
    {
		if(EventHandler.NetworkAvailable (true))
		{
			GAHelper.LogEvent ("Rate to Unlock - Theme", "Source", themeName, 1);
			rateBtn.SetActive(false);
			purchaseBtn1.SetActive(true);
			EventHandler.RateUs();
			PlayerPrefs.SetInt("freecoinsview", 1);
			CoinHandler.CoinCount += GameData.rate_us_coins;
			int viviThemeNumber = LevelData.themeNumber;
			bool found = false;
			int[] tempArr = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
			for(int i = 0; i < tempArr.Length;i++)
			{
				if(viviThemeNumber == tempArr[i])
				{
					found = true;
				}
			}
			if(!found)
			{
				
				int[] newArray1 = new int[tempArr.Length+1];
				for (int i = 0; i < tempArr.Length; i++) {
					newArray1[i] = tempArr[i];
				}
				newArray1[newArray1.Length-1] = viviThemeNumber;
				PlayerPrefsX.SetIntArray("ThemeOrder",newArray1);
				tempArr = newArray1;
				
			}
			ThemeLockedPopup.SetActive(false);
		}
    }

    public void handleStoryScreen()
    {
        themes.alpha = 0;
        freecoins.SetActive(false);
        coinPatch.SetActive(false);
        starPatch.SetActive(false);
        TitleText.gameObject.SetActive(false);
        bottomPanel.SetActive(false);
        OpenPopup(judgeScreen);
    }

    void UpdateText()
    {
        totalCoins.text = CoinHandler.CoinCount.ToString();
    }

    void Update()
    {
        if (feedback.activeSelf || ThemeLockedPopup.activeSelf || storyScreen.activeSelf || judgeScreen.activeSelf || optionMenu.activeSelf || GameData.storeSource == "Style Shop" || TapFrom == "Free Coins" || TapFrom == "Theme Selection")
        {
            return;
        }
        
        if (PlayerPrefs.GetInt("GotAll", 0) == 1 || PlayerPrefs.GetInt("AdsRemoved", 0) == 1)
        {
            if (!exitPopUp.activeSelf)
            {
                string bannerId = DeviceSize.isPhone() ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
                MoPub.destroyBanner(bannerId);
                MoPubHelper.hideBanner(bannerId);
            }

        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Debug.Log("exitPopUp.activeSelf:" + exitPopUp.activeSelf);
            if (exitPopUp.activeSelf)
            {
                string bannerId = DeviceSize.isPhone() ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
                MoPub.destroyBanner(bannerId);
                if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && !bannerCreated)
                {
                    MoPubHelper.createBanner(GameData.bannerID);
                    MoPubHelper.hideBanner(bannerId);
                    bannerCreated = true;
                }
                exitPopUp.SetActive(false);
            }
            else
            {
				if (EventHandler.NetworkAvailable (false) && PlayerPrefs.GetInt ("AdsRemoved", 0) == 0) {
					bannerCreated = false;
					MoPubHelper.CreateExitBanner ();
                    string bannerId = DeviceSize.isPhone() ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
                    
					MoPubHelper.showBanner (bannerId);
					
				} 
				else {
					defaultAd.gameObject.SetActive (true);
				}

                exitPopUp.SetActive(true);
               

            }

            return;
        }
        switch (myCurrentAngle)
        {

            case 1:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP6";
                themeName = GameData.themeNames[6];
                break;
            case 2:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP6";

                themeName = GameData.themeNames[5];
                break;
            case 3:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP5";

                themeName = GameData.themeNames[4];
                break;
            case 4:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP4";

                themeName = GameData.themeNames[3];
                break;
            case 5:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP3";

                themeName = GameData.themeNames[2];
                break;
            case 6:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP2";

                themeName = GameData.themeNames[1];
                break;
            case 7:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP8";

                themeName = GameData.themeNames[7];
                break;
            case 8:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP6";
                
                themeName = GameData.themeNames[8];
                break;
            case 9:
                themeDescription.GetComponent<TextLocalize>().key = "UNLOCK_POPUP6";
                
                themeName = GameData.themeNames[9];
                break;
        }
        if (!exitPopUp.activeSelf)
        {
            string bannerId = DeviceSize.isPhone() ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab;
            MoPubHelper.hideBanner(bannerId);
        }
    }

    public void CloseGame(GameObject popup)
    {
        Application.Quit();
    }

    public void updateGame()
    {
        print("updateGame&&&&&&&&&&&&&&&&&&&&&&&&");
        GAHelper.LogEvent("Update popup - Update","Tap");
        if (EventHandler.NetworkAvailable(true))
            Application.OpenURL(GameData.UpdateGameUrl);
    }

    public void closeUpdatePop()
    {
        print("closeUpdatePop&&&&&&&&&&&&&&&&&&&&&&&&");
        GAHelper.LogEvent("Update popup - Close","Tap");
        updatePopup.SetActive(false);
    }

    public void DeletePrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    public void navigateToGame()
    {
        if (EventHandler.NetworkAvailable(true))
            Application.OpenURL("market://details?id=example.fashiondesigner");
    }

    public void OpenPopup(GameObject popup)
    {
        storyScreen.SetActive(false);
        popup.SetActive(true);
        Debug.Log("POPPPPPPPPPPPPPPP");
        GAHelper.LogEvent("Open Options","Tap");
        GameData.rateAchSource = "Options Menu";
        optionMenu = popup;
        if (GameServicesHelper.isAuthenticated() || PlayerPrefs.GetInt("gsignin") == 1)
        {
            googleBtn.sprite = gSignOut;
        }
        else
        {
            googleBtn.sprite = gSignIn;
        }
    }

    public void GoogleSign()
    {
    }

    public void Feedback()
    {
        GAHelper.LogEvent("Next Theme?","Tap");

		feedback.SetActive (true);
     
    }

    public void textChange()
    {
        UnityEngine.Debug.Log("textChange");
    }

    public void endEdit()
    {
        UnityEngine.Debug.Log("endEdit");
    }

    void authenticationFailed(string error)
    {
        if (error.Contains("SERVICE_VERSION_UPDATE_REQUIRED"))
        {
            Prime31.EtceteraAndroid.showAlert("Update Now!", "Please update Google Play Services", "UPDATE");
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent += askforupdate;
        }
        Prime31.GPGManager.authenticationFailedEvent -= authenticationFailed;
    }

    void askforupdate(string text)
    {
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= askforupdate;
        Application.OpenURL("market://details?id=com.google.android.gms");
    }

    void HandleauthenticationSucceededEvent(string obj)
    {

        PlayerPrefs.SetInt("gsignin", 1);
        Debug.Log("entereed in event successfull swapd image");
        Prime31.GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
    }


    public void showJudgeScreen(GameObject popup)
    {
        if (popup.name == "StoryIntro")
        {
            GAHelper.LogEvent("Story Screen","Tap");
        }
        judgeScreen.SetActive(true);
        storyScreen.SetActive(false);
    }

    public void ClosePopup(GameObject popup)
    {


        popup.GetComponent<Animator>().Play("StorePanelOut");

        StartCoroutine(closePopupLate(popup));

        storyScreen.SetActive(false);
        judgeScreen.SetActive(false);
        themes.alpha = 1;

        bottomPanel.SetActive(true);

        if (!PlayerPrefs.HasKey("freecoinsview"))
            freecoins.SetActive(true);
        else
            freecoins.SetActive(false);
        freecoins.SetActive(false);
        coinPatch.SetActive(true);
        starPatch.SetActive(true);
        TitleText.gameObject.SetActive(true);
        if (popup.name == "JudgeIntro")
        {
        }
        else if (popup.name == "ThemeLockedPopup")
        {
            int viviTheme = LevelData.themeNumber;
            GAHelper.LogEvent("Unlock " + GameData.themeNames[viviTheme-1] + " - No","Tap");
            print("GA::::::::::::::::::::::::Unlock "+GameData.themeNames[viviTheme-1]);
        }
        if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && !bannerCreated)
            {
                bannerCreated = true;
                MoPubHelper.createBanner(GameData.bannerID);
            }
    }

    IEnumerator closePopupLate(GameObject popup)
    {
        yield return new WaitForSeconds(0.4f);
        popup.SetActive(false);

    }

    public void ChooseTheme(int n)
    {
        if (!Rotator.beingSwiped)
        {
            PlayerPrefs.SetFloat("LastThemePlayed", GameObject.Find("GridViewContainer").GetComponent<RectTransform>().localPosition.y);
            LevelData.themeNumber = n;
            PlayerPrefs.SetInt("LastThemeNum", n);
            if (n != 0)
            {
                GAHelper.LogEvent("Select Theme - " + GameData.themeNames[n-1],"Tap");
            }
            int[] tempThemeArr = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
            bool found = false;
            for (int i = 0; i < tempThemeArr.Length; i++)
            {
                if (LevelData.themeNumber == tempThemeArr[i])
                {
                    found = true;
                }
            }
            for (int j = 0; j < GameData.themeUnlockFlow.Length; j++)
            {
                for (int i = 0; i < tempThemeArr.Length; i++)
                {
                    if (tempThemeArr[i] == GameData.themeUnlockFlow[j])
                    {
                        GameData.unlockedThemes[j] = true;
                    }
                }
            }
            if (!found)
            {
                Sprite sprite = (Sprite)Resources.Load("JudgeIcon/description-" + LevelData.themeNumber, typeof(Sprite));
                judgeIcon.sprite = sprite;
                if (LevelData.themeNumber == GameData.themeUnlockFlow[tempThemeArr.Length] && GameData.costProgression[tempThemeArr.Length] > 0)
                {
                    if (StarHandler.StarCount >= GameData.costProgression[tempThemeArr.Length])
                    {
                        UnityEngine.Debug.Log("unlockedStuff**********");
                        unlockAndRun();
                    }
                    else
                    {
                        ThemeLockedPopup.SetActive(true);
                        themeUnlockable.SetActive(false);
                        themeNotUnlockable.SetActive(true);
                        sequenceUnlockable.SetActive(false);
                        
                        GAHelper.LogEvent ("Not enough stars to unlock - "+GameData.themeNames[n-1],"Tap");

                        themeLockedStarsNeededText.text = GameData.costProgression[tempThemeArr.Length].ToString();
                    }
                    Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&" + PlayerPrefs.HasKey("freecoinsview"));
                
                    purchaseBtn1.SetActive(true);
                    rateBtn.SetActive(false);
                }
                else
                {
                    ThemeLockedPopup.SetActive(true);
                    themeUnlockable.SetActive(false);
                    themeNotUnlockable.SetActive(false);
                    sequenceUnlockable.SetActive(true);
                }
            }
            else
            {
                UnityEngine.Debug.Log("TimeScale2: " + Time.timeScale);
                StartCoroutine(delayedLoader("LevelSelection"));
            }
            
        }
    }
    
    public void unlockAndRun()
    {
        int viviTheme = LevelData.themeNumber;
        GAHelper.LogEvent("Unlock " + GameData.themeNames[viviTheme-1] + " - Yes", "Properties", "Meeting Star Requirement", 1);
        GAHelper.LogEvent("Unlock " + GameData.themeNames[viviTheme-1] + " - Yes", "Number of Gameplays", PlayerPrefs.GetInt("Gameplays").ToString(), 1);
        int[] tempArr = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
        bool found = false;
        GAHelper.LogEvent("Theme Unlocked - " + tempArr.Length, "Theme Name", GameData.themeNames[viviTheme-1], 1);
        for (int i = 0; i < tempArr.Length; i++)
        {
            if (LevelData.themeNumber == tempArr[i])
            {
                found = true;
            }
        }
        if (!found)
        {
            int[] newArray1 = new int[tempArr.Length + 1];
            UnityEngine.Debug.Log("newArray:" + newArray1 + "USSSSSSSSS:" + newArray1.Length);
            for (var i = 0; i < tempArr.Length; i++)
            {
                newArray1[i] = tempArr[i];
            }
            GAHelper.LogEvent("Unlock " + GameData.themeNames[LevelData.themeNumber-1],"Tap");
            newArray1[newArray1.Length - 1] = LevelData.themeNumber;
            PlayerPrefsX.SetIntArray("ThemeOrder", newArray1);
            tempArr = newArray1;
        }
        if (tempArr.Length == 10 && PlayerPrefs.GetInt("Fashion Universe!", 0) == 0)
        {
            PlayerPrefs.SetInt("Fashion Universe!", 1);
			PlayServiceHelper.instance.reportAchivement("YOUR_ACHIEVEMENT_ID_FASHION_UNIVERSE");
			if (PlayerPrefs.GetInt("Rapid-Fire Fashion!", 0) == 0)
			{
				PlayerPrefs.SetInt("Rapid-Fire Fashion!", 1);
				Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_RAPID_FIRE_FASHION", true);
			}
			if (PlayerPrefs.GetInt("All the Advantages!", 0) == 0)
			{
				Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_THE_ADVANTAGES", true);
				PlayerPrefs.SetInt("All the Advantages!", 1);
			}
			if (PlayerPrefs.GetInt("Choice Couture!", 0) == 0)
			{
				PlayerPrefs.SetInt("Choice Couture!", 1);
				PlayServiceHelper.instance.reportAchivement("YOUR_ACHIEVEMENT_ID_CHOICE_COUTURE");
			}
			if (PlayerPrefs.GetInt("Style Whizkid!", 0) == 0)
			{
				Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_STYLE_WHIZKID", true);
				PlayerPrefs.SetInt("Style Whizkid!", 1);
			}
        }

        StartCoroutine(delayedLoader("LevelSelection"));

    }
	IEnumerator delayedLoader(string level)
	{
		
		yield return new WaitForSeconds(0.2f);
        Application.LoadLevel(level);
		
	}
    public void Store(int n)
    {
            if (n == 1)
            {
                GameData.storeSource = "Theme Selection";
                TapFrom = "Theme Selection";
            }
            else if (n == 2)
            {
                GameData.storeSource = "Style Shop";
            }
            else if (n == 3)
            {
                GameData.storeSource = "Theme Selection";
                TapFrom = "Free Coins";
        }
        Application.LoadLevelAdditive("Store");

    }

    public void Tutorial()
    {
        LevelData.themeNumber = 1;
        LevelData.levelNumber = 1;
        LevelData.fromTutorial = true;
        LevelData.SetLevelConstants(1);
        GAHelper.LogEvent("Tutorial", "Tap");
        Application.LoadLevel("Gameplay");
    }

    IEnumerator levelFadeOut()
    {
        while (themes.alpha > 0)
        {
            themes.alpha -= 0.2f;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void RateUs()
    {
        EventHandler.RateUs();
    }

    public void MoreGames()
    {
        EventHandler.MoreGames();
    }

    public void Achievements()
    {
        EventHandler.Achievements();
        Prime31.GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent += authenticationFailed;
    }

    public void PP()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameData.NetworkAvailable(true);
            return;
        }

        Application.OpenURL("http://www.publisher.example/corporate/privacy-policy-mobile.asp");
    }
}
