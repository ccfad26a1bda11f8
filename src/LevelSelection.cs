/*
 * Runs the level-selection screen. On Start it shows a banner ad unless ads are removed, and it
 * restarts music when arriving from gameplay. It then shows either the current theme's intro panel
 * or the level grid, depending on GameData.fromGame. Level and LevelFromPopup set the level
 * constants and start levelFadeOut, which counts the play and loads the Gameplay scene. BuyEnergy
 * charges coins, adds energy and then retries the remembered levelNo through LevelFromPopup, while
 * UpdateText refreshes the coin labels every two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public GameObject themeIntro;
    public GameObject backBtn;
    public GameObject star;
    public CanvasGroup levels;
    public Text themeText;
    public Text totalStars;
    public Text totalCoins;
    public Text totalCoinsOnPopup;
    public Text cost1;
    public Text cost2;
    public GameObject[] themeIntros;
    public Image themeIntroTitle;
    public Image bg;
    public Text themeIntroText;
    public AudioClip bgMusic;
    public GameObject insufficientCoinsPopup;
    bool fadingOut = false;
    public GameObject energyNotFullPopup;
    bool contAnyway;
    public Image judgeIcon;
    public Text lockedFSText;
    public Text fashioshowtest;
    /// <summary>
    /// Last level picked through Level, replayed by LevelFromPopup after energy is bought; stays 1
    /// if Level was never called.
    /// </summary>
    int levelNo = 1;


    void Start()
    {
        //start banner here!
        if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0)
        {
            string bannerID;
            if (DeviceSize.isPhone())
                bannerID = GameData.PhoneBannerID;
            else
                bannerID = GameData.TabBannerID;
            MoPubHelper.showBanner(bannerID);
        }
        // Music restarts only when the previous scene set "from game"; the flag is cleared and
        // "from level select" is set, marking this screen as the last one entered.
        if (PlayerPrefs.GetInt("from game", 0) == 1)
        {
            AudioManager.PlayBGM(bgMusic);
        }
        PlayerPrefs.SetInt("from game", 0);
        PlayerPrefs.SetInt("from level select", 1);

        cost1.text = InventoryHandler.Energy1Cost.ToString();
        cost2.text = InventoryHandler.Energy2Cost.ToString();
        Loader.loaded = true;
        // themeNumber is 1-based: for theme 3 the background loads from "Bg/Theme_3" and the intro
        // uses themeIntros[2] and themeIntroTexts[2].
        if (!GameData.fromGame)
        {
            Sprite themeBgSprite = Resources.Load<Sprite>("Bg/Theme_" + LevelData.themeNumber);
            bg.sprite = themeBgSprite;
            levels.gameObject.SetActive(false);
            backBtn.SetActive(false);
            star.SetActive(false);
            themeText.gameObject.SetActive(false);
            themeIntros[LevelData.themeNumber - 1].SetActive(true);
            themeIntroTitle.preserveAspect = true;
            themeIntroText.GetComponent<TextLocalize>().key = GameData.themeIntroTexts[LevelData.themeNumber - 1];
            themeIntro.SetActive(true);
        }
        else
        {
            levels.gameObject.SetActive(true);
            backBtn.SetActive(true);
            themeText.gameObject.SetActive(true);
            themeIntro.SetActive(false);
        }
        totalStars.text = StarHandler.StarCount.ToString();
        themeText.text = GameData.themeNames[LevelData.themeNumber - 1].ToUpper();
        totalCoins.text = CoinHandler.CoinCount.ToString();
        GameData.storeSource = "Coins Button";
        // The first call comes after 2 seconds and then repeats every 2 seconds; the string must
        // match the UpdateText method name exactly.
        InvokeRepeating("UpdateText", 2f, 2f);
        // The flag is cleared before the ad call, so each homeTap yields at most one interstitial.
        if (GameData.homeTap)
        {
            GameData.homeTap = false;
            if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0)
            {
                MoPubHelper.showInterstitial(string.Empty);
            }
        }
    }
    /// <summary>
    /// n of 1 charges Energy1Cost for 5 energy and n of 2 charges Energy2Cost for 10; any other n
    /// does nothing. Transact reports whether the coins were taken. On success
    /// LevelFromPopup(false) starts levelNo if energy is now above zero. On failure the
    /// insufficient-coins popup opens. The logged price comes from the "Energy1Price" or
    /// "Energy2Price" prefs, not from the cost actually charged.
    /// </summary>
    public void BuyEnergy(int n)
    {
        switch (n)
        {
            case 1:
                if (CoinHandler.Transact(InventoryHandler.Energy1Cost))
                {
                    EnergyHandler.EnergyCount = (EnergyHandler.EnergyCount + 5);
                    LevelFromPopup(false);
                    GAHelper.LogEvent("Out of Energy - Get Half", "Cost", PlayerPrefs.GetInt("Energy1Price").ToString(), 1L);
                    GAHelper.LogEvent("Out of Energy - Buy Half", "Cost", PlayerPrefs.GetInt("Energy1Price").ToString(), 1L);
                    GameData.storeSource = "Popup - Out of Time";
                    GAHelper.LogEvent("Out Of Energy - Buy", "Tap");
                }
                else
                {
                    // The "Get Half" event is logged on both outcomes, so it counts attempts,
                    // while "Buy Half" counts only successes.
                    GAHelper.LogEvent("Out of Energy - Get Half", "Cost", PlayerPrefs.GetInt("Energy1Price").ToString(), 1L);
                    GAHelper.LogEvent("Out of Energy - Not Enough Coins", "Tap");
                    insufficientCoinsPopup.SetActive(true);
                }
                break;
            case 2:
                if (CoinHandler.Transact(InventoryHandler.Energy2Cost))
                {
                    EnergyHandler.EnergyCount = (EnergyHandler.EnergyCount + 10);
                    GAHelper.LogEvent("Out of Energy - Get Full", "Cost", PlayerPrefs.GetInt("Energy2Price").ToString(), 1L);
                    GAHelper.LogEvent("Out of Energy - Buy Full", "Cost", PlayerPrefs.GetInt("Energy2Price").ToString(), 1L);
                    GAHelper.LogEvent("Out Of Energy - Buy", "Tap");
                    LevelFromPopup(false);
                }
                else
                {
                    insufficientCoinsPopup.SetActive(true);
                    GAHelper.LogEvent("Out of Energy - Get Full", "Cost", PlayerPrefs.GetInt("Energy2Price").ToString(), 1L);
                    GAHelper.LogEvent("Out of Energy - Not Enough Coins", "Tap");
                }
                break;
        }
    }

    /// <summary>
    /// Both coin labels read CoinHandler.CoinCount, so coins spent here or in the Store scene show
    /// within two seconds.
    /// </summary>
    void UpdateText()
    {
        totalCoins.text = CoinHandler.CoinCount.ToString();
        totalCoinsOnPopup.text = CoinHandler.CoinCount.ToString();
    }

    IEnumerator levelFadeIn()
    {
        while (levels.alpha < 1f && !fadingOut)
            yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// yield return 0 waits one frame before the counter is touched. The count is reloaded from
    /// prefs, incremented and saved, so it survives restarts. Only every tenth play (10, 20, 30…)
    /// sends an analytics event, and the Gameplay scene then replaces this one.
    /// </summary>
    IEnumerator levelFadeOut()
    {
        fadingOut = true;
        fadingOut = false;
        yield return 0;
        GameData.gamePlayCount = PlayerPrefs.GetInt("gamePlayCount");
        GameData.gamePlayCount++;
        PlayerPrefs.SetInt("gamePlayCount", GameData.gamePlayCount);
        if (GameData.gamePlayCount % 10 == 0)
        {
            GAHelper.LogEvent("Gameplays", GameData.gamePlayCount.ToString(), IntroductionUI.AD_ID, 1L);
        }
        Application.LoadLevel("Gameplay");
    }

    public void Level(int n)
    {
		// levelNo is stored before the constants are set so a later LevelFromPopup replays the
		// same level.
		levelNo = n;
		LevelData.SetLevelConstants(n);
        StartCoroutine(levelFadeOut());
    }

    /// <summary>
    /// showEvent marks the "Never Mind" choice. With energy above zero the level starts; otherwise
    /// the energy popup is closed and the level grid restored.
    /// </summary>
    public void LevelFromPopup(bool showEvent)
    {
        Debug.Log("EnergyHandler.EnergyCount:" + EnergyHandler.EnergyCount);
        if (showEvent)
        {
            GAHelper.LogEvent("Out of Energy - Never Mind", "Tap");
            Debug.Log("out of energy - never mind");
        }
        if (EnergyHandler.EnergyCount > 0)
        {
            LevelData.SetLevelConstants(levelNo);
            StartCoroutine(levelFadeOut());
        }
        else
        {
            ClosePopup(energyNotFullPopup);
        }
    }

    public void OpenPopup(GameObject popup)
    {
        popup.SetActive(true);
    }

    public void LevelPopupText(bool fashionShow)
    {
        // Resources.Load returns null when no sprite exists at "JudgeIcon/description-<theme>",
        // leaving the icon empty.
        Sprite judge = Resources.Load<Sprite>("JudgeIcon/description-" + LevelData.themeNumber);
        Debug.Log("JUDGE******:" + judge + LevelData.themeNumber);
        judgeIcon.sprite = judge;
        if (fashionShow)
        {
            fashioshowtest.gameObject.SetActive(true);
            lockedFSText.gameObject.SetActive(false);
        }
        else
        {
            fashioshowtest.gameObject.SetActive(false);
            lockedFSText.gameObject.SetActive(true);
            // Random.Range with ints excludes the upper bound, so the index is 0 or 1 and each
            // locked text is picked about half the time.
            string pick = new string[] { "LOCKED_TEXT_2", "LOCKED_TEXT_1" }[Random.Range(0, 2)];
            lockedFSText.GetComponent<TextLocalize>().key = pick;
        }
    }
    /// <summary>
    /// n of 2 to 4 logs "Level N" and 5 logs "Fashion Show", each under the current theme's name;
    /// other values log nothing.
    /// </summary>
    public void LockedLevelFlurry(int n)
    {
        switch (n)
        {
            case 2:
                {
                    GAHelper.LogEvent("Level Locked Popup - " + GameData.themeNames[LevelData.themeNumber - 1], "Source", "Level 2", 1L);
                    break;
                }
            case 3:
                {
                    GAHelper.LogEvent("Level Locked Popup - " + GameData.themeNames[LevelData.themeNumber - 1], "Source", "Level 3", 1L);
                    break;
                }
            case 4:
                {
                    GAHelper.LogEvent("Level Locked Popup - " + GameData.themeNames[LevelData.themeNumber - 1], "Source", "Level 4", 1L);
                    break;
                }
            case 5:
                {
                    GAHelper.LogEvent("Level Locked Popup - " + GameData.themeNames[LevelData.themeNumber - 1], "Source", "Fashion Show", 1L);
                    break;
                }
        }
    }
  
    /// <summary>
    /// The popup needs an Animator with a "StorePanelOut" state. It is deactivated 0.4 seconds
    /// later so the exit animation can play, while the grid, back button and theme text come back
    /// at once and the star is hidden.
    /// </summary>
    public void ClosePopup(GameObject popup)
    {
        Debug.Log("CLOSEEEEE:" + popup);
        popup.GetComponent<Animator>().Play("StorePanelOut");
        StartCoroutine(closePopupLate(popup));
        backBtn.SetActive(true);
        star.SetActive(false);
        themeText.gameObject.SetActive(true);
        levels.gameObject.SetActive(true);
    }

    IEnumerator closePopupLate(GameObject popup)
    {
        yield return new WaitForSeconds(0.4f);
        popup.SetActive(false);
    }

    public void Store(bool flurry = false)
    {
        // Loading additively keeps this scene and its state alive underneath the Store.
        Application.LoadLevelAdditive("Store");
        if (flurry)
        {
            GAHelper.LogEvent("Not Enough Coins - Shop", "Tap");
        }
    }
    public void CancelStore()
    {
        GAHelper.LogEvent("Not Enough Coins - Cancel", "Tap");
    }
    public void RateUs()
    {
        EventHandler.RateUs();
    }

    public void Back()
    {
        Application.LoadLevel("ThemeSelection");
    }

    public void MoreGames()
    {
        EventHandler.MoreGames();
    }

    public void Achievements()
    {
        EventHandler.Achievements();
    }
}
