/*
 * Runs a profile screen that shows player stats, a closet of unlocked outfits and two paged
 * galleries of saved looks. Single-player looks are image files in a persistent-data folder;
 * multiplayer looks come from the "event" nodes of an XML file, which are stored in
 * GameDatas.instance.xmls. Awake publishes the component as the static instance and fills the
 * stats through setDetails, which also builds the closet and requests past multiplayer entries.
 * currentMode ("closet", "offline" or "online") decides which gallery load-more, sharing and
 * logging apply to. Sharing renders screenshotCamera to a PNG and passes its path to the Android
 * native share intent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine.SceneManagement;
using System.Collections;
using MyGame;


public class ProfilePage : MonoBehaviour
{
    public GameObject eventPatch;
    public GameObject unlockItemContent;
    public GameObject ParentClosetHolder;
    public GameObject unlockedItemPrefab;
    public GameObject closetScroller;
    public GameObject styleDiaryLooksPanel;
    public GameObject styleEventLooksPanel;
    public GameObject ParentOutfitHolderStyleDiary;
    public GameObject ParentOutfitHolderStyleEvent;
    public GameObject CreationPrefab;
    public GameObject sharePanel;
    public GameObject shareImageDisplay;
    [HideInInspector]
    public static GameObject currentSelected;
    public Camera screenshotCamera;
    public GameObject closeButton;
    public GameObject shareButtons;

    public Image myClosetButton;
    public Image myLookButton;
    public Image styleDiaryButton;
    public Image styleEventButton;

    public Text userName;
    public Text myClosetText;
    public Text myLookText;
    public Text styleDiaryText;
    public Text styleEventText;
    public Text coinBalance;
    public Text averageScore;
    public Text averageRate;
    public Text levelsPlayed;
    public Text eventParticipated;
    public Text closetValue;
    public Text coinsEarned;
    public Text itemAlert;
    public Text lookAlertStyleDiary;
    public Text lookAlertStyleEvent;
    public Text styleEventName;
    public Text styleDiaryName;

    public Slider progressBar;
    public Scrollbar multiplayerScrollBar;
    public Scrollbar singlePlayerScrollBar;
    /// <summary>
    /// LoadMoreEvents and the share methods treat any value other than "offline" as the multiplayer
    /// gallery.
    /// </summary>
    public string currentMode = "closet";
    private bool doLoadEvents = true;
    public static ProfilePage instance;
    /// <summary>
    /// Number of "event" nodes from the last successful makeOnlineXml parse. It is reset to 0 at
    /// the start of every parse that is not cached, so it stays 0 when reading or parsing fails.
    /// </summary>
    public int xmlNodeCount;

    public Image playerImage;
    public Image defaultImage;
    public Sprite lookSelected;
    public Sprite lookUnselected;
    public Sprite btnSelected;
    public Sprite btnUnselected;
    public GameObject loadingScreen;
    public GameObject btnLoadMore;
    public Text styleDiarySharePanelScore;

    /// <summary>
    /// Zero-based contest id. ReplayStyleDiary and MoreDesigns log it plus one, and
    /// offlineOutFitCategory is looked up with the same plus-one key.
    /// </summary>
    public int singlePlayerLevelToReplay = 0;
    /// <summary>
    /// Bundled XML that processTheXml parses into GameDatas.instance.xmls in place of the
    /// multiplayer file data.
    /// </summary>
    public TextAsset xmlFile;
    public GameObject btnReplay;
    public GameObject btnDesigns;
    public GameObject btnShare;
    public UniShare uni;

    /// <summary>
    /// Full path of the PNG most recently written by generateScreenshot; the share methods hand
    /// this path to the native share intent.
    /// </summary>
    private string filename = string.Empty;
    private CreationScript[] allOnlineEventObjects;
    /// <summary>
    /// Exclusive end index of the entries FetchMultiplayer has already added. It is kept apart from
    /// the styleEvents counters used by FetchMultiplayerData.
    /// </summary>
    private int multiplayer_FetchEndCount;

    /// <summary>
    /// The file name and write time that makeOnlineXml last parsed. While they match, makeOnlineXml
    /// returns at once and keeps the old xmlNodeCount.
    /// </summary>
    private string lastOnlineXmlName = null;
    /// <summary>
    /// Each gallery keeps a start/end pair: start is the first index of the next batch and end is
    /// its exclusive bound. Each batch moves start to end and adds four to end.
    /// </summary>
    private int styleDiaryViewStartCounter;
    private int styleEventsViewStartCounter;
    private int styleDiaryViewEndCounter;
    private int styleEventsViewEndCounter;
    /// <summary>
    /// Set by LoadMoreEvents so that openStyleDiary and DisplayStyleEvent skip their tab-tap
    /// analytics for load-more refreshes; openStyleEvent clears it.
    /// </summary>
    private bool loadMoreClicked = false;
    public int testCount = 0;

    /// <summary>
    /// Persisted through P31Prefs under the key "CostCalc". initializeProfileData sets it to 0,
    /// then the unlocked items are created, and closetValue shows whatever it holds after that.
    /// </summary>
    public static int CostCalc
    {
        get { return P31Prefs.getInt("CostCalc"); }
        set { P31Prefs.setInt("CostCalc", value); }
    }

    void Awake()
    {
        // Set before setDetails so that code reached from there can use ProfilePage.instance.
        // closeSharePanel removes any leftover share clones.
        instance = this;
        closeSharePanel();
        setDetails();
    }

    /// <summary>
    /// Runs after Awake. It sets the first batch of each gallery to indices 0 to 3.
    /// </summary>
    void Start()
    {
        styleDiaryViewStartCounter = 0;
        styleEventsViewStartCounter = 0;
        styleDiaryViewEndCounter = 4;
        styleEventsViewEndCounter = 4;
        // The load-more button stays hidden until a gallery batch finds more entries than it
        // shows.
        btnLoadMore.SetActive(false);
    }

    public void profilePicClick()
    {
        GAHelper.LogFireBaseEvent("profile_image_tap", "tap", "tap");
    }

    /// <summary>
    /// Fills the stat labels from global counters, shows either the avatar or the default image,
    /// builds the closet and starts the past-entries request.
    /// </summary>
    public void setDetails()
    {
        float avg = 0;
        // The multiplayer average is the total score divided by levels played, capped at 10 and
        // shown as 0 when its ceiling is not positive. For example, 36 over 4 gives 9, and 60 over
        // 4 gives 15, which is capped to 10.
        if (Mathf.CeilToInt((RALVENIXGameConstants.totalMultiplayerScore / RALVENIXGameConstants.MultiplayerLevelsPlayed)) <= 0)
        {
            avg = 0;
        }
        else
        {
            avg = (RALVENIXGameConstants.totalMultiplayerScore / RALVENIXGameConstants.MultiplayerLevelsPlayed);
            if (avg >= 10f)
            {
                avg = 10f;
            }
        }
        averageRate.text = avg.ToString();
        // All three branches fill userName and eventParticipated the same way. The avatar is shown
        // only when the network is available, progressXML is set and the avatar URL is non-empty;
        // every other path shows the default image.
        if (EventButtonUtility.NetworkAvailable(false))
        {
            if (GameDatas.instance.progressXML != null)
            {
                userName.text = RALVENIXGameConstants.googlePlayerName;
                if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
                {
                    eventParticipated.text = "-";
                }
                else
                {
                    // Shows wins over levels played; for example, 3 wins in 7 levels reads "3/7".
                    eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiplayerLevelsPlayed.ToString();
                }
                if (RALVENIXGameConstants.googlePlayerAvatarUrl != string.Empty)
                {
                    // The avatar is read from persistent data under the text after the last '/' of
                    // its URL, so it must already have been saved there under that name.
                    string imageName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
                    playerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + imageName);
                    playerImage.preserveAspect = true;
                    defaultImage.gameObject.SetActive(false);
                }
                else
                {
                    playerImage.gameObject.SetActive(false);
                    defaultImage.gameObject.SetActive(true);
                }
            }
            else
            {
                userName.text = RALVENIXGameConstants.googlePlayerName;
                if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
                {
                    eventParticipated.text = "-";
                }
                else
                {
                    eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiplayerLevelsPlayed.ToString();
                }
                playerImage.gameObject.SetActive(false);
                defaultImage.gameObject.SetActive(true);

            }

        }
        else
        {
            userName.text = RALVENIXGameConstants.googlePlayerName;
            if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
            {
                eventParticipated.text = "-";
            }
            else
            {
                eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiplayerLevelsPlayed.ToString();
            }
            playerImage.gameObject.SetActive(false);
            defaultImage.gameObject.SetActive(true);
        }
        userName.text = RALVENIXGameConstants.googlePlayerName;
        // This value is replaced at the end of the method by the count of style diary levels with
        // a positive score.
        progressBar.value = RALVENIXGameConstants.LevelsPlayed;
        coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        coinsEarned.text = RALVENIXGameConstants.coinsEarnedOverall.ToString();
        EventInfo evntInfo;
        float totalScore = 0;
        // Starts at 50 and loses one for each of style diary levels 0 to 49 whose score is 0 or
        // less, so it ends as the count of levels with a positive score. Every score is still
        // added to totalScore.
        int noOfLevelsPlayed=50;
        for (int i = 0; i < 50; i++)
        {
            evntInfo = new EventInfo(EventCategory.StyleDiary, i);
            if (evntInfo.score <= 0)
            {
                noOfLevelsPlayed -= 1;
            }
            totalScore += evntInfo.score;
        }
        if (noOfLevelsPlayed < 0)
        {
            noOfLevelsPlayed = 0;
        }
        int avgScore = 0;
        // The average is rounded up. For example, scores 8, 7 and 7 give 22 over 3, or 7.33, which
        // is shown as 8.
        if (Mathf.CeilToInt((totalScore / noOfLevelsPlayed)) <= 0)
        {
            avgScore = 0;
        }
        else
        {

            avgScore = Mathf.CeilToInt((totalScore / noOfLevelsPlayed));
        }
        levelsPlayed.text = noOfLevelsPlayed.ToString();
        progressBar.value = (float)noOfLevelsPlayed;
        averageScore.text = avgScore.ToString();
        // The closet coroutine and the past-entries request both start here. The request URL
        // carries the game id, language and player id, and the response is handled by
        // OnlineAPIHelper. The additive "Loading" scene is unloaded afterwards.
        StartCoroutine(initializeProfileData());
        RALVENIXGameConstants.ProfileImageCounter = 0;
        StartCoroutine(OnlineAPIHelper.instance.LoadMultiPlayerProfileEntries(RALVENIXGameConstants.BASE_URL + "/online_uploads/pastentries&game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&userid=" + RALVENIXGameConstants.googlePlayerId));
        GameMethods.unloadAdditive("Loading");
    }

    /// <summary>
    /// Puts the screen back in closet mode and rebuilds the closet list. All of its work runs
    /// before its single yield, so it finishes within the frame it starts.
    /// </summary>
    public IEnumerator initializeProfileData()
    {
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        closetScroller.SetActive(true);
        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);
        styleDiaryLooksPanel.SetActive(false);

        // Existing items are destroyed first so that a repeat call does not add a second copy of
        // each unlocked outfit.
        foreach (Transform child in unlockItemContent.transform)
        {
            Destroy(child.gameObject);
        }

        if (RALVENIXGameConstants.outfitUnlockCount <= 0)
        {
            itemAlert.gameObject.SetActive(true);
        }
        else
        {
            itemAlert.gameObject.SetActive(false);
            // Creates one item for each of the first outfitUnlockCount entries of unlockedOutfits
            // and passes each its index; the array must hold at least that many entries.
            for (int i = 0; i < RALVENIXGameConstants.outfitUnlockCount; i++)
            {
                GameObject tmp = (GameObject)Instantiate(unlockedItemPrefab, unlockItemContent.transform);
                UnlockOutfitScript unLockSprite = tmp.GetComponent<UnlockOutfitScript>();
                unLockSprite.initObject(RALVENIXGameConstants.unlockedOutfits[i], i);
            }
            float closetInitialValue = RALVENIXGameConstants.outfitUnlockCount;
        }
        closetValue.text = CostCalc.ToString();
        yield return true;
    }

    /// <summary>
    /// Hides the button first; the batch that follows shows it again only when entries remain.
    /// Passing false keeps the shown entries and appends the next batch under them.
    /// </summary>
    public void LoadMoreEvents()
    {
        btnLoadMore.SetActive(false);
        loadMoreClicked = true;
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent("profile_more", "style_diary", "tap");
            StartCoroutine(StartSinglePlayer(false));
        }
        else
        {
            GAHelper.LogFireBaseEvent("profile_more", "style_events", "tap");
            StartCoroutine(FetchMultiplayerData(false));
        }
    }

    /// <summary>
    /// Loads the next batch of up to four single-player look files into the style diary holder,
    /// then switches to the looks tab. The tab buttons stay disabled until openStyleDiary enables
    /// them again.
    /// </summary>
    IEnumerator StartSinglePlayer(bool loadMore = false)
    {
        disableButtons(false);
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        if (loadMore == true)
        {
            // With loadMore set, every child except the one named like btnLoadMore is destroyed.
            // The counters are not reset, so the next batch still starts after the entries already
            // shown.
            foreach (Transform _trans in ParentOutfitHolderStyleDiary.transform)
            {
                if (_trans.name != btnLoadMore.name)
                {
                    Destroy(_trans.gameObject);
                }
            }
        }
        instance.currentMode = "offline";
        string path = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        bool exists = Directory.Exists(path);
        if (!exists)
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
        }
        else
        {
            float counter = (float)Directory.GetFiles(path).Length + 1f;
            if (counter < 0)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleDiary.gameObject.SetActive(false);

                string[] filePaths = Directory.GetFiles(path);
                int imageNames = filePaths.Length - 1;

                // The file list is reversed before paging, so paging runs from the end of the
                // order GetFiles returns.
                System.Array.Reverse(filePaths);

                // Every file has already been shown: the button is hidden and, after a one-second
                // wait, the looks tab opens with no new entries.
                if (styleDiaryViewStartCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    yield return new WaitForSeconds(1f);
                    try { 
                    FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
                    FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
                    loadingScreen.SetActive(false);
                    openStyleDiary();
                    yield break;
                    }
                    catch (Exception)
                    { }
                }

                // Clamps the last batch. For example, with 6 files and start 4, end 8 becomes 6,
                // so indices 4 and 5 are shown; start then becomes 6, and the next call stops at
                // the check above.
                if (styleDiaryViewEndCounter > filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    styleDiaryViewEndCounter = filePaths.Length;
                }
                for (int i = styleDiaryViewStartCounter; i < styleDiaryViewEndCounter; i++)
                {  
                    // Only files that load as a sprite get an entry. The entry is named after the
                    // second '_'-separated part of the file name, so "3_Party_x.png" gives
                    // "Party"; a name with no '_' would fail here.
                    if (ResourceLoader.loadProfile(filePaths[i]) != null)
                    {
                        GameObject gObj = (GameObject)Instantiate(CreationPrefab, ParentOutfitHolderStyleDiary.transform);
                        string[] nameSplit = filePaths[i].Split('/');
                        string _themename = nameSplit[nameSplit.Length - 1];
                        string[] themeSplit = _themename.Split('_');
                        gObj.name = themeSplit[1];
                        gObj.transform.localScale = Vector2.one * 0.2f;
                        CreationScript cScript = gObj.GetComponent<CreationScript>();
                        cScript.initObject(filePaths[i], string.Empty, string.Empty, string.Empty, string.Empty);

                    }
                }

                if (styleDiaryViewEndCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                }
                else
                {
                    btnLoadMore.SetActive(true);
                }
                styleDiaryViewStartCounter = styleDiaryViewEndCounter;
                styleDiaryViewEndCounter = styleDiaryViewEndCounter + 4;
            }
        } 
        // Runs after each batch: waits a second, marks the looks tab as selected, then
        // openStyleDiary hides the loading screen and enables the tabs.
        yield return new WaitForSeconds(1f);
        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
        openStyleDiary();
    }


    /// <summary>
    /// Fetches only on the first visit, when the holder has no children. Later visits show the
    /// entries already loaded, because they stay under the holder.
    /// </summary>
    public void DisplayMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount <= 0)
        {
            StartCoroutine(FetchMultiplayerData(false));
        }
        else
        {
            DisplayStyleEvent();
        }
    }



    /// <summary>
    /// Multiplayer counterpart of StartSinglePlayer: it pages up to four XML entries at a time into
    /// the style event holder, then shows that tab.
    /// </summary>
    IEnumerator FetchMultiplayerData(bool loadMore = false)
    {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        if (loadMore == true)
        {
            foreach (Transform _trans in ParentOutfitHolderStyleEvent.transform)
            {
                if (_trans.name != btnLoadMore.name)
                {
                    Destroy(_trans.gameObject);
                }
            }
        }
        instance.currentMode = "online";
        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool exists = Directory.Exists(path);
        if (!exists)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
            btnLoadMore.SetActive(false);
        }
        else
        {
            float counter = (float)Directory.GetFiles(path).Length + 1f;
            if (counter < 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
            else
            {
                // Parses again only when the file has changed, because makeOnlineXml skips a file
                // it has already read.
                makeOnlineXml("MultiPlayerProfile.txt");
                if (xmlNodeCount > 0)
                {
                    lookAlertStyleEvent.gameObject.SetActive(false);

 
                    // When every entry has been shown, it hides the button and the loading screen
                    // and returns without calling DisplayStyleEvent.
                    if (styleEventsViewStartCounter >= xmlNodeCount)
                    {
                        btnLoadMore.SetActive(false);
                        loadingScreen.SetActive(false);
                        yield break;
                    }

                    if (styleEventsViewEndCounter > xmlNodeCount)
                    {
                        btnLoadMore.SetActive(false);
                        styleEventsViewEndCounter = xmlNodeCount;
                    }

                    for (int i = styleEventsViewStartCounter; i < styleEventsViewEndCounter; i++)
                    {
                        DateTime nowTime = DateTime.Now;
                        // Child nodes are read by position: 0 is the theme, 3 the score, 4 the
                        // background, 5 the image location and 6 the win flag. Each node must have
                        // at least seven children.
                        string theme = GameDatas.instance.xmls[i].ChildNodes.Item(0).InnerText;
                        string score = GameDatas.instance.xmls[i].ChildNodes.Item(3).InnerText;
                        string bg = GameDatas.instance.xmls[i].ChildNodes.Item(4).InnerText;
                        string location = GameDatas.instance.xmls[i].ChildNodes.Item(5).InnerText;
                        string isWonString = GameDatas.instance.xmls[i].ChildNodes.Item(6).InnerText;

                        Sprite load = ResourceLoader.loadProfile(location);

                        // An entry is added only if its image loads and is larger than 8 by 8
                        // pixels. Skipped entries still count toward the batch, so a batch can add
                        // fewer than four.
                        if (load != null && load.texture != null && load.texture.width > 8 && load.texture.height > 8)
                        {


                            GameObject gObj = (GameObject)Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                            gObj.transform.localScale = Vector2.one * 0.2f;
                            CreationScript cScript = gObj.GetComponent<CreationScript>();
                            cScript.initObject(location, theme, score, bg, isWonString);
                          
                        }
                    }

                    if (styleEventsViewEndCounter >= xmlNodeCount)
                    {
                        btnLoadMore.SetActive(false);
                    }
                    else
                    {
                        btnLoadMore.SetActive(true);
                    }
                    styleEventsViewStartCounter = styleEventsViewEndCounter;
                    styleEventsViewEndCounter = styleEventsViewEndCounter + 4;
                }
                else
                {
                    lookAlertStyleEvent.gameObject.SetActive(true);
                    btnLoadMore.SetActive(false);
                }
            }
        }
        loadingScreen.SetActive(false);
        DisplayStyleEvent();
    }

    /// <summary>
    /// Adds multiplayer entries without a loading screen, and only while the style event holder is
    /// empty. It pages with its own counter instead of the styleEvents pair.
    /// </summary>
    public void FetchMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount > 0)
            return;

        instance.currentMode = "online";
        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool exists = Directory.Exists(path);
        if (!exists)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }
        else
        {
            makeOnlineXml("MultiPlayerProfile.txt");
            // Stops once every node has been shown. This also returns when xmlNodeCount is 0,
            // because the counter starts at 0, so the empty-list alert below is set only if the
            // counter is negative.
            if (multiplayer_FetchEndCount >= xmlNodeCount) { return; }
            if (xmlNodeCount > 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
                int startCount = 0;
                int endCount = 0;
                if (multiplayer_FetchEndCount > 0)
                {
                    // The first batch takes up to eight entries and later batches two more. For
                    // example, with 20 nodes the first call covers 0 to 7 and the next covers 8
                    // and 9; with 5 nodes the first call covers 0 to 4.
                    endCount = xmlNodeCount < multiplayer_FetchEndCount + 2 ? xmlNodeCount : multiplayer_FetchEndCount + 2;
                    startCount = multiplayer_FetchEndCount;
                    multiplayer_FetchEndCount = endCount;
                }
                else
                {
                    startCount = 0;
                    endCount = xmlNodeCount < 8 ? xmlNodeCount : 8;
                    multiplayer_FetchEndCount = endCount;
                }

                for (int i = startCount; i < endCount; i++)
                {
                    string theme = GameDatas.instance.xmls[i].ChildNodes.Item(0).InnerText;
                    string score = GameDatas.instance.xmls[i].ChildNodes.Item(3).InnerText;
                    string bg = GameDatas.instance.xmls[i].ChildNodes.Item(4).InnerText;
                    string location = GameDatas.instance.xmls[i].ChildNodes.Item(5).InnerText;
                    string isWonString = GameDatas.instance.xmls[i].ChildNodes.Item(6).InnerText;

                    // Uses the same size rule as FetchMultiplayerData, but calls loadProfile again
                    // for each check.
                    if (ResourceLoader.loadProfile(location) != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture.width > 8 && ResourceLoader.loadProfile(location).texture.height > 8)
                    {
                        GameObject gObj = (GameObject)Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                        gObj.transform.localScale = Vector2.one * 0.2f;
                        CreationScript cScript = gObj.GetComponent<CreationScript>();
                        cScript.initObject(location, theme, score, bg, isWonString);
                    }
                }
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Parses the named file in persistent data and stores its "event" nodes in
    /// GameDatas.instance.xmls, with their count in xmlNodeCount. Repeat calls for an unchanged
    /// file return at once.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {
        // The cache is keyed on the file name and its write time, and is set only after a
        // successful parse.
        string cacheKey = fileName + "|" + File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + fileName).Ticks;
        if (lastOnlineXmlName == cacheKey)
            return;
        // The cache key is cleared before parsing, so a failed parse leaves no key and the next
        // call tries again.
        lastOnlineXmlName = null;
        XmlDocument newXmlDocument = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities named in the file.
        newXmlDocument.XmlResolver = null;
        xmlNodeCount = 0;
        XmlNodeList xmlnodeData;
        int xmlCount = 0;
        string myNodeData = null;
        // Any exception is swallowed. xmlNodeCount stays 0, and GameDatas.instance.xmls keeps its
        // old value unless the failure happens after it is assigned.
        try
        {
            TextReader read = new StreamReader(Application.persistentDataPath + "/" + fileName);
            string temp;
            String filedata = string.Empty;
            // Lines are joined without their line breaks before parsing.
            while ((temp = read.ReadLine()) != null)
            {
                filedata += temp;
            }
            newXmlDocument.LoadXml(filedata);
            xmlnodeData = newXmlDocument.GetElementsByTagName("event");
            GameDatas.instance.xmls = xmlnodeData;
            xmlNodeCount = xmlnodeData.Count;
            lastOnlineXmlName = cacheKey;
            read.Close();
        }
        catch (Exception)
        {
        }
    }

    public void openStore()
    {
        // Records the profile as the store's source before the store scene is loaded on top.
        RALVENIXGameConstants.storeAccessed = "profile";
        GameMethods.loadAdditive("Store");
    }

    /// <summary>
    /// Switches to the closet view without rebuilding the closet list; the items created by
    /// initializeProfileData stay in place. The tabs are disabled and enabled again within this
    /// call.
    /// </summary>
    public void openCloset()
    {
        disableButtons(false);
        btnLoadMore.SetActive(false);
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        closetScroller.SetActive(true);
        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);
        styleDiaryLooksPanel.SetActive(false);
        GAHelper.LogFireBaseEvent("profile_tap_closet", "tap", "tap");
        disableButtons(true);
    }

    /// <summary>
    /// Always starts a normal batch, not a load-more refresh.
    /// </summary>
    public void openLooks()
    {
        currentMode = "offline";
        StartCoroutine(StartSinglePlayer(false));
    }

    /// <summary>
    /// Shows the style diary panel and sets the alert and load-more visibility from the current
    /// folder state. It also ends the loading state started by StartSinglePlayer by enabling the
    /// tabs again.
    /// </summary>
    public void openStyleDiary()
    {
        currentMode = "offline";
        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        styleDiaryLooksPanel.SetActive(true);
        FlipButtonSprite(styleDiaryButton, styleDiaryText, true, lookSelected);
        FlipButtonSprite(styleEventButton, styleEventText, false, lookUnselected);
        string path = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        try
        {
            // When the folder is missing, GetFiles throws, and the catch shows the empty alert.
            float counter = (float)Directory.GetFiles(path).Length + 1f;
            if (counter <= 0f)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleDiary.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
        }

        try
        {
            string[] filePaths = Directory.GetFiles(path);
            // The button is shown while the next batch's start index is still below the file
            // count.
            if (styleDiaryViewStartCounter >= filePaths.Length)
            {
                btnLoadMore.SetActive(false);
            }
            else
            {
                btnLoadMore.SetActive(true);
            }
        }
        catch (Exception)
        {
        }
        if (!loadMoreClicked)
        {
            GAHelper.LogFireBaseEvent("profile_tap_mylooks_sd", "tap", "tap");
        }

        loadingScreen.SetActive(false);
        disableButtons(true);
    }

    /// <summary>
    /// Clears the load-more flag so that opening this tab is logged as a tap.
    /// </summary>
    public void openStyleEvent()
    {
        loadMoreClicked = false;
        DisplayMultiplayer();
    }

    /// <summary>
    /// Shows the style event panel and sets its alert and load-more visibility. makeOnlineXml
    /// returns from its cache here unless the file has changed since the last parse.
    /// </summary>
    private void DisplayStyleEvent()
    {
        currentMode = "online";
        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(true);
        styleDiaryLooksPanel.SetActive(false);
        FlipButtonSprite(styleEventButton, styleEventText, true, lookSelected);
        FlipButtonSprite(styleDiaryButton, styleDiaryText, false, lookUnselected);

        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        try
        {
            float counter = (float)Directory.GetFiles(path).Length + 1f;
            if (counter <= 0f)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }

        makeOnlineXml("MultiPlayerProfile.txt");
        if (xmlNodeCount > 0)
        {
            if (styleEventsViewStartCounter >= xmlNodeCount)
            {
                btnLoadMore.SetActive(false);
            }
            else
            {
                btnLoadMore.SetActive(true);
            }
        }
        if (!loadMoreClicked)
        {
            GAHelper.LogFireBaseEvent("profile_tap_mylooks_se", "tap", "tap");
        }
    }


    /// <summary>
    /// Appends one multiplayer entry directly, using the same image-size rule as the batch loaders.
    /// It calls init instead of initObject and does not move any paging counter.
    /// </summary>
    public void addmyLooks(string location, string theme, string score, string bgURL, string isWon)
    {
        Sprite load = ResourceLoader.loadProfile(location);
        if (load != null && load.texture != null && load.texture != null && load.texture.width > 8 && load.texture.height > 8)
        {
            GameObject gObj = (GameObject)Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
            gObj.transform.localScale = Vector2.one * 0.2f;
            CreationScript cScript = gObj.GetComponent<CreationScript>();
            cScript.init(location, theme, score, bgURL, isWon);
            lookAlertStyleEvent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Passing true makes the closet and looks tabs clickable; no other button is affected.
    /// </summary>
    public void disableButtons(bool isInteractable)
    {
        myClosetButton.GetComponent<Button>().interactable = isInteractable;
        myLookButton.GetComponent<Button>().interactable = isInteractable;
    }

    /// <summary>
    /// Sets the image's sprite to the given sprite whatever isSignal is; buttonText is not read.
    /// </summary>
    public void FlipButtonSprite(Image buttonImage, Text buttonText, bool isSignal, Sprite buttonName)
    {
        if (isSignal == true)
        {
            buttonImage.sprite = buttonName;
        }

        else
        {
            buttonImage.sprite = buttonName;
        }
    }

    /// <summary>
    /// Clones currentSelected into the share panel at full scale and hides its labels, score and
    /// crown. It then copies the clone's event names into the panel labels and shows the name that
    /// matches the current gallery.
    /// </summary>
    public void showShareOption()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent("view_looks_sd", "tap", "tap");
            styleEventName.gameObject.SetActive(false);
            styleDiaryName.gameObject.SetActive(true);
        }
        else
        {
            GAHelper.LogFireBaseEvent("view_looks_se", "tap", "tap");
            styleDiaryName.gameObject.SetActive(false);
            styleEventName.gameObject.SetActive(true);
        }
        sharePanel.SetActive(true);
        GameObject gObj = (GameObject)Instantiate(currentSelected, shareImageDisplay.transform);
        gObj.transform.localScale = Vector2.one * 1f;

        // Find searches the clone's children by name, so the prefab must have children named
        // exactly "EventName_Text", "EventName_Multiplayer", "Score" and "crown".
        gObj.GetComponentInChildren<RectTransform>().Find("EventName_Text").gameObject.SetActive(false);
        gObj.GetComponentInChildren<RectTransform>().Find("EventName_Multiplayer").gameObject.SetActive(false);
        gObj.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        gObj.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        gObj.GetComponentInChildren<RectTransform>().Find("crown").gameObject.SetActive(false);
        gObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(54f,61f);
        styleEventName.text = gObj.GetComponentInChildren<RectTransform>().Find("EventName_Multiplayer").GetComponent<Text>().text;
        styleDiaryName.text = gObj.GetComponentInChildren<RectTransform>().Find("EventName_Text").GetComponent<Text>().text;
    }

    /// <summary>
    /// Destroys the clones so that the next showShareOption leaves only one image in the display.
    /// </summary>
    public void closeSharePanel()
    {
        foreach (Transform child in shareImageDisplay.transform)
        {
            Destroy(child.gameObject);
        }
        sharePanel.SetActive(false);
    }

    /// <summary>
    /// Before the additive Profile scene is unloaded, the event list in the scene below is
    /// refreshed: the offline list when not in an online contest, or the online list together with
    /// its details file.
    /// </summary>
    public void goBack()
    {
        if (SceneManager.GetActiveScene().name == "OfflineEventsLists" && GameDatas.instance.onlineContest == false)
        {
            if (OfflineEventsListsManager.instance != null)
            {
                MainMenuScript.instance.processTheXml();
            }
        }
        else if (SceneManager.GetActiveScene().name == "OnlineEventsLists")
        {
            if (OnlineEventsListsManager.instance != null)
            {
                MainMenuScript.instance.processOnlineXml();
                OnlineEventsListsManager.instance.makeOnlineXml("onlineDetails.txt");
            }
        }

        GameMethods.unloadAdditive("Profile");
    }

    /// <summary>
    /// The share buttons, close button and event patch are hidden during the render so they are
    /// left out of the image, and shown again once the PNG is written.
    /// </summary>
    public void generateScreenshot()
    {
        shareButtons.SetActive(false);
        closeButton.SetActive(false);
        eventPatch.SetActive(false);
        int width = 450;
        int height = 800;
        // Renders at a fixed 450 by 800 with a 24-bit depth buffer. ReadPixels copies from the
        // active render texture, so the texture is made active after the render and both targets
        // are cleared afterwards.
        RenderTexture rt = new RenderTexture(width, height, 24);
        screenshotCamera.targetTexture = rt;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenshotCamera.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshotCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        filename = ScreenShotName(width, height);
        System.IO.File.WriteAllBytes(filename, bytes);
        shareButtons.SetActive(true);
        eventPatch.SetActive(true);
        closeButton.SetActive(true);
    }

    /// <summary>
    /// Creates the gallery folder if needed and builds a file name from the local time in
    /// yyyy-MM-dd_HH-mm-ss form, so two shots within the same second get the same path. The width
    /// and height do not appear in the name.
    /// </summary>
    private static string ScreenShotName(int width, int height)
    {
        string path = string.Format("{0}/FD_Gallery/", Application.persistentDataPath);
        bool exists = Directory.Exists(path);
        if (!exists)
        {
            Directory.CreateDirectory(path);
        }
        return string.Format("{0}/FD_Gallery/FD_{1}.png", Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    /// <summary>
    /// Uses the same native share intent as the other share methods; only the logged source
    /// differs.
    /// </summary>
    public void SocialShareFacebook()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent("share_sd", "source", "facebook");
        }
        else
        {
            GAHelper.LogFireBaseEvent("share_se", "source", "facebook");
        }
        generateScreenshot();
        EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
        List<string> filenames = new List<string>();
        filenames.Add(Path.Combine(Application.persistentDataPath, filename));
    }

    public void ShareInstagram()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent("share_sd", "source", "instagram");
        }
        else
        {
            GAHelper.LogFireBaseEvent("share_se", "source", "instagram");
        }
        generateScreenshot();
        EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
    }

    /// <summary>
    /// Starts a replay of the style diary level in singlePlayerLevelToReplay. It loads the bundled
    /// XML, sets the contest and event ids and logs the level start. It then fills the recommended
    /// and must-have lists from that level's comma-separated "Hot" and "Perfect" values, and loads
    /// the background before changing scene.
    /// </summary>
    public void ReplayStyleDiary()
    {
        try
        {
            GameDatas.instance.onlineContest = false;
            processTheXml();
            RALVENIXGameConstants.GamePlayCount ++;
            GameDatas.instance.contestId = singlePlayerLevelToReplay;
            GameDatas.instance.SinglePlayerEventID = GameDatas.instance.contestId;
            GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("start_level", "level", GameDatas.instance.contestId + 1);
            GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("start_level", "source", "profile");

            if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()] != null)
            {
                string gameString = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Hot"];
                string[] keyValuePairs = gameString.Split(new string[] { "," }, StringSplitOptions.None);
                GameDatas.instance.recommended = keyValuePairs;
                gameString = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Perfect"];
                string[] keyValuePairs2 = gameString.Split(new string[] { "," }, StringSplitOptions.None);
                GameDatas.instance.mustHave = keyValuePairs2;
            }
            // For example, event id 4 gives "BGS/backgrounds_4.jpg".
            string bg = "BGS/backgrounds_" + GameDatas.instance.SinglePlayerEventID + ".jpg";
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bg);
            GameMethods.changeScene("Ingame", MenuStates.InGameOfflineMenu.ToString());
        }
        catch
        {

        }
    }

    public void ShowNativeShare()
    {
        if (currentMode == "offline")
        {
            GAHelper.LogFireBaseEvent("share_sd", "tap", "tap");
        }
        else
        {
            GAHelper.LogFireBaseEvent("share_se", "tap", "tap");
        }
        generateScreenshot();
        // The share intent is only used when GetSDKLevel returns 7 or more. Otherwise an alert is
        // shown, even though the screenshot has already been written.
        int sdkLevel = GameDatas.instance.GetSDKLevel();
        if (sdkLevel >= 7)
        {
            EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
        }
        else
        {
            EtceteraAndroid.showAlert("Sorry!", "This feature is currently not available for your device.", "OK");
        }
    }

    /// <summary>
    /// Replaces GameDatas.instance.xmls with the bundled file's nodes and clears the cache key. The
    /// next makeOnlineXml call then re-reads the multiplayer file instead of keeping the replaced
    /// node list. xmlNodeCount is left unchanged.
    /// </summary>
    void processTheXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        XmlNodeList xmlnodeData;
        int xmlCount = 0;
        string myNodeData = null;
        xmlDoc.LoadXml(xmlFile.text);
        xmlnodeData = xmlDoc.GetElementsByTagName("event");
        GameDatas.instance.xmls = xmlnodeData;
        lastOnlineXmlName = null;
    }

    /// <summary>
    /// Opens the designs scene for the replay level on top of the profile. The event name comes
    /// from the style diary label that showShareOption fills, so that should run first.
    /// </summary>
    public void MoreDesigns()
    {
        GameDatas.instance.contestId = singlePlayerLevelToReplay;
        GameDatas.instance.eventName = styleDiaryName.text;
        GAHelper.LogFireBaseEvent("select_sop", "level", GameDatas.instance.contestId + 1);
        GAHelper.LogFireBaseEvent("select_sop", "source", "profile");
        processTheXml();
        SceneManager.LoadScene("MoreDesigns", LoadSceneMode.Additive);
    }
}
