using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Globalization;
using System;
using UnityEngine.SceneManagement;

using System;
public class MainMenuScript : MonoBehaviour
{
    public ModeSceneImageHandler modeSceneImageHandler;
    public static bool doOpenStyleDiary = false;
    public static bool doOpenStyleEvent = false;
    public static bool doOpenVoting = false;
    public static bool doOpenWinner = false;
    public static bool fromIngame = false; 
    
    public GameObject IAPUpsellYOYO;
    public GameObject offlinePlayPanel;
    public GameObject mainMenuPanel;
    public GameObject permissionPopup;
    public GameObject offlinePlayTutorialPanel;
    public Text totalCoinMainMenu;
    public Text totalCoinsEvents;
    public GameObject firstTimePopUp;
    public GameObject contentHolderStyleDiary;
    public GameObject eventButtonPrefab;
    public GameObject styleButtonPrefab;
    public GameObject voteButtonPrefab;
    public GameObject winnerButtonPrefab;
    public Text headTxt;
    public GameObject leftArrowSD;
    public GameObject rightArrowSD;
    public static MainMenuScript instance;
    public TextAsset offlineEventXML;
    public TextAsset onlineEventXML;
    public GameObject updatePanel;
    public int totalReward = 0;
    public int currentStyleDiaryPage = 0;
    public GameObject btnOffline;
    public GameObject btnOnline;
    public GameObject btnVote;
    public GameObject btnWinner;
    public GameObject offlineLockpatch;
    public GameObject offlineUnlockpatch;
    public GameObject onlineLockpatch;
    public GameObject onlineUnlockpatch;
    public GameObject voteLockPatch;
    public GameObject voteUnlockPatch;
    public GameObject winLockPatch;
    public GameObject winUnlockPatch;
    public int xmlNodeCount = 0;
    public List<GameObject> eventsList = new List<GameObject>();
    public bool HasAskedForPermission = false;
    private string locationPermission = "android.permission.ACCESS_COARSE_LOCATION";
    public static int coinAmount;
    public string myText = "";
    public static bool styleDiaryClicked = false;
    public static bool styleEventClicked = false;
    public Image playServicesButton;
    public Sprite androidPlayServicesSprite;
    public Sprite androidPlayServicesSpriteSettings;
    public Sprite iosGameCenterSprite;
    public GameObject oopsPanel;
    public RawImage upsellYOYORawImage;
    public Image googlePlayerImage;
    public Image googlePlayerDiaryImage;
    public PrivacyPolicyScript privacyPolicy;
    private float tempPosition;
    private Vector2 newOffsetMin;
    private Vector2 newOffsetMax;
    public static int MainMenuScreenNum = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (RALVENIXGameConstants.MainmenuPosition[0] == "multiplayer")
        {
            RALVENIXGameConstants.MultiPlayerPos = 1;
            RALVENIXGameConstants.SinglePlayerPos = 2;
        }
        else
        {
            RALVENIXGameConstants.MultiPlayerPos = 2;
            RALVENIXGameConstants.SinglePlayerPos = 1;
        }
        
