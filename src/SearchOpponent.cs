/*
 * Drives the opponent-search screen. Before the scene loads, static setters store the player and
 * event details; Start copies them into the UI and begins a repeating timer that cycles bot
 * portraits. On the seventh tick the cycle stops, a random bot name is chosen, and the chosen bot
 * is kept in static fields that the getters read. The start button logs analytics, checks the
 * network and switches to the gameplay scene, while cancelling unloads the OpponentSearch scene.
 */
using UnityEngine;
using MyGame;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SearchOpponent : MonoBehaviour
{
    public Image userImage;
    public Image playerImage;
    public Image eventHeader;
    public Text userName;
    public Text playerName;
    public Text eventName;
    public Text eventDescription;
    public Text eventWinAmount;
    public Text eventTimer;
    public Button btnStart;
    public Sprite[] botUserImagePool;
    public string[] botUserNamePool;
    public Image refreshImage;

    /// <summary>
    /// This is the number of ticks before the shuffle stops. With a 0.5 s delay and a 0.1 s repeat,
    /// the seventh tick lands at about 1.1 s.
    /// </summary>
    const int shuffleCap = 7;
    int shuffleCount = 0;
    int startIndex;

    /// <summary>
    /// These are static so the chosen bot stays readable through GetUserImage and GetUserName after
    /// this screen is gone.
    /// </summary>
    static Sprite finalUserImage;
    static string finalUserName;
    static Sprite mainPlayerSprite;
    static string mainPlayerName;
    static Sprite mainEventSprite;
    static string mainEventName;
    static string mainEventDesc;
    static string mainEventTime;
    static string mainWinAmt;

    public GameObject loadingPopup;


    void Start()
    {
        // The integer overload of Random.Range excludes its upper bound, so the starting index
        // runs from 0 to Length - 1.
        startIndex = Random.Range(0, botUserImagePool.Length);
        btnStart.interactable = false;
        refreshImage.gameObject.SetActive(true);
        InvokeRepeating("CallShuffle", 0.5f, 0.1f);
        // If no player sprite was stored, the portrait already set in the scene stays.
        if(mainPlayerSprite != null)
        {
            playerImage.sprite = mainPlayerSprite;
        }
        playerName.text = mainPlayerName;
        eventHeader.sprite = mainEventSprite;
        eventName.text = mainEventName;
        eventDescription.text = mainEventDesc;
        eventWinAmount.text = mainWinAmt;
        eventTimer.text = mainEventTime;
    }

    void CallShuffle()
    {
        shuffleCount++;
        // The index wraps to 0 after the last sprite. For example, with 5 sprites and startIndex
        // 4, the next tick shows sprite 0.
        startIndex = startIndex + 1;
        if(startIndex >= botUserImagePool.Length)
        {
            startIndex = 0;
        }
        ShuffleUsers(startIndex);
    }

    void ShuffleUsers(int index)
    {
        userImage.gameObject.SetActive(true);
        refreshImage.gameObject.SetActive(false);
        userImage.sprite = botUserImagePool[index];
        // Each tick adds exactly one and the invoke is cancelled here, so the count reaches 7 once
        // and stops there.
        if (shuffleCount == shuffleCap)
        {
            CancelInvoke("CallShuffle");
            btnStart.interactable = true;
            refreshImage.gameObject.SetActive(false);
            // The name is picked independently of the portrait index, so it is not tied to the
            // shown picture.
            userName.text = botUserNamePool[Random.Range(0, botUserNamePool.Length)];
            finalUserName = userName.text;
            finalUserImage = botUserImagePool[index];
        }
    }

    public void CallGameplayScene()
    {
        GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_events");
        GAHelper.LogFireBaseEvent("start_level", "level", int.Parse(GameDatas.instance.EventCount) + 1); // 'level' is 0 based, "event_count" is not
        GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
        GAHelper.LogFireBaseEvent("start_level", "source", RALVENIXGameConstants.LEVELSTARTSOURCE);
        GAHelper.LogFireBaseEvent("start_level", "event_name", eventName.text.ToString());

        // The analytics events above are sent even when this check fails and the method returns
        // early.
        if (!EventButtonUtility.NetworkAvailable(true,
              "Please connect to the network and try again.", "OK"))
            return;
        AssetDownloadHelper.instance.SetPackStatus(1, AssetDownloadHelper.instance.NOT_DOWNLOADED);
        GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
        
        loadingPopup.SetActive(true);
        StopCoroutine("downloadAssets");
        AssetDownloadHelper.assetsDownloaded = true;
        UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
        GameMethods.changeScene("Ingame", MenuStates.OnlineContestMenu.ToString(), "Scene");
    }

    public void CancelFindingOpponent()
    {
        CancelInvoke("CallShuffle");
        SceneManager.UnloadSceneAsync("OpponentSearch");
        if (PromotionsManager.isEndScreen)
        {
            BackButtonScript.instance.backButtonPressed();
        }
    }

    public static Sprite GetUserImage()
    {
        return finalUserImage;
    }

    public static string GetUserName()
    {
        return finalUserName;
    }

    public static void SetPlayerDetails(Sprite pImg, string pName)
    {
        if(pImg != null)
        {
            mainPlayerSprite = pImg;
        }

        // The passed name is not used, so the player is always shown as "You".
        mainPlayerName = "You";
    }

    public static void SetEventDetails(string eName, string eDesc, string winAmt, string time, Sprite eSprite)
    {
        mainEventName = eName;
        mainEventDesc = eDesc;
        mainWinAmt = winAmt;
        mainEventTime = time;
        mainEventSprite = eSprite;
    }

    public void Update()
    {
        // This runs every frame. While the loading popup is active and the download flag is set,
        // it requests the scene change again on each frame.
        if (loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded)
        {
            UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
            GameMethods.changeScene("Ingame", MenuStates.OnlineContestMenu.ToString(), "Scene");
        }
    }

    private void OnDisable()
    {
        // Disabling the object also stops the shuffle.
        CancelInvoke("CallShuffle");
    }
}
