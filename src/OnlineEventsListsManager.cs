/*
 * Drives the online events screen. Awake creates 15 pooled, inactive style-event buttons and then
 * opens the screen chosen by the static screenNumber: 1 for style events, 2 for voting, 3 for
 * winners. Each screen loads an XML file from persistent data into GameDatas.instance.xmls through
 * makeOnlineXml. It then builds buttons with ScrollerClass, or shows a popup when the file has no
 * "event" nodes. The style-event list is paged: loadEventDetails keeps a window of up to 10
 * entries between startVal and endVal. Update watches swipes and the scroll position to load the
 * next or previous window, and isLevelLoading blocks a new load until the current one has
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.Networking;
using Firebase.Analytics;


public class OnlineEventsListsManager : MonoBehaviour
{
    /// <summary>
    /// Static, so its value outlives this object and is read once, in Awake.
    /// </summary>
    public static int screenNumber = 1;
    /// <summary>
    /// Reset to 0 at the start of each makeOnlineXml call, and stays 0 when the file cannot be read
    /// or parsed.
    /// </summary>
    public int xmlNodeCount = 0;

    public Vector3 previousYPos = new Vector3(0, 0, 0);
    public Text headOnlineTxt;
    public Text headTxtWinner;
    public Text totalCoinsEvents;
    public Text totalCoinsVoteWin;
    public GameObject contentHolderStyleEvent;
    public GameObject styleButtonPrefab;
    public GameObject onlinePlayPanel;

    public GameObject contentHolderWinner;
    public GameObject voteButtonPrefab;
    public GameObject winnerButtonPrefab;
    public GameObject[] PrefabPool = new GameObject[15];

    public GameObject voteWinnersPanel;
    public RectTransform scrollContent = new RectTransform();
    public string myText;
    public static OnlineEventsListsManager instance;

    /// <summary>
    /// Both flags are cleared on every DisplayScreen call; screen 2 then sets openVote and screen 3
    /// sets openWin.
    /// </summary>
    public static bool openVote, openWin;
    public Image googlePlayerImage;

    public int levelLoadedCounter;
    public ScrollerClass scroll;
    public bool isFirstTimeLoading, isLevelLoading;
    public Vector3 startPosition, currentYPos;
    /// <summary>
    /// Vertical drag measured as press y minus release y; a negative value means the pointer moved
    /// up between press and release.
    /// </summary>
    float swipe = 0;
    /// <summary>
    /// Together with endVal, the current page of entries, with startVal inclusive and endVal
    /// exclusive.
    /// </summary>
    public int startVal = 0;
    public int endVal = 0;

    void Awake()
    {
        instance = this;
        // scrollContent must be taken from contentHolderStyleEvent before the pool loop, because
        // the pooled buttons are parented under it.
        scrollContent = contentHolderStyleEvent.GetComponent<RectTransform>();

        for (int i = 0; i < 15; i++)
        {
            GameObject tempButtonHolder = (GameObject)Instantiate(styleButtonPrefab, scrollContent.transform);
            PrefabPool[i] = tempButtonHolder;
            tempButtonHolder.SetActive(false);
        }


        // The screen is opened only after the pool exists.
        DisplayScreen(screenNumber);

    }
    void Update()
    {
        // Paging stops once levelLoadedCounter reaches the node count. This file never changes
        // levelLoadedCounter.
        if (levelLoadedCounter >= GameDatas.instance.xmls.Count)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            swipe = startPosition.y - Input.mousePosition.y;
        }
        // A page load is considered only on a frame where currentYPos equals its value from the
        // previous frame. This file does not write currentYPos.
        if (currentYPos != previousYPos)
        {
            previousYPos = currentYPos;
        }
        else if (currentYPos == previousYPos)
        {
            if (swipe < 0)
            {
                swipe = 0;
                if (!isLevelLoading)
                {
                    // Each row counts as 670 units. With endVal 10, the next page loads once
                    // anchoredPosition.y reaches 670 * 6 = 4020.
                    if (scrollContent.anchoredPosition.y >= (670 * (endVal - 4)))
                    {
                        isLevelLoading = true;
                        // A zero-delay Invoke runs loadNext later through Unity's invoke mechanism
                        // rather than inside this Update call.
                        Invoke("loadNext", 0);
                    }
                }
            }
            else if (swipe > 0)
            {
                swipe = 0;
                if (!isLevelLoading)
                {
                    // With startVal 10, the previous page loads once anchoredPosition.y is at most
                    // 670 * 12 = 8040.
                    if (scrollContent.anchoredPosition.y <= (670 * (startVal + 2)))
                    {
                        isLevelLoading = true;
                        Invoke("loadPrev", 0);
                    }
                }
            }
        }
    }


    public void loadNext()
    {
        isFirstTimeLoading = false;
        loadEventDetails(1);
    }
    public void loadPrev()
    {
        isFirstTimeLoading = false;
        loadEventDetails(-1);
    }
    void Start()
    {
        showPlayerImage();
        totalCoinsEvents.text = totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString();
    }
    /// <summary>
    /// A negative INDEX steps back 10 entries, a positive INDEX starts at the old endVal plus 10 *
    /// (INDEX - 1), and 0 restarts at 0. For example, with 25 nodes and a window of 10..20, INDEX 1
    /// gives startVal 20 and endVal 30, clamped to 25. INDEX -1 from startVal 20 gives 10..20.
    /// </summary>
    public void loadEventDetails(int INDEX = 0)
    {
        RALVENIXGameConstants.SinglePlayerLevelPool = 10;
        if (INDEX < 0)
        {
            startVal -= RALVENIXGameConstants.SinglePlayerLevelPool;
        }
        else if (INDEX > 0)
        {
            startVal = endVal;
            startVal += RALVENIXGameConstants.SinglePlayerLevelPool * (INDEX - 1);
        }
        else
        {
            startVal = 0;
        }

        if (startVal < 0)
        {
            startVal = 0;
        }
        endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;

        if (endVal >= GameDatas.instance.xmls.Count)
        {
            endVal = GameDatas.instance.xmls.Count;
        }

        scroll.handleStyleDiaryPage(contentHolderStyleEvent, styleButtonPrefab, startVal, endVal);
        // Clearing the flag after the range is handed to the scroller lets Update trigger the next
        // load.
        isLevelLoading = false;
    }
    /// <summary>
    /// Case 1 also resets the played-event sort and count. The default case opens style events
    /// without those resets.
    /// </summary>
    void DisplayScreen(int num)
    {
        RALVENIXGameConstants.showVoteWinPanel = false;
        openVote = false;
        openWin = false;
        switch (num)
        {
            case 1:
                RALVENIXGameConstants.showNoContestAlertForUpdate = false;
                GameDatas.instance.playedEventSort = new Dictionary<int, string>();
                GameDatas.instance.OnlineEventPlayedCount = 0;
                OnLineEvents();
                break;
            case 2:
                openVote = true;
                Voting();
                break;
            case 3:
                openWin = true;
                Winners();
                break;
            default:
                OnLineEvents();
                break;
        }
        // The asset download queue resumes after the chosen screen is built.
        AssetDownloadHelper.instance.PauseQueue(false);
    }

    public void OnLineEvents()
    {
        // fromIngame is used up here: analytics is logged only when the screen was not reached
        // from in-game, and otherwise the flag is just cleared.
        if (!MainMenuScript.fromIngame)
        {
            GAHelper.LogEvent("Select - SE", "Tap");
        }
        else
        {
            MainMenuScript.fromIngame = false;
        }
        GameDatas.instance.onlineContest = true;
        makeOnlineXml("onlineDetails.txt");
        if (xmlNodeCount > 0)
        {
            // A failure while setting the header text is only printed, and the panel and buttons
            // are still shown.
            try
            {
                headOnlineTxt.text = "STYLE EVENTS DAILY";
                headTxtWinner.GetComponent<TextLocalize>().key = "styleevent_ingame";
                myText = string.Empty;

            }
            catch
            {
                print("EROOOOOOOOOOOOOOOOOO");
            }

            onlinePlayPanel.SetActive(true);
            addButtonToOnlineContest();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }
    }

    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        GAHelper.LogFireBaseEvent("open_profile", "source", "se_levelselect_screen");
        GameMethods.loadAdditive("Loading", "");
    }


    public void Voting()
    {
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }
        GAHelper.LogEvent("Select - VFD", "Tap");
        // DontTriggerEvent suppresses the two Firebase events for one visit and is then cleared.
        if (!(RALVENIXGameConstants.DontTriggerEvent))
        {
            GAHelper.LogFireBaseEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterContentType, "unlocked");
            GAHelper.LogFireBaseEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterItemId, "vote");
        }
        RALVENIXGameConstants.DontTriggerEvent = false;
        GameDatas.instance.onlineContest = true;
        showVoteEventList();
        handleHeaderText("VOTE ON LOOKS");
        headTxtWinner.GetComponent<TextLocalize>().key = "voteonlook_ingame";
        voteWinnersPanel.SetActive(true);

    }


    public void Winners()
    {
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }
        GAHelper.LogEvent("Select - SW", "Tap");
        if (!(RALVENIXGameConstants.DontTriggerEvent))
        {
            GAHelper.LogFireBaseEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterContentType, "unlocked");
            GAHelper.LogFireBaseEvent(FirebaseAnalytics.EventSelectContent, FirebaseAnalytics.ParameterItemId, "winner");
        }
        RALVENIXGameConstants.DontTriggerEvent = false;
        GameDatas.instance.onlineContest = true;
        showPastEventList();
        handleHeaderText("WINNERS");
        headTxtWinner.GetComponent<TextLocalize>().key = "winnertab";
        voteWinnersPanel.SetActive(true);
    }

    /// <summary>
    /// Reads the file line by line and joins the lines without newlines before parsing. Setting
    /// XmlResolver to null stops external resources from being resolved. On any exception,
    /// xmlNodeCount stays 0, GameDatas.instance.xmls keeps its earlier value, and a scene change to
    /// MainMenu starts. Callers checking xmlNodeCount then take their empty branch too.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlNodeCount = 0;

        try
        {
            TextReader tr = new StreamReader(Application.persistentDataPath + "/" + fileName);
            string line;
            string fileContent = string.Empty;
            while ((line = tr.ReadLine()) != null)
                fileContent += line;
            xmlDoc.LoadXml(fileContent);
            XmlNodeList tempXmlList = xmlDoc.GetElementsByTagName("event");
            GameDatas.instance.xmls = tempXmlList;
            xmlNodeCount = tempXmlList.Count;
            tr.Close();
        }
        catch (Exception)
        {
            GameMethods.changeScene("MainMenu", "Intro", "Scene");
        }

    }
    /// <summary>
    /// The container is sized for the whole list (0 to the count) before loadEventDetails() with
    /// INDEX 0 fills the first window.
    /// </summary>
    private void addButtonToOnlineContest()
    {
        isFirstTimeLoading = true;
        startVal = 0;
        endVal = GameDatas.instance.xmls.Count;
        scroll.expandContainer(contentHolderStyleEvent, styleButtonPrefab, startVal, endVal);
        loadEventDetails();
    }

    public void handleHeaderText(string val)
    {
        headTxtWinner.text = val;
        myText = val;
    }

    /// <summary>
    /// The Voting scene is entered only when VotingImgDetails.txt holds at least one event node.
    /// </summary>
    public void showVotingScene()
    {
        makeOnlineXml("VotingImgDetails.txt");
        if (xmlNodeCount > 0)
        {
            GameMethods.changeScene("Voting", "MainMenu", "Scene");
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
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

    public void addVoteEvents()
    {
        ScrollerClass.instance.alignButtons(contentHolderWinner, voteButtonPrefab, GameDatas.instance.xmls.Count, "voting");
        // On non-phone devices, the content height gets an extra 350 units after the buttons are
        // aligned.
        if (!DeviceSize.isPhone())
        {
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x, contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350);
        }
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
        ScrollerClass.instance.alignButtons(contentHolderWinner, winnerButtonPrefab, GameDatas.instance.xmls.Count, "winner");
        if (!DeviceSize.isPhone())
        {
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x, contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350);
        }
    }

    public void showLeaderBoard()
    {
        GameMethods.changeScene("Winner", "MainMenu", "Scene");
    }
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store", "");
    }

    public void Back()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public void showPlayerImage()
    {
        // The local file name is the text after the last '/' in the avatar URL, so "a/b/c.png"
        // gives "c.png". A URL with no '/' gives LastIndexOf -1, so the whole string is used.
        string loadImage = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + loadImage) != null)
        {
            googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + loadImage);
        }
    }
}