        showPlayerImage();
        if (UserPrefs.isFirstRun())
        {
            UserPrefs.setFirstRunFalse();
            RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.IngameCoin;
            checkForTutorial();
        }
        totalCoinsEvents.text = totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        if (RALVENIXGameConstants.multiplayerUnlock == 0)
        {
            RALVENIXGameConstants.multiPlayerUnlocked = true;
            if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1)
            {
                RALVENIXGameConstants.winnerUnlocked = true;
            }
        }

        if (RALVENIXGameConstants.SinglePlayeUnlock == 0)
        {
            RALVENIXGameConstants.SinglePlayerUnlocked = true;
        }

        if (RALVENIXGameConstants.votingUnlock == 0)
        {
            RALVENIXGameConstants.votingUnlocked = true;
        }

        if (RALVENIXGameConstants.winnerUnlock == 0 && RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 0)
        {
            RALVENIXGameConstants.winnerUnlocked = true;
        }

        if (RALVENIXGameConstants.isShowingLocationPermission)
        {
            AskLocationPermission();
            RALVENIXGameConstants.isShowingLocationPermission = false;
        }

        // Coordinate arrangment
        checkModePosition();
        checkForUnlock();
        //Check for upsell call
        if (!PromotionsManager.showUpsellPopUp)
        {            
            if ( ! (permissionPopup.activeSelf && privacyPolicy.ralvenixPrivacyPopup))
            {                
                if (RALVENIXGameConstants.sessionCount >1 && PromotionsManager.FirebaseShowUpsellYOYO == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded)
                {
                    PromotionsManager.showUpsellPopUp = true;
                    GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "auto");
                    PromotionsManager.isUpsellPopup = true;
                    GameMethods.loadAdditive("PromotionPopUp");
                }
            }
        }
        if (RALVENIXGameConstants.clickedOnVoteOtherEvent)
        {
            MainMenuScreenNum = 3;
            OnlineEventsListsManager.screenNumber = 2;
            doOpenWinner = doOpenVoting = doOpenStyleEvent = doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
            RALVENIXGameConstants.showVoteWinPanel = false;
            GameMethods.loadAdditive("Loading");
        }
        else if (RALVENIXGameConstants.clickedOnWinners)
        {
            MainMenuScreenNum = 4;
            OnlineEventsListsManager.screenNumber = 3;
            RALVENIXGameConstants.showVoteWinPanel = false;
            GameMethods.loadAdditive("Loading");
            doOpenWinner = doOpenVoting = doOpenStyleEvent = doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
        }
        else if (RALVENIXGameConstants.clickedOnStyleEvent || doOpenStyleEvent)
        {
            RALVENIXGameConstants.showVoteWinPanel = false;
            doOpenWinner = doOpenVoting = doOpenStyleEvent = doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
            onClickOnlineEvents();
        }
        else if (RALVENIXGameConstants.clickedOnStyleDiary || doOpenStyleDiary)
        {
            doOpenWinner = doOpenVoting = doOpenStyleEvent = doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
            RALVENIXGameConstants.clickedOnStyleDiary = false;
            onClickStyleDiary();
        }
        else if (!permissionPopup.activeSelf)
        {
            checkAssetAvailable();
        }
        ChangePlayServicesImage();
        if (RALVENIXGameConstants.sessionCount % (RALVENIXGameConstants.PopupSessionCount + 1) == 0 && RALVENIXGameConstants.showUnlockPopup == 1 && RALVENIXGameConstants.multiPlayerUnlocked == false && RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock)
        {            
            GameMethods.loadAdditive("PopUp", "fireabasePromotion");
        }

        

        handleUpsellPopup();

        if (RALVENIXGameConstants.showNoContestAlertForUpdate)
        {
            RALVENIXGameConstants.showNoContestAlertForUpdate = false;
            GameMethods.loadAdditive("PopUp", "needNetwork");
        }
        AssetDownloadHelper.instance.PauseQueue(false);
    }


    public void checkModePosition()
    {
        if (RALVENIXGameConstants.MainmenuPosition[0] == "multiplayer")
        {
            RALVENIXGameConstants.multiPlayerUnlocked = true;
            btnOnline.transform.SetSiblingIndex(0);
            btnOffline.transform.SetSiblingIndex(1); 
            btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 82);
            btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, -251);
            modeSceneImageHandler.FlipImage(true);
        }
        else
        {
            RALVENIXGameConstants.SinglePlayerUnlocked = true;
            btnOnline.transform.SetSiblingIndex(1);
            btnOffline.transform.SetSiblingIndex(0);
            btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, -251);
            btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 82);

            modeSceneImageHandler.FlipImage(false);
        }
    }

    

    //IAP UpsellYOYO
    public void handleUpsellPopup()
    {
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            if (PromotionsManager.FirebaseShowUpsellYOYO == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded)
            {
                IAPUpsellYOYO.SetActive(true);
                string path = Application.persistentDataPath + "/upsellYoYoImg_1.upsell";
                try
                {
                    if (File.Exists(path))
                    {
                        var bytes = File.ReadAllBytes(Application.persistentDataPath + "/upsellYoYoImg_1.upsell");
                        var texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                        texture.LoadImage(bytes);
                        upsellYOYORawImage.texture = texture;
                        upsellYOYORawImage.SetNativeSize();
                        IAPUpsellYOYO.SetActive(true);
                    }
                    else
                    {
                        IAPUpsellYOYO.SetActive(false);
                    }
                }
                catch
                {
                    IAPUpsellYOYO.SetActive(false);
                }

            }
            else
            {
                IAPUpsellYOYO.SetActive(false);
            }
        }
        else
        {
            IAPUpsellYOYO.SetActive(false);
        }
    }   

    public void openUpsellPopup()
    {
        GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "float_button");
        PromotionsManager.isUpsellPopup = true;        
        RALVENIXGameConstants.isFloating = true;
        GameMethods.loadAdditive("PromotionPopUp");
    }
    // Use this for initialization
    void Start()
    {
        OnlineAPIHelper.instance.getVoteWinnerListData();
        totalCoinsEvents.text = totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        SoundManager.Instance.GetComponent<AudioSource>().loop = true;
        SoundManager.PlaySound(GameSounds.title);
        checkForUnlock();
        if (!permissionPopup.activeSelf)
        {
            checkUpdateAlert();
            getWinners();
        }
    }

    void ChangePlayServicesImage()
    {
        playServicesButton.sprite = androidPlayServicesSprite;
    }

    public void checkForTutorial()
    {
    }

    public void getWinners()
    {
        if (myText == "")
        {
            OnlineAPIHelper.instance.getWins();
        }
    }

    public void showSetting()
    {
        GameMethods.loadAdditive("Settings");
    }

    public void ShowWonEventList()
    {
        instance.makeResultXml("WonEvents.txt");
        if (GameDatas.instance.resultXML.Count > 0)
        {
            GameMethods.loadAdditive("PopUp", "winnersList");
        }
    }

    public void showAchievements()
    {
        GAHelper.LogEvent("Achievements", "Tap");
        GooglePlus.AchievementDashboard();
    }

    public void checkForUnlock()
    {
        if (RALVENIXGameConstants.unlockAllMode)
        {
            onlineLockpatch.SetActive(false);
            voteLockPatch.SetActive(false);
            winLockPatch.SetActive(false);

            onlineUnlockpatch.SetActive(true);
            voteUnlockPatch.SetActive(true);
            winUnlockPatch.SetActive(true);
        }
        if (RALVENIXGameConstants.multiPlayerUnlocked)
        {
            onlineLockpatch.SetActive(false);
            onlineUnlockpatch.SetActive(true); 
        }
        if (RALVENIXGameConstants.SinglePlayerUnlocked)
        {
            offlineLockpatch.SetActive(false);
            offlineUnlockpatch.SetActive(true);
        }
        if (RALVENIXGameConstants.votingUnlocked)
        {
            voteLockPatch.SetActive(false);
            voteUnlockPatch.SetActive(true);
        }
        if (RALVENIXGameConstants.winnerUnlocked)
        {
            winLockPatch.SetActive(false);
            winUnlockPatch.SetActive(true);
        }
        totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    public void onClickSettingBtn()
    {
        GAHelper.LogEvent("Open Settings", "Tap");
        GAHelper.LogFireBaseEvent("open_setting", "1", "1");
        GameMethods.loadAdditive("Settings");
    }
    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        if (offlinePlayPanel.activeSelf == true)
        { GAHelper.LogFireBaseEvent("open_profile", "source", "sd_levelselect_screen"); }
        else
        { GAHelper.LogFireBaseEvent("open_profile", "source", "home_ screen");}
        
        GameMethods.loadAdditive("Loading");
    }

    public void checkUpdateAlert()
    {
        if (RALVENIXGameConstants.UpdateAlertShown == false && RALVENIXGameConstants.UpdateAlertCount < 3)
        {
            RALVENIXGameConstants.UpdateAlertShown = true;
            float CurrentVersion = 2.6f;
            float parsedVersion;
            bool versionParsed = float.TryParse(Application.version, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedVersion);
            if (versionParsed)
            {
                CurrentVersion = parsedVersion;
            }
            if (CurrentVersion < RALVENIXGameConstants.latest_version)
            {
                RALVENIXGameConstants.UpdateAlertCount++;
                updatePanel.SetActive(true);
                GAHelper.LogEvent("Update popup - Shown", "Tap");
            }
            else
            {
                RALVENIXGameConstants.UpdateAlertCount = 0;
            }
        }
    }

    public void checkAssetAvailable()
    {
        if (!AssetDownloadHelper.assetsDownloaded)
        {
            GameMethods.loadAdditive("PopUp", "newContentAlert");
        }
    }

    public void onUpdateButtonClick()
    {
        GAHelper.LogEvent("Update popup - Update", "Tap");
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
#if UNITY_ANDROID
            Application.OpenURL(RALVENIXGameConstants.UpdateUrl);
#elif UNITY_IPHONE
            Application.OpenURL(RALVENIXGameConstants.UpdateiOSUrl);
#endif
        }

    }

    public void hideSettingsMenu()
    {
        GameMethods.unloadAdditive("Settings");
    }

    public void hideUpdateAlert()
    {
        GAHelper.LogEvent("Update popup - Close", "Tap");
    }

    public void hideVoteWinList()
    {
    }

    void addButtonToOnlineContest()
    {
        ScrollerClass.instance.alignButtons(contentHolderStyleDiary, styleButtonPrefab, GameDatas.instance.xmls.Count, "styleEvent");
    }

    void addButtonToStyleDiary()
    {
        ScrollerClass.instance.alignButtons(contentHolderStyleDiary, eventButtonPrefab, 100, "styleDiary");
    }

    void Update()
    {
    }

    public void onClickStyleDiary()
    {
        try
        {
            Resources.UnloadUnusedAssets();
            checkForUnlock();
            if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.SinglePlayerUnlocked)
            {
                Debug.LogError("Its coming here...");
                processTheXml();
                if (!fromIngame)
                {
                    GAHelper.LogEvent("Select - SD", "Tap");

                    GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked");
                    GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary");
                    GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.SinglePlayerPos);
                }
                else
                {
                    fromIngame = false;
                }
                GameDatas.instance.onlineContest = false;
                GameMethods.changeScene("OfflineEventsLists", "MainMenu", "Scene");
            }
            else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.SinglePlayeUnlock)
            {
                coinAmount = RALVENIXGameConstants.SinglePlayeUnlock;
                GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary");
                GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.SinglePlayerPos);
                GAHelper.LogEvent("Select - SD Locked", "Tap");
                GameMethods.loadAdditive("PopUp", "unlockStyleDiary");
            }
            else
            {
                GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary");
                GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.SinglePlayerPos);
                coinAmount = RALVENIXGameConstants.SinglePlayeUnlock;
                styleDiaryClicked = true;
                GameMethods.unloadAdditive("PopUp");
                GameMethods.loadAdditive("PopUp", "notEnoughCoin");
            }
        }
        catch
        {
        }
    }

    public void displayOopsPanel()
    {
        oopsPanel.SetActive(true);
    }

    public void hideOopsPanel()
    {
        oopsPanel.SetActive(false);
        addButtonToStyleDiary();
    }

    public void onClickVote()
    {
        Resources.UnloadUnusedAssets();
        RALVENIXGameConstants.pageNum = 1;
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.votingUnlocked)
            {
                MainMenuScreenNum = 3;
                OnlineEventsListsManager.screenNumber = 2;
                GameMethods.loadAdditive("Loading");
            }
            else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock)
            {
                GAHelper.LogEvent("Select - VFD Locked", "Tap");
                GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                GAHelper.LogFireBaseEvent("select_content", "item_id", "vote");
                GameMethods.loadAdditive("PopUp", "unlockVote");
            }
            else
            {
                coinAmount = RALVENIXGameConstants.votingUnlock;
                styleEventClicked = false;
                GameMethods.unloadAdditive("PopUp");
                GameMethods.loadAdditive("PopUp", "notEnoughCoin");
            }
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
            GAHelper.LogEvent("Select - VFD", "Property", "No Internet Connection Pop", 1);
            GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet");
            GAHelper.LogFireBaseEvent("select_content", "item_id", "vote");
        }
    }

    public void handleHeaderText(string val)
    {
        myText = val;
    }

    public void onClickWin()
    {
        Resources.UnloadUnusedAssets();
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.winnerUnlocked)
            {
                MainMenuScreenNum = 4;
                OnlineEventsListsManager.screenNumber = 3;
                GameMethods.loadAdditive("Loading");
            }
            else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.winnerUnlock)
            {
                GAHelper.LogEvent("Select - SW Locked", "Tap");
                GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                GAHelper.LogFireBaseEvent("select_content", "item_id", "winner");
                GameMethods.loadAdditive("PopUp", "unlockWinner");
            }
            else
            {
                coinAmount = RALVENIXGameConstants.winnerUnlock;
                styleEventClicked = false;
                GameMethods.unloadAdditive("PopUp");
                GameMethods.loadAdditive("PopUp", "notEnoughCoin");
            }
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
            GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet");
            GAHelper.LogFireBaseEvent("select_content", "item_id", "winner");
            GAHelper.LogEvent("Select - SW", "Property", "No Internet Connection Pop", 1);
        }
    }

    public void showVoteEventList()
    {
        makeOnlineXml("VotingDetails.txt");
        if (xmlNodeCount > 0)
        {
            addVoteEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }
    }

    public void showVotingScene()
    {
        instance.makeOnlineXml("VotingImgDetails.txt");
        if (xmlNodeCount > 0)
        {
            GameMethods.changeScene("Voting", "MainMenu", "Scene");
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
        }
    }

    public void showLeaderBoard()
    {
        GameMethods.changeScene("Winner", "MainMenu", "Scene");
    }

    public void addVoteEvents()
    {
        ScrollerClass.instance.alignButtons(contentHolderStyleDiary, voteButtonPrefab, GameDatas.instance.xmls.Count, "voting");
    }

    public void showPastEventList()
    {
        makeOnlineXml("WinnerDetails.txt");
        if (xmlNodeCount > 0)
        {
            addPastEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
    }

    public void addPastEvents()
    {
        ScrollerClass.instance.alignButtons(contentHolderStyleDiary, winnerButtonPrefab, GameDatas.instance.xmls.Count, "winner");
    }

    public void onClickOnlineEvents()
    {
        try
        {
            Resources.UnloadUnusedAssets();
            checkForUnlock();
            GameDatas.instance.recommended = GameDatas.instance.mustHave = new string[] { };
            if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
            {
                if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.multiPlayerUnlocked)
                {
                    processOnlineXml();
                    OnlineEventsListsManager.screenNumber = 1;
                    Debug.Log("RALVENIXGameConstants.DontTriggerEvent:::::::::::::::::::::::::::" + RALVENIXGameConstants.DontTriggerEvent);
                    if (!RALVENIXGameConstants.DontTriggerEvent)
                    {
                        GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked");
                        GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events");
                        GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos);
                    }
                    RALVENIXGameConstants.DontTriggerEvent = false;
                    GameMethods.loadAdditive("Loading");
                }
                else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock)
                {
                    GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                    GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events");
                    GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos);
                    GAHelper.LogEvent("Select - SE Locked", "Tap");
                    coinAmount = RALVENIXGameConstants.multiplayerUnlock;
                    GameMethods.loadAdditive("PopUp", "unlockStyleEvent");
                }
                else
                {
                    GAHelper.LogFireBaseEvent("select_content", "content_type", "locked");
                    GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events");
                    GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos);
                    coinAmount = RALVENIXGameConstants.multiplayerUnlock;
                    styleEventClicked = true;
                    GameMethods.unloadAdditive("PopUp");
                    GameMethods.loadAdditive("PopUp", "notEnoughCoin");
                }
            }
            else
            {
                Debug.LogError("Network Not available");
                GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet");
                GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events");
                GAHelper.LogFireBaseEvent("select_content", "position_no", RALVENIXGameConstants.MultiPlayerPos);
                EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
                GAHelper.LogEvent("Select - SE", "Property", "No Internet Connection Pop", 1);
            }
        }
        catch (System.Exception exe)
        {
            Debug.LogError("Something went wrong : " + exe.Message);
        }
    }

    public void onbackPressed()
    {
        BackButtonScript.instance.backButtonPressed();
    }

    public void getToMainMenuFromOfflinePlay()
    {
        offlinePlayPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }

    public void getToMainMenuFromOnlinePlay()
    {
        mainMenuPanel.SetActive(true);
    }

    public void removeOfflinePLayTutorial()
    {
        offlinePlayTutorialPanel.SetActive(false);
        offlinePlayPanel.SetActive(true);
    }

    public void changePageStyleDiary(bool toRight)
    {    
    }

    public void processTheXml()
    {
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(offlineEventXML.text);
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName("event");

        GameDatas.instance.xmls = nodeList;
    }

    public void processOnlineXml()
    {

        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(onlineEventXML.text);
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName("event");
        GameDatas.instance.OnlineXML = nodeList;

    }

    public void makeResultXml(string fileName)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlNodeCount = 0;

        TextReader sr = new StreamReader(Application.persistentDataPath + "/" + fileName);
        string line;
        string lines = "";
        while ((line = sr.ReadLine()) != null)
        {
            lines = lines + line;
        }
        xmlDoc.LoadXml(lines);
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName("event");
        GameDatas.instance.resultXML = nodeList;
        xmlNodeCount = nodeList.Count;
        sr.Close();
    }

    public void makeOnlineXml(string fileName)
    {

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlNodeCount = 0;

        TextReader sr = new StreamReader(Application.persistentDataPath + "/" + fileName);
        string line;
        string lines = "";
        while ((line = sr.ReadLine()) != null)
        {
            lines = lines + line;
        }
        xmlDoc.LoadXml(lines);
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName("event");
        GameDatas.instance.xmls = nodeList;
        xmlNodeCount = nodeList.Count;
        sr.Close();
    }

    public void openPrivacy()
    {
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
#if UNITY_ANDROID
            Application.OpenURL(RALVENIXGameConstants.PrivacyPolicyUrl);
#elif UNITY_IPHONE
			Application.OpenURL(RALVENIXGameConstants.PrivacyPolicyUrliOS);
#endif
        }
    }

    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store");
    }

    public void openFeedBack()
    {
        GAHelper.LogEvent("Open Feedback", "Setting Screen");
        GameMethods.loadAdditive("PopUp", "feedBack");
    }

    public void AskLocationPermission()
    {
        if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission) && !PlayerPrefs.HasKey("LocationPermissionAsked"))
        {
            PlayerPrefs.SetInt("LocationPermissionAsked", 1);
            HasAskedForPermission = true;
            if (RALVENIXGameConstants.MopubGDPRPopupShown)
            {
                RequestPermission();
            }
            else
            {
                privacyPolicy.showPopup();
            }
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission) && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(locationPermission) && !HasAskedForPermission)
        {            
            HasAskedForPermission = true;
            if (RALVENIXGameConstants.MopubGDPRPopupShown)
            {
                RequestPermission();
            }
            else
            {
                privacyPolicy.showPopup();
            }
        }
        if (!RALVENIXGameConstants.MoPubConsentShown)
        {
            privacyPolicy.showMoPubConsent();
        }
    }

    public void RequestPermission()
    {
        privacyPolicy.ralvenixPrivacyPopup.SetActive(false);
        permissionPopup.SetActive(false);
        ShowNativePermissionPopup();
    }

    public void ShowNativePermissionPopup()
    {
        if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission))
        {
            Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(locationPermission))
        {
            Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
        }
    }

    public void onPermissionPopupClosed()
    {
        onbackPressed();
        checkForTutorial();
    }

    public void onMoreGamesClick()
    {
        GAHelper.LogEvent("More Games", "Tap");
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Application.OpenURL(RALVENIXGameConstants.MoreGamesURL);
        }
    }

    public void onRateUsClick()
    {
        GAHelper.LogEvent("Rate Us", "Tap");
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Application.OpenURL(RALVENIXGameConstants.AppRateURL);
        }
    }

    public void ModifyEventList(GameObject GOB)
    {
        Destroy(GOB);
        ScrollerClass.instance.itemCount--;
        ScrollerClass.instance.rowRectTransform = eventButtonPrefab.GetComponent<RectTransform>();
        float columnWidth = ScrollerClass.instance.containerRectTransform.rect.width / ScrollerClass.instance.columnCount;
        float ratio = columnWidth / ScrollerClass.instance.rowRectTransform.rect.width;
        float scaledCellHeight = ScrollerClass.instance.rowRectTransform.rect.height * ratio;
        if (ScrollerClass.instance.mode == "styleEvent")
        {
            scaledCellHeight = 739f;
        }
        else if (ScrollerClass.instance.mode == "voting")
        {
            scaledCellHeight = 480f;
        }
        int rowCount = ScrollerClass.instance.itemCount / ScrollerClass.instance.columnCount;
        if (ScrollerClass.instance.itemCount % 2 == 1)
        {
            rowCount++;
        }

        float scrollerHeight = scaledCellHeight * rowCount;
        ScrollerClass.instance.containerRectTransform.offsetMin = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -scrollerHeight / 2);
        ScrollerClass.instance.containerRectTransform.offsetMax = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMax.x, scrollerHeight / 2);
        ScrollerClass.instance.containerRectTransform.anchoredPosition = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -637f);
        int row = 0;
        for (int i = 0; i < ScrollerClass.instance.itemCount; i++)
        {
            if (eventsList[i] != null)
            {
                if (i % ScrollerClass.instance.columnCount == 0)
                {
                    row++;
                }
                RectTransform rectTransform = eventsList[i].GetComponent<RectTransform>();

                float x = -ScrollerClass.instance.containerRectTransform.rect.width / 2 + columnWidth * (i % ScrollerClass.instance.columnCount);

                float y = ScrollerClass.instance.containerRectTransform.rect.height / 2 - scaledCellHeight * row;

                rectTransform.offsetMin = new Vector2(x, y);

                x = rectTransform.offsetMin.x + columnWidth;

                y = rectTransform.offsetMin.y + scaledCellHeight;
                rectTransform.offsetMax = new Vector2(x, y);
            }
        }
    }

    public void ModifyVoteEventList(GameObject GOB)
    {
        if (GOB != null)
        {
            Destroy(GOB);
            ScrollerClass.instance.itemCount--;
            ScrollerClass.instance.rowRectTransform = voteButtonPrefab.GetComponent<RectTransform>();
            float columnWidth = ScrollerClass.instance.containerRectTransform.rect.width / ScrollerClass.instance.columnCount;
            float ratio = columnWidth / ScrollerClass.instance.rowRectTransform.rect.width;
            float scaledCellHeight = ScrollerClass.instance.rowRectTransform.rect.height * ratio;
            scaledCellHeight = 600f;
            int rowCount = ScrollerClass.instance.itemCount / ScrollerClass.instance.columnCount;
            if (ScrollerClass.instance.itemCount % 2 == 1)
            {
                rowCount++;
            }

            float scrollerHeight = scaledCellHeight * rowCount;
            ScrollerClass.instance.containerRectTransform.offsetMin = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -scrollerHeight / 2);
            ScrollerClass.instance.containerRectTransform.offsetMax = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMax.x, scrollerHeight / 2);
            ScrollerClass.instance.containerRectTransform.anchoredPosition = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -637f);
            int row = 0;
            for (int i = 0; i < ScrollerClass.instance.itemCount; i++)
            {
                if (eventsList[i] != null)
                {
                    if (i % ScrollerClass.instance.columnCount == 0)
                    {
                        row++;
                    }
                    RectTransform rectTransform = eventsList[i].GetComponent<RectTransform>();

                    float x = -ScrollerClass.instance.containerRectTransform.rect.width / 2 + columnWidth * (i % ScrollerClass.instance.columnCount);
                    float y = ScrollerClass.instance.containerRectTransform.rect.height / 2 - scaledCellHeight * row;

                    rectTransform.offsetMin = new Vector2(x, y);

                    x = rectTransform.offsetMin.x + columnWidth;

                    y = rectTransform.offsetMin.y + scaledCellHeight;
                    rectTransform.offsetMax = new Vector2(x, y);
                }
            }
        }
    }

    public void CheatCoins()
    {
        RALVENIXGameConstants.coinBalance += 100000;
        totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    public void displayOnlineList()
    {
        GameDatas.instance.onlineContest = true;
        makeOnlineXml("onlineDetails.txt");
        if (xmlNodeCount > 0)
        {
            addButtonToOnlineContest();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }

    }

    public void showPlayerImage()
    {


        string[] filename = RALVENIXGameConstants.googlePlayerAvatarUrl.Split('/');

        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + filename[filename.Length - 1]) != null)
        {
            googlePlayerDiaryImage.sprite = googlePlayerImage.sprite = (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + filename[filename.Length - 1]));
        }
    }
}
