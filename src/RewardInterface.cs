/*
 * Runs a reward screen where the player picks one of several gift boxes for coins. Start waits
 * until RewardSystem.instance is initialized and then calls ShowRewardScreen, which shuffles box
 * positions and coin values and enables the boxes only when a reward is available by interval or
 * by video. Otherwise Update counts down the remaining time and rebuilds the screen when it
 * reaches zero. Opening a box logs analytics, adds the coins through UpdateCoinsWonPanel and
 * resets the reward timer. Rewarded videos can either reset the timer or add the same win a second
 * time through GiveDoubleCoins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardInterface : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken instance is the one other code reaches.
    /// </summary>
    public static RewardInterface instance;
    public Text Title;
    public GameObject TimeRemainingPanel;
    public Text TimerText;
    public Button CollectNowButton,DoubleItButton;
    public GameObject BoxesPanel;
    public GameObject deactiveBoxPanel;
    public ParticleSystem CoinAnimation;
    public ParticleSystem ConfettiAnimation;
    public GameObject RewardScreenPanel;
    public GameObject CoinsWonPanel;
    public Image BoxWon;
    public Text  CoinsWon;
    public Text CoinsWonCaptionText;
    public Text TotalCoinsDisplay;
    /// <summary>
    /// Cleared each time a box is opened, so the won panel shows this box's coins plus any
    /// doubling.
    /// </summary>
    public int TotalRewardCoinsEarned = 0;
    public RewardBox[] Rboxes;
    public RewardBox[] Rboxes2;
    /// <summary>
    /// Coins from the last opened box, reused by GiveDoubleCoins as the amount to add again.
    /// </summary>
    private int _coinsWon;
    private int _totalcoinsearned;
    /// <summary>
    /// ChangeSprite reads indices 0 to 4, so five entries are needed whenever one of its sprite
    /// names matches.
    /// </summary>
    public Sprite[] BoxOpen = new Sprite[0];
    public List<GameObject> boxParents = new List<GameObject>();
    /// <summary>
    /// ShuffleBoxes reads boxPositions at each boxParents index, so it needs at least as many
    /// entries as boxParents.
    /// </summary>
    public List<Vector2> boxPositions = new List<Vector2>();
    /// <summary>
    /// Only a default; Start replaces it with RALVENIXGameConstants.Rewards.
    /// </summary>
    public int[] RewardCoins = { 100, 150, 200, 250, 300 };
    
    /// <summary>
    /// Integer division on both bounds, and Random.Range(int,int) excludes the max, so one is
    /// added to it. Both bounds are kept at 1 or more, so the step is always positive.
    /// </summary>
    int CoinIncrementStep { get { int lo = Mathf.Max(1, Mathf.Min(RewardCoins) / 100); return Random.Range(lo, Mathf.Max(lo, Mathf.Max(RewardCoins) / 100) + 1); } }

    /// <summary>
    /// Both flags come straight from RewardSystem.instance, so reading them throws if that instance
    /// is missing, which lands in ShowRewardScreen's catch.
    /// </summary>
    bool _isrewardavailable_byinterval { get { return RewardSystem.instance.isRewardAvailable; } }
    bool _isrewardavailable_byvideo { get { return RewardSystem.instance.isRewardAvailablebyVideo; } }

    public bool IsRewardAvailable { get { return _isrewardavailable_byvideo || _isrewardavailable_byinterval; } }
    /// <summary>
    /// When PlayerPrefs has no such key, true is stored first, so unlocking by video defaults to
    /// on.
    /// </summary>
    public bool isRewardsUnlockablebyVideo { get { if (!PlayerPrefs.HasKey("isRewardsUnlockablebyVideo")) { Prime31.P31Prefs.setBool("isRewardsUnlockablebyVideo", true); } return Prime31.P31Prefs.getBool("isRewardsUnlockablebyVideo"); } set { Prime31.P31Prefs.setBool("isRewardsUnlockablebyVideo", value); } }

    void Awake()
    {
        instance = this;
        // Gathers the RewardBox components under the inactive-box panel; RewardBoxesEnable changes
        // only Rboxes.
        Rboxes2 = deactiveBoxPanel.GetComponentsInChildren<RewardBox>();        
    }
    
    void Start()
    {
        // Cleared again in CloseRewardInterface.
        RALVENIXGameConstants.RewardsOpen = true;
        RewardCoins = RALVENIXGameConstants.Rewards;
        Debug.Log("RewardCoinsLLLL"+RewardCoins);

        if (!RewardSystem.instance.isInitialized)
        {
            StartCoroutine(CheckIfRewardSystemInitialised());
        }
        else
            ShowRewardScreen();
    }

    IEnumerator CheckIfRewardSystemInitialised()
    {
        yield return new WaitUntil( ()  => RewardSystem.instance.isInitialized == true);
        ShowRewardScreen();
    }

    /// <summary>
    /// Coins go to boxes by index after both shuffles; boxes past RewardCoins.Length keep their
    /// earlier coins and index, e.g. six boxes with five values leave box 5 unchanged.
    /// </summary>
    void InitialiseRewardBoxes()
    {
        ShuffleBoxes();
        ShuffleRewards();
        for (int i = 0; i < Rboxes.Length; i++)
        {
            if (i < RewardCoins.Length)
            {
                Rboxes[i].coins = RewardCoins[i];
                Rboxes[i].index = i;
            }
        }
    }
    void Update()
    {
        // Counting runs only while the wait panel is shown, i.e. while no reward is available.
        if(TimeRemainingPanel.activeInHierarchy)
        {
            System.TimeSpan timeelapsed = RewardSystem.instance.GetRemainingTime();
            // ShowRewardScreen re-checks availability; if the reward is still not ready the panel
            // stays up and this repeats on the next frame.
            if(timeelapsed <= System.TimeSpan.Zero)
            {
                ShowRewardScreen();
            }
            TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeelapsed.Hours, timeelapsed.Minutes, timeelapsed.Seconds);
        }

    }
    void ShuffleRewards()
    {
        for (int i = 0; i < RewardCoins.Length; i++)
        {
            int TempCoinVal = RewardCoins[i];
            // Fisher–Yates: the swap index runs from i to the end, so every order is equally
            // likely. It shuffles RALVENIXGameConstants.Rewards in place, because Start assigns
            // that same array.
            int rand = Random.Range(i, RewardCoins.Length);
            RewardCoins[i] = RewardCoins[rand];
            RewardCoins[rand] = TempCoinVal;
        }
    }

    /// <summary>
    /// Moves each box parent to a shuffled position and then disables the boxes; ShowRewardScreen
    /// enables them again only when a reward is available.
    /// </summary>
    void ShuffleBoxes()
    {
        ListShuffle.Shuffle<Vector2>(boxPositions);
        for (int i = 0; i < boxParents.Count; i++)
        {
            boxParents[i].transform.GetComponent<RectTransform>().anchoredPosition = boxPositions[i];
        }
       
        RewardBoxesEnable(false);
    }

    /// <summary>
    /// Shows exactly one of the two box panels and sets every Rboxes button's interactable flag to
    /// match.
    /// </summary>
    void RewardBoxesEnable(bool enable)
    {
        
        Debug.Log("<Reward box>   enable::::::::" +enable);
        if(enable)
        {
            deactiveBoxPanel.SetActive(false);
            BoxesPanel.SetActive(true);
        }
        else
        {
            BoxesPanel.SetActive(false);
            deactiveBoxPanel.SetActive(true); ;
        }
        for (int i = 0; i < Rboxes.Length; i++)
        {
            Rboxes[i].BoxButton.interactable = enable;
        }
    }

    /// <summary>
    /// Also the target of the delayed Invoke in GiveDoubleCoins; rebuilding the screen hides the
    /// coins-won panel.
    /// </summary>
    public void CloseCoinsWonPanel()
    {
        ShowRewardScreen();
    }

    public void ShowRewardScreen(bool byvideo = false)
    {
        try
        {
            ConfettiAnimation.gameObject.SetActive(false);
            Debug.Log("<Reward box> ShowRewardScreen::::::" + byvideo + "   _isrewardavailable_byvideo:" +_isrewardavailable_byvideo+ "   _isrewardavailable_byinterval:" +_isrewardavailable_byinterval + "   RALVENIXGameConstants.RewardIntervalTime :  " + RALVENIXGameConstants.RewardIntervalTime);
            // With no braces this if guards only the CheckifRewardsAvailable call below, so the
            // interval check runs only when no video reward is pending.
            if (!_isrewardavailable_byvideo)

           RewardSystem.instance.CheckifRewardsAvailable();
            RewardScreenPanel.SetActive(false);
            CoinsWonPanel.SetActive(false);
            DoubleItButton.gameObject.SetActive(true);
            InitialiseRewardBoxes();
            // Available: boxes and title show and the timer hides. Not available: the timer shows,
            // plus the collect button if video unlocking is on.
            TimeRemainingPanel.SetActive(!IsRewardAvailable);
            CollectNowButton.gameObject.SetActive(!IsRewardAvailable && isRewardsUnlockablebyVideo);
            RewardBoxesEnable(IsRewardAvailable);
            Title.gameObject.SetActive(IsRewardAvailable);
            RewardScreenPanel.SetActive(true);
        }
        catch
        {
            // Any exception, such as a missing RewardSystem instance, leaves the panels as already
            // set and only reassigns coins to boxes.
            InitialiseRewardBoxes();
        }
    }
    public void RewardBoxOpened(int coins, int boxNo)
    {
        // int.Parse throws on a non-numeric EventCount, which stops the method before any coins
        // are given.
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", int.Parse(GameDatas.instance.EventCount)+1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("gift_box_coins_collected", "coins", coins);
        TotalRewardCoinsEarned = 0;
        // The closed box sprite is copied first, and ChangeSprite swaps it for the opened one half
        // a second later.
        BoxWon.sprite = Rboxes[boxNo].BoxButton.image.sprite;
        Invoke("ChangeSprite",0.5f);
        RewardScreenPanel.SetActive(false);
        _coinsWon = coins;
        DoubleItButton.gameObject.SetActive(true);
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box", coins);
        UpdateCoinsWonPanel(coins);
        try
        {
            // Exceptions from the timer reset are ignored; the coins were already added above.
            RewardSystem.instance.ResetTimer();

        }
        catch { }
      
      
    }

    /// <summary>
    /// Maps the closed box sprite's name to an opened sprite by index; an unmatched name keeps the
    /// current sprite, but confetti still plays.
    /// </summary>
    public void ChangeSprite()
    {
        string SpriteName = BoxWon.sprite.name;
        Debug.Log("BoxWon.sprite:::::" + BoxWon.sprite.name);
        switch (SpriteName)
       {
            case "Gift_BlueShine":
                BoxWon.sprite = BoxOpen[0];
                break;
            case "Gift_RedShine":
                BoxWon.sprite = BoxOpen[1];
                break;
            case "Gift_YellowShine":
                BoxWon.sprite = BoxOpen[2];
                break;
            case "Gift_PinkShine":
                BoxWon.sprite = BoxOpen[3];
                break;
            case "Gift_GreenShine":
                BoxWon.sprite = BoxOpen[4];
                break;      
        }
        ConfettiAnimation.gameObject.SetActive(true);
        ConfettiAnimation.Play();
        BoxWon.SetNativeSize();
    }

    public void UpdateCoinsWonPanel(int Woncoins)
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so it reads the balance
        // before the addition below; e.g. balance 1000 and 200 won gives a count from 1000 to
        // 1200.
        StopCoroutine("TotalCoinUpdateAnimation");
        StartCoroutine("TotalCoinUpdateAnimation", Woncoins);
        CoinsWonPanel.SetActive(true);
        TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();
        RALVENIXGameConstants.rewardSystemCoinsEarned += Woncoins;
        TotalRewardCoinsEarned += Woncoins;
        Debug.Log("TotalRewardCoinsEarned:::::::::::" + TotalRewardCoinsEarned);
        CoinsWon.text = TotalRewardCoinsEarned.ToString();
        RALVENIXGameConstants.coinBalance += Woncoins;
        // The score display may not exist in the loaded scenes, hence the null check.
        if (ScoreHandlerScript.instance != null) ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        RALVENIXGameConstants.CoinsEarned += Woncoins;
        _totalcoinsearned += Woncoins;
    }

    /// <summary>
    /// Counts the shown balance up by a small random step each frame, e.g. 150 coins at steps of 1
    /// to 3 take about 75 frames, and then shows the exact target.
    /// </summary>
    IEnumerator TotalCoinUpdateAnimation(int coins)

    {
        int prevCoinBalance = RALVENIXGameConstants.coinBalance;
        int coinsWon = coins;
        int targetcoinbalance = prevCoinBalance + coins;
        Debug.Log("targetcoinbalance::::::::::::::::::::::" + targetcoinbalance + "     coins::::" + coins + "    RALVENIXGameConstants.coinBalance:" + RALVENIXGameConstants.coinBalance);

        while (coins > 0)
                {
                    // The two reads of CoinIncrementStep draw separately, so coins and the shown
                    // balance can step by different amounts; the text set after the loop is still
                    // the target.
                    coins -= CoinIncrementStep;
                    prevCoinBalance += CoinIncrementStep;
                    TotalCoinsDisplay.text = prevCoinBalance.ToString();
                    // While the coin particles are not emitting, the target total replaces the
                    // counted value and the loop waits an extra frame per step.
                    if (!CoinAnimation.isEmitting)
                    {
                        TotalCoinsDisplay.text = targetcoinbalance.ToString();
                        CoinAnimation.Stop();
                        yield return null;
                    }
                    yield return null;
                }
                TotalCoinsDisplay.text = targetcoinbalance.ToString();
                CoinAnimation.Stop();
        }

        

    /// <summary>
    /// Only logs analytics and requests the video; nothing in this class changes the timer here.
    /// </summary>
    public void WatchVideoToResetRewardTimer()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "Level", int.Parse(GameDatas.instance.EventCount)+1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "Level", GameDatas.instance.contestId + 1);
        }
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.CollectNow_ID);
    }

    private void OnApplicationFocus(bool focus)
    {
        
    }

    public void WatchVideoToDoubleCoins()
    {
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.REWARDBOX_ID);
    }

    /// <summary>
    /// Adds the last box's coins once more, e.g. a 200 box brings the panel total to 400, hides the
    /// double button, restarts confetti by toggling it off and on, and returns to the box screen
    /// after five seconds.
    /// </summary>
    public void GiveDoubleCoins()
    {
        Debug.Log("_coinsWon::::" + _coinsWon);
        int DoubleCoins = _coinsWon;
        CoinsWonCaptionText.text = "TOTAL WON";
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box_double", DoubleCoins);
        UpdateCoinsWonPanel(DoubleCoins);
        DoubleItButton.gameObject.SetActive(false);
        ConfettiAnimation.gameObject.SetActive(false);
        ConfettiAnimation.gameObject.SetActive(true);
        
        ConfettiAnimation.Play();
        Invoke("CloseCoinsWonPanel", 5f);
    }

    public void CloseRewardInterface()
    {
        RALVENIXGameConstants.RewardsOpen = false;
        // Unloads the Rewards scene asynchronously; the flag is cleared first.
        SceneManager.UnloadSceneAsync("Rewards");
    }
    public void Goback()
    {
        // Back from the won panel returns to the box screen; from the box screen it closes the
        // scene.
        if (CoinsWonPanel.activeInHierarchy)
        {
            CloseCoinsWonPanel();
        }
        else
            CloseRewardInterface();
    }

    public void openStore()
    {
        // Loads the store on top of the current scene instead of replacing it.
        GameMethods.loadAdditive("Store",string.Empty);
    }
}
