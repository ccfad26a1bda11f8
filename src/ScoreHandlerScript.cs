/*
 * Runs the results screen shown after a styling round, then routes the player onward. Start
 * branches on GameDatas.instance.onlineContest. Online play compares the player's score with the
 * bot and adds a winning bonus. Offline play animates the score and, in manageBestOutfitButton,
 * dresses the model in five stored looks and saves a thumbnail of each. Both branches turn the raw
 * score into ceil(score / 10), pay coins through a per-level multiplier, add them at once to the
 * shared counters in RALVENIXGameConstants, and log analytics. The button handlers write
 * navigation state into GameDatas.instance and RALVENIXGameConstants before they change or add
 * scenes. currentBest (0–4) indexes bestOutFits, which loadHigherModels must fill before
 * loadimages, the arrow buttons or buyOpponentAssets read it.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Awake stores the component in the static instance field, so the most recently woken results
/// screen is the one reached through ScoreHandlerScript.instance.
/// </summary>
public class ScoreHandlerScript : MonoBehaviour
{
    /// <summary>
    /// Default target that Yoyo opens. LoadYoYo replaces it with the URL stored for the current
    /// promo slot, when PlayerPrefs holds a non-empty one.
    /// </summary>
    public string yoyoClickURL = "https://play.google.com/store/apps/details?id=air.com.ralnovan.starfashiondesigner&referrer=utm_source%3Dyoyo%26utm_campaign%3DSFD_in_INT FS";

    public Sprite[] StarState_0;
    public Sprite[] StarState_1;
    public Text doubleCoinSingle;
    public Text doubleCoinMultiplayer;
    public Text mainScore;
    public Text currentScore;
    public Text multiplayerCurrentScore;
    public Text scoreLine;
    public Text styleTip;
    public Text coinsEarned;
    public Text multiplayerCoinsEarned;
    public Text totalCoin;
    public Text multiplayerBonusCoin;
    public GameObject loadingPopup;
    public GameObject timerLoseTextPatch;
    public GameObject coinEarnedPatch;
    public GameObject winningBonusPatch;
    public GameObject profileTutorial;
    public GameObject unlockPanel;
    public GameObject mainPanel;
    public GameObject bestScorePanel;
    public GameObject appRater;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject alsoPlay;
    public GameObject onlinePanel;
    public GameObject offlinePanel;
    public GameObject multiplayerDoubleCoin;
    public GameObject doubleCoin;
    public GameObject dailyRewardBtn;
    public GameObject dailyRewardBlip;
    public GameObject dailyRewardBlip2;
    public GameObject GOByoyo;
    public GameObject backButton;
    public GameObject coinAnim;
    public GameObject model;
    public GameObject eventPatch;
    public Text unlockTitleText;
    public Text unlockContentText;
    public Text eventName;
    public Text winloseText;
    public Image googlePlayerImage;
    public Image googlePlayerTutorial;
    /// <summary>
    /// Fixed pools of result messages, grouped from the best reaction (titles and textOption1) down
    /// to the weakest (textOption3).
    /// </summary>
    private string[] titleTexts = { "Awesome!", "Wow!", "Superb!", "Congrats!", };
    private string[] textOption1 = { "Wow, the client loved it!", "We received a fab response!", "Superb, she loved the look!", };
    private string[] textOption2 = { "That was good! Keep going!", "Nice styling!", "Good work! Let's keep it up!", };
    private string[] textOption3 = { "The client is not too pleased!", "Let’s try styling better!", "It was okay, let’s try again!", };
    /// <summary>
    /// handleRewardButton and handleRewardCollected switch on only the "available" object that
    /// belongs to the current mode, online or offline. They switch both "unavailable" objects on or
    /// off together.
    /// </summary>
    public GameObject reward_Available, reward_Available_online;
    public GameObject reward_Unavailable, reward_Unavailable_offline;
    public Image unlockImage;
    public RawImage yoyoRawImage;
    /// <summary>
    /// manageBestOutfitButton writes one thumbnail into each index from 0 to 4, so this list needs
    /// at least five entries.
    /// </summary>
    public List<RawImage> bestScorePatchArr;
    public bool showingApprater = false;
    /// <summary>
    /// Starts expanded. ToggleBuyButton flips it and mirrors the new value onto buyButtonExpanded.
    /// </summary>
    bool isButtonExpanded = true;
    public GameObject offerSinglePlayer, offerMultiplayer;
    public GameObject scorePatch;
    public GameObject buyButtonExpanded;
    public GameObject buyButtonLock;

    public SpriteRenderer propSprite;
    public SpriteRenderer model_face;
    public SpriteRenderer model_body;
    public SpriteRenderer inGameBG;
    public SpriteRenderer dressSprite;
    public SpriteRenderer topSprite;
    public SpriteRenderer pantSprite;
    public SpriteRenderer pantSkirtSprite;
    public SpriteRenderer shoesSprite;
    public SpriteRenderer longshoesSprite;
    public SpriteRenderer bagSprite;
    public SpriteRenderer hairSprite;
    public SpriteRenderer accessorySprite;
    public SpriteRenderer accessoryBodySprite;
    public SpriteRenderer accessoryFaceSprite;
    public SpriteRenderer beachSprite;
    public SpriteRenderer jewellerySprite;
    public SpriteRenderer inner_top;
    public SpriteRenderer inner_bottom;
    public SpriteRenderer default_shoe;
    public SpriteRenderer default_hair;
    public SpriteRenderer eyesSprite;
    public SpriteRenderer lipsSprite;
    public SpriteRenderer default_eyes;
    public SpriteRenderer default_lips;
    public List<Sprite> unlockedSprites;
    /// <summary>
    /// One list of Table entries for each of five best looks. Start's offline branch allocates the
    /// array and loadHigherModels fills it, so it stays null in online mode.
    /// </summary>
    List<Table>[] bestOutFits;
    /// <summary>
    /// Index of the best look on display, kept between 0 and 4 by the arrow handlers. loadimages
    /// reads it to choose which look to apply.
    /// </summary>
    public int currentBest = 0;
    public static ScoreHandlerScript instance;
    public string layerCategory;
    public TextAsset xmlFile = null;
    /// <summary>
    /// Base coins for an online round: ceil(score / 10) × the event multiplier, before any winning
    /// bonus.
    /// </summary>
    public int multiplayerCoinsRewarded;
    /// <summary>
    /// Coins actually credited for this round. Online this is base plus bonus; offline it is
    /// ceil(score / 10) × the level multiplier.
    /// </summary>
    public int coinsRewarded;
    public int coinMultiplier;
    /// <summary>
    /// Extra coins for beating the bot: the base coins × RALVENIXGameConstants.BonusMultiplier, or
    /// 0 on a loss or time-up.
    /// </summary>
    public int winningBonusCoin;
    /// <summary>
    /// Coins granted by RewardDoubleCoins after the rewarded video. Start computes it from the base
    /// coins times a randomly chosen entry of RewardCoinMultiplier.
    /// </summary>
    public int doubleCoinReward;
    /// <summary>
    /// Only CalculateCurrentDate sets these. openDailyRewards stores now as the new reward date.
    /// </summary>
    double timeDiff;
    DateTime now;

    /// <summary>
    /// Both offer buttons are hidden when there is no network. With network, they are hidden when
    /// no offer is running or the upsell flag is 0. Otherwise they keep the state the scene gave
    /// them.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Marks that the results screen is the active context for the promotions code.
        PromotionsManager.isEndScreen = true;

        if (!EventButtonUtility.NetworkAvailable())
        {
            offerSinglePlayer.SetActive(false);
            offerMultiplayer.SetActive(false);
        }
        else
        {
            if (PromotionsManager.runningOffer <= 0 || PromotionsManager.FirebaseShowUpsellInStore == 0)
            {
                offerSinglePlayer.SetActive(false);
                offerMultiplayer.SetActive(false);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // Loads the avatar first, so the profile images are set before any panel is shown.
        showPlayerImage();
        // EventCount is parsed with int.Parse further down (the level label and analytics). An
        // empty string would throw, so online rounds fall back to "0".
        if (GameDatas.instance.onlineContest)
        {
            if (GameDatas.instance.EventCount == string.Empty)
            {
                GameDatas.instance.EventCount = "0";
            }
        }

        dailyRewardBtn.SetActive(false);
        GAHelper.LogEvent("End Screen", "Tap");
        GAHelper.LogRichEvent("End Screen");
        RALVENIXAdHelper.CheckForInterstitial();
        EtceteraAndroid.hideProgressDialog();
        // Online (style event) branch. The online panel replaces the offline one, and the payout
        // includes a win or lose outcome against the bot.
        if (GameDatas.instance.onlineContest)
        {
            onlinePanel.SetActive(true);
            offlinePanel.SetActive(false);

            // A time-up loss pays nothing. Coins and bonus are zeroed and the bonus and
            // double-coin UI is hidden. multiplayerCoinsRewarded is not recalculated here, so its
            // label shows whatever the field already holds.
            if (RALVENIXGameConstants.showTimeUpLoseScreen)
            {
                coinEarnedPatch.SetActive(false);
                winloseText.text = "You Lose!";
                coinsRewarded = 0;
                winloseText.text = string.Empty;
                winningBonusCoin = 0;
                multiplayerDoubleCoin.SetActive(false);
                winningBonusPatch.SetActive(false);
                timerLoseTextPatch.SetActive(true);
                scorePatch.SetActive(false);
                // Shows the score divided by 10 to one decimal place, for example a raw score of
                // 87 shows as 8.7.
                multiplayerCurrentScore.text = Math.Round((double)(GameDatas.instance.myCurrentScore / 10.0f), 1).ToString();
                multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString();

                GAHelper.LogFireBaseEvent("submit_level", "result", "lose");
                GAHelper.LogFireBaseEvent("submit_level", "reason", "time_up");
            }
            else
            {
                scorePatch.SetActive(true);
                timerLoseTextPatch.SetActive(false);

                // The running total uses the rounded-up value: a raw score of 87 adds ceil(8.7) =
                // 9.
                RALVENIXGameConstants.multiplayerTotalScore += Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f);
                multiplayerCurrentScore.text = Math.Round((double)(GameDatas.instance.myCurrentScore / 10.0f), 1).ToString();
                // The coin multiplier is read from the event JSON under the key MultiplayerIndex
                // converted to a string, using the field coin_multiplier_per_level.
                coinMultiplier = GameDatas.instance.multiplayerCoinMultiplier[GameDatas.instance.MultiplayerIndex.ToString()]["coin_multiplier_per_level"].AsInt;

                // Example: a raw score of 87 gives ceil(8.7) = 9, and with a multiplier of 3 that
                // pays 27 base coins.
                multiplayerCoinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) * coinMultiplier;
                multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString();

                // Only a strictly higher score wins. A tie with botScore takes the lose branch
                // with no bonus.
                if (GameDatas.instance.myCurrentScore > GameDatas.instance.botScore)
                {
                    // Continuing the example: 27 base coins with a BonusMultiplier of 2 gives a
                    // 54-coin winning bonus.
                    winningBonusCoin = multiplayerCoinsRewarded * RALVENIXGameConstants.BonusMultiplier;
                    // The localized win or lose label is attached by adding a TextLocalize
                    // component at runtime and setting its key.
                    TextLocalize TL = winloseText.gameObject.AddComponent<TextLocalize>();
                    TL.key = "you_won";
                    GAHelper.LogFireBaseEvent("submit_level", "result", "win");
                }
                else
                {
                    TextLocalize TL = winloseText.gameObject.AddComponent<TextLocalize>();
                    TL.key = "you_lose";
                    winningBonusCoin = 0;
                    GAHelper.LogFireBaseEvent("submit_level", "result", "lose");
                    winningBonusPatch.SetActive(false);
                }
            }

            // The level label is 1-based: EventCount "0" becomes "SE - Level1".
            RALVENIXGameConstants.lastPlayedLevel = "SE - Level" + (int.Parse(GameDatas.instance.EventCount) + 1);
            GAHelper.LogEvent("End Screen - SE", "Tap");
            // The credit is base plus bonus, 27 + 54 = 81 in the example. On a time-up loss the
            // bonus is 0.
            coinsRewarded = multiplayerCoinsRewarded + winningBonusCoin;

            // The double-coin offer ignores the winning bonus. Example: 27 base coins × a picked
            // multiplier of 1.5 = 40.5, rounded up to 41. Next(0, Length) can pick any index of
            // the array.
            doubleCoinReward = Mathf.CeilToInt(multiplayerCoinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);

            multiplayerBonusCoin.text = winningBonusCoin.ToString() + " Winning Bonus!";
            styleTip.text = string.Empty;
            // Coins go to the balance and lifetime counters as soon as the screen opens, whichever
            // button the player presses next.
            RALVENIXGameConstants.coinBalance += coinsRewarded;
            RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
            RALVENIXGameConstants.EarnedCoin += coinsRewarded;
            totalCoin.text = (RALVENIXGameConstants.coinBalance).ToString();

            //Firebase Event Logging					
            GAHelper.LogFireBaseEvent("submit_level", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("submit_level", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
            GAHelper.LogFireBaseEvent("submit_level", "assest_id", RALVENIXGameConstants.outfitID);
            GAHelper.LogFireBaseEvent("submit_level", "time_spent", GameDatas.instance.timeSpent);
            GAHelper.LogFireBaseEvent("submit_level", "coin_earned", coinsRewarded);
            GAHelper.LogFireBaseEvent("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("submit_level", "score", Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f));
            GAHelper.LogFireBaseEvent("submit_level", "bot_score", Mathf.CeilToInt(GameDatas.instance.botScore / 10.0f));
            GAHelper.LogFireBaseEvent("submit_level", "event_name", InGameScript.instance.EventName.ToString());
            GAHelper.LogFireBaseEvent("total_coins_earned", "levels", coinsRewarded);
            GAHelper.UserProperty("total_coins_earned", coinsRewarded);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);


        }
        else
        {
            // Offline (style diary) branch. contestId is 0-based, so the level label adds 1.
            RALVENIXGameConstants.lastPlayedLevel = "SD - Level" + (GameDatas.instance.contestId + 1);
            GAHelper.LogEvent("End Screen - SD", "Tap");
            onlinePanel.SetActive(false);
            offlinePanel.SetActive(true);
            // Animates the displayed score up from 0 while the rest of Start continues.
            StartCoroutine(showScore(Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f)));
            RALVENIXGameConstants.totalScore += Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f);

            // Bands use the rounded-up score: a raw score of 75 becomes 8 and lands in the top
            // band.
            if (Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) >= 8)
            {
                // scoredAboveEight makes the achievement fire only once across sessions, not on
                // every high score.
                if (!RALVENIXGameConstants.scoredAboveEight)
                {
                    GooglePlus.Achievement(RALVENIXGameConstants.IFS_SCORE_ABOVE_8);
                    RALVENIXGameConstants.scoredAboveEight = true;
                }

                // Next(1, 3) returns 1 or 2, so the key ends in _1 or _2.
                scoreLine.GetComponent<TextLocalize>().key = "scoregreaterthan7_" + new System.Random().Next(1, 3);
            }
            else if (Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) >= 5 && Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) < 8)
            {
                // Rounded scores of 5 to 7 land here.
                scoreLine.GetComponent<TextLocalize>().key = "scoregreaterthan4_" + new System.Random().Next(1, 1);
            }
            else
            {
                // Rounded scores below 5 pick between two localized keys, _1 and _2.
                scoreLine.GetComponent<TextLocalize>().key = "scorelessthan4_" + new System.Random().Next(1, 3);
            }
            // The multiplier is keyed by the 1-based level number. A configured value of 0 or less
            // is raised to 1, so a level always pays at least its rounded score.
            coinMultiplier = GameDatas.instance.coinMultiplier[((GameDatas.instance.contestId) + 1).ToString()]["coin_multiplier_per_level"].AsInt;
            if (coinMultiplier <= 0)
            {
                coinMultiplier = 1;
            }
            // Example: a raw score of 43 becomes ceil(4.3) = 5, times a multiplier of 4, for 20
            // coins.
            coinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) * coinMultiplier; ;
            coinsEarned.text = coinsRewarded.ToString();
            styleTip.text = string.Empty;
            RALVENIXGameConstants.coinBalance += coinsRewarded;
            RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
            RALVENIXGameConstants.EarnedCoin += coinsRewarded;
            totalCoin.text = (RALVENIXGameConstants.coinBalance).ToString();
            GAHelper.LogEvent("SD Submit - Level " + (GameDatas.instance.contestId + 1), "Tap");

            //Firebase Event Logging
            GAHelper.LogFireBaseEvent("submit_level", "coin_earned", coinsRewarded);
            GAHelper.LogFireBaseEvent("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("submit_level", "score", Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f));
            GAHelper.LogFireBaseEvent("submit_level", "event_name", InGameScript.instance.EventName.ToString());
            GAHelper.LogFireBaseEvent("total_coins_earned", "levels", coinsRewarded);
            GAHelper.UserProperty("total_coins_earned", coinsRewarded);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

            // Five slots, one per best look. They must exist before loadHigherModels assigns into
            // them.
            bestOutFits = new List<Table>[5];

            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("screen", "end_screen", "style_events");
            }
            else
            {
                GAHelper.LogFireBaseEvent("screen", "end_screen", "style_diary");
            }

            // The offline double-coin amount uses the full credited coins, since there is no bonus
            // here.
            doubleCoinReward = Mathf.CeilToInt(coinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);

            // The body and default lips are set before the thumbnails are rendered, so the renders
            // show the right model.
            loadModel();

            // Any failure while reading the looks or rendering them drops the best-outfit feature
            // for this screen. The panel is hidden, back navigation is restored and the index goes
            // back to 0.
            try
            {
                loadHigherModels();
                manageBestOutfitButton();
            }
            catch (Exception e)
            {
                Debug.LogError("WIFI Off Error : " + e);
                hideBestScorePanel();
                backButton.SetActive(true);
                currentBest = 0;
            }
        }

        // Runs after the mode is decided, because it shows the online or offline reward object
        // depending on onlineContest.
        handleRewardButton();

        // Both labels show the same value. Only the panel for the current mode is visible.
        doubleCoinSingle.text = doubleCoinReward.ToString();
        doubleCoinMultiplayer.text = doubleCoinReward.ToString();
        mainScore.text = (RALVENIXGameConstants.coinBalance).ToString();


        if (!EventButtonUtility.NetworkAvailable())
        {
            //FALLBACK OFFLINE event count
            RALVENIXGameConstants.offlineLevelPlayedCount++;
        }
        // Keeps a separate play count for each mode and sends it as a user property. The promo
        // object is hidden in both modes.
        if (GameDatas.instance.onlineContest)
        {
            RALVENIXGameConstants.FBOnlinePlayedLevelCount++;
            GAHelper.UserProperty("events_played", RALVENIXGameConstants.FBOnlinePlayedLevelCount);
            GOByoyo.SetActive(false);
        }
        else
        {
            RALVENIXGameConstants.FBOfflinePlayedLevelCount++;
            GAHelper.UserProperty("style_diary_played", RALVENIXGameConstants.FBOfflinePlayedLevelCount);
            GOByoyo.SetActive(false);
        }
        showAppRator();
        if (!GameDatas.instance.onlineContest)
        {
            // The level bonus popup is offered when LevelBonus is non-zero, on every fifth count
            // of LevelsPlayed below 50 (0, 5, 10 … 45).
            if (RALVENIXGameConstants.LevelBonus != 0 && RALVENIXGameConstants.LevelsPlayed < 50 && RALVENIXGameConstants.LevelsPlayed % 5 == 0)
            {
                // The PlayerPrefs flag is written before the popup loads, so the same key never
                // shows the popup twice.
                if (!PlayerPrefsX.GetBool("Bonus_" + GameDatas.instance.contestId + 1))
                {
                    PlayerPrefsX.SetBool("Bonus_" + GameDatas.instance.contestId + 1, true);
                    // The coin particles are turned off so they do not play over the popup.
                    coinAnim.SetActive(false);
                    GameMethods.loadAdditive("PopUp", "levelBonus");
                }
            }
        }
        // Style events unlock once LevelsPlayed reaches the configured threshold. A threshold of 0
        // turns this path off.
        if (!RALVENIXGameConstants.multiPlayerUnlocked)
        {
            if (RALVENIXGameConstants.multiplayerUnlockViaLevel != 0)
            {
                if (RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.multiplayerUnlockViaLevel)
                {
                    GAHelper.LogEvent("Unlock - SE", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
                    GAHelper.LogEvent("Unlock - SE", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                    GAHelper.LogEvent("Unlock - SE", "Unlock Through", "Levels", 1);

                    //Firebase Event Logging
                    GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
                    GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
                    GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "levels");
                    RALVENIXGameConstants.multiPlayerUnlocked = true;
                    // When WinnerUnlockViaMultiplayer is 1, the winners section unlocks together
                    // with style events.
                    if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1)
                    {
                        RALVENIXGameConstants.winnerUnlocked = true;
                    }
                    GameMethods.loadAdditive("PopUp", "unlockStyleEvent");
                }
            }
        }

        // Style diary unlocks once EventsParticipated reaches its threshold. A threshold of 0
        // turns this path off.
        if (!RALVENIXGameConstants.SinglePlayerUnlocked)
        {
            if (RALVENIXGameConstants.SinglePlayeUnlockViaLevel != 0)
            {
                if (RALVENIXGameConstants.EventsParticipated >= RALVENIXGameConstants.SinglePlayeUnlockViaLevel)
                {
                    GAHelper.LogEvent("Unlock - SD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
                    GAHelper.LogEvent("Unlock - SD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                    GAHelper.LogEvent("Unlock - SD", "Unlock Through", "Levels", 1);

                    //Firebase Event Logging
                    GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
                    GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
                    GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "levels");

                    RALVENIXGameConstants.SinglePlayerUnlocked = true;
                    GameMethods.loadAdditive("PopUp", "unlockStyleDiary");
                }
            }
        }

        if (!RALVENIXGameConstants.ProfileTutorialShown)
        {
            RALVENIXGameConstants.ProfileTutorialShown = true;
        }

        // After at least four levels, push notifications are enabled if PNSActivated is still 0.
        // Any exception is ignored so the results screen keeps running.
        if (RALVENIXGameConstants.LevelsPlayed >= 4 && PNSManager.PNSActivated == 0)
        {
            try
            {
                PNSManager.instance.EnablePNSScript();
            }
            catch
            {

            }
        }
        // The time-up flag only applies to this screen. Clearing it stops the next results screen
        // from showing a time-up loss again.
        RALVENIXGameConstants.showTimeUpLoseScreen = false;

        if (!DeviceSize.isPhone())
        {
            // Non-phone screens enlarge the in-game background by 10% on every axis.
            inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }

    public void removeProfileTutorial()
    {
        profileTutorial.SetActive(false);
    }

    /// <summary>
    /// Chooses the body sprite from the event's model number. Models above 3 also switch the
    /// default lips to the dark variant.
    /// </summary>
    public void loadModel()
    {
        Transform pW = model_face.gameObject.transform.parent;
        model_body.sprite = ResourceLoader.Load("All_Character/Model_" + InGameScript.instance.myEvent.Model_No);
        if (InGameScript.instance.myEvent.Model_No > 3)
        {
            default_lips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
        }
    }

    /// <summary>
    /// Renders the five best looks to PNG thumbnails off screen. For each index it dresses the
    /// model, points the main camera at a 500×800 RenderTexture, reads the pixels back and writes
    /// BestScore_{contestId}_{i}.png. It then reloads that file into the matching RawImage. After
    /// the loop it restores the normal results layout with currentBest back at 0.
    /// </summary>
    public void manageBestOutfitButton()
    {
        model.SetActive(true);
        inGameBG.gameObject.SetActive(true);
        bestScorePanel.SetActive(true);

        putbg();
        mainPanel.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            currentBest = i;
            // Layers set for the previous index are not cleared before this one is applied.
            loadimages();
            string path = Application.persistentDataPath + "/BESTSCORE/BestScore_" + GameDatas.instance.contestId + "_" + i.ToString() + ".png";
            bool isExists = Directory.Exists(path);

            leftArrow.SetActive(false);
            rightArrow.SetActive(false);

            backButton.SetActive(false);

            byte[] _bytes;
            // A 500×800 target with a 24-bit depth buffer. The Texture2D below has the same size,
            // so ReadPixels copies the whole frame.
            RenderTexture rt = new RenderTexture(500, 800, 24);
            // While targetTexture is set, Render draws into rt instead of the screen.
            Camera.main.targetTexture = rt;
            Texture2D screenShot = new Texture2D(500, 800, TextureFormat.RGB24, false);
            Camera.main.Render();

            // ReadPixels copies from the active RenderTexture, so rt must be made active before
            // the read.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, 500, 800), 0, 0);
            // Both the camera target and the active RenderTexture are reset, or the camera would
            // keep drawing off screen.
            Camera.main.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            // ScreenShotName creates the BESTSCORE folder if needed and returns the same path that
            // the read-back below opens.
            string filename = ScreenShotName(500, 800, i);
            File.WriteAllBytes(filename, bytes);
            _bytes = File.ReadAllBytes(Application.persistentDataPath + "/BESTSCORE/BestScore_" + GameDatas.instance.contestId + "_" + i.ToString() + ".png");
            // LoadImage resizes this 2×2 placeholder to the decoded PNG's real size.
            Texture2D _texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            _texture.LoadImage(_bytes);
            bestScorePatchArr[i].texture = _texture as Texture;
        }
        // After the loop currentBest is 4, so the second branch applies. The panel is hidden just
        // below in any case.
        if (currentBest == 0)
        {
            leftArrow.SetActive(false);
            rightArrow.SetActive(true);
        }
        else if (currentBest == 4)
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(true);
        }

        backButton.SetActive(true);

        bestScorePanel.SetActive(false);
        mainPanel.SetActive(true);
        // Reset to the first look, so opening the panel later starts from index 0.
        currentBest = 0;
        model.SetActive(false);
        inGameBG.gameObject.SetActive(false);
        coinAnim.SetActive(true);
        coinAnim.GetComponent<ParticleSystem>().Play();
        eventName.text = InGameScript.instance.EventName;
    }

    /// <summary>
    /// Fetches the current time as JSON, parses currentDateTime with the format below and measures
    /// the days since RewardStoredDate. The daily-reward markers show when at least one full day
    /// has passed and fewer than 30 days have been claimed. On a request error it starts itself
    /// again as a nested coroutine.
    /// </summary>
    IEnumerator CalculateCurrentDate()
    {
        WWW www = new WWW("http://worldclockapi.com/api/json/est/now");
        while (!www.isDone)
            yield return null;
        int connectrionRetries = 0;
        int maxRetries = 3;
        string errorMessage = string.Empty;
        string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
        if (!string.IsNullOrEmpty(www.error))
        {
            if (connectrionRetries < maxRetries)
            {
                connectrionRetries = connectrionRetries + 1;
                yield return StartCoroutine(CalculateCurrentDate());
            }
            else
            {
                bool isErrorConnect = true;
                errorMessage = www.error;
            }
        }
        else
        {
            string wwwContent = www.text;
            NiobiumStudios.WorldClock worldClock = JsonUtility.FromJson<NiobiumStudios.WorldClock>(wwwContent);
            string currentTime = worldClock.currentDateTime;
            now = DateTime.ParseExact(currentTime, worldClockFMT, CultureInfo.InvariantCulture);
            now = now.AddSeconds(DateTime.Now.Second);
            timeDiff = (now - RALVENIXGameConstants.RewardStoredDate).TotalDays;
            // TotalDays of 1 or more means at least 24 hours have passed. currentDay is read from
            // PlayerPrefs, with 30 as the cap.
            if (timeDiff >= 1 && PlayerPrefs.GetInt("currentDay") < 30)
            {
                dailyRewardBlip.SetActive(true);
                dailyRewardBlip2.SetActive(true);
            }
            else
            {
                dailyRewardBlip.SetActive(false);
                dailyRewardBlip2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Records now as the reward date, clears the markers and shows the daily rewards UI. The scene
    /// is loaded additively the first time and reactivated after that.
    /// </summary>
    public void openDailyRewards()
    {
        RALVENIXGameConstants.RewardStoredDate = now;
        dailyRewardBlip.SetActive(false);
        dailyRewardBlip2.SetActive(false);
        GAHelper.LogEvent("Select Daily Reward", "Tap");
        GAHelper.LogEvent("Select Daily Reward", "Source", "Reward Button", 1);
        GAHelper.LogFireBaseEvent("select_daily_rewards", "source", "end_screen");
        RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;

        // If a DailyRewardsInterface already exists, its canvas is shown again instead of loading
        // a second copy of the scene.
        if (FindObjectOfType<NiobiumStudios.DailyRewardsInterface>() == null)
        {
            RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
            SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
        }
        else
        {
            FindObjectOfType<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.SetActive(true);
            RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
        }
    }

    /// <summary>
    /// Only counts the request and starts the rewarded video. The coins are added in
    /// RewardDoubleCoins.
    /// </summary>
    public void doubleCoins()
    {
        RALVENIXGameConstants.DoubleCoinCounter++;

        GAHelper.UserProperty("double_coin", RALVENIXGameConstants.DoubleCoinCounter);
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.DoubleBonus_ID);
    }

    /// <summary>
    /// Adds doubleCoinReward to the balance and lifetime counters, refreshes the labels and hides
    /// both double-coin buttons. Exceptions are ignored.
    /// </summary>
    public void RewardDoubleCoins()
    {
        try
        {
            RALVENIXGameConstants.coinBalance += doubleCoinReward;
            RALVENIXGameConstants.coinsEarnedOverall += doubleCoinReward;
            RALVENIXGameConstants.EarnedCoin += doubleCoinReward;

            GAHelper.LogFireBaseEvent("total_coins_earned", "video", doubleCoinReward);
            GAHelper.UserProperty("total_coins_earned", doubleCoinReward);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

            totalCoin.text = (RALVENIXGameConstants.coinBalance).ToString();
            coinsEarned.text = (2 * coinsRewarded).ToString();
            // Both buttons are hidden so the offer cannot be claimed again from this screen.
            doubleCoin.SetActive(false);
            multiplayerDoubleCoin.SetActive(false);
        }
        catch
        {
        }
    }

    public void hideUnlockPanel()
    {
        unlockPanel.SetActive(false);
    }

    /// <summary>
    /// Returns from the best-outfit view to the main results panel and hides the model and
    /// background.
    /// </summary>
    public void hideBestScorePanel()
    {
        bestScorePanel.SetActive(false);
        inGameBG.gameObject.SetActive(false);
        mainPanel.SetActive(true);
        model.SetActive(false);

    }

    /// <summary>
    /// Marks the game as rated and opens the rating URL only when a connection is available.
    /// Otherwise nothing changes.
    /// </summary>
    public void onRateClick()
    {
        if (EventButtonUtility.NetworkAvailable(true))
        {
            // Once RateUsDone is set, showAppRator stops offering the popup.
            RALVENIXGameConstants.RateUsDone = true;
            Application.OpenURL(RALVENIXGameConstants.AppRateURL);
            appRater.SetActive(false);
            mainPanel.SetActive(true);
        }
    }

    public void onRemindLaterClick()
    {
        appRater.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void hideAppRater()
    {
        mainPanel.SetActive(true);
        appRater.SetActive(false);
    }

    /// <summary>
    /// Finds the event node whose first child's text equals SinglePlayerEventID. Child 10 holds the
    /// looks. The first five looks are split on '|' into Table entries with their paths resolved,
    /// stored as bestOutFits[0..4]. An event with fewer than five looks makes this throw, which
    /// Start catches.
    /// </summary>
    private void loadHigherModels()
    {
        print("GameDatas.instance.xmls********************" + GameDatas.instance.xmls[1]);

        XmlNodeList doc = GameDatas.instance.xmls;
        for (int i = 0; i < doc.Count; i++)
        {
            string contestID = doc[i].ChildNodes.Item(0).InnerText.Trim();

            if (GameDatas.instance.SinglePlayerEventID == int.Parse(contestID))
            {
                XmlNodeList looks = doc[i].ChildNodes.Item(10).ChildNodes;
                int iter = 0;
                // iter and j advance together, so look j goes into slot j.
                for (int j = 0; j < 5; j++)
                {
                    bestOutFits[j] = new List<Table>();
                    string[] looksArray = looks.Item(iter).InnerText.Split('|');
                    foreach (string l in looksArray)
                    {
                        Table t = new Table(l);
                        t.setPaths();
                        bestOutFits[j].Add(t);
                    }
                    iter++;
                }
                // Only the first matching event is used.
                break;
            }
        }
    }

    /// <summary>
    /// Offline, the background comes from resources by 1-based event number, for example event 4
    /// loads BGS/backgrounds_5.jpg. Online, it loads the PNG at the path in onlineInGameBG.
    /// </summary>
    private void putbg()
    {
        if (!GameDatas.instance.onlineContest)
        {
            string path = "BGS/backgrounds_" + (GameDatas.instance.SinglePlayerEventID + 1).ToString() + ".jpg";
            inGameBG.sprite = ResourceLoader.LoadJPG(path);
        }
        else
        {
            inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);
        }
    }

    /// <summary>
    /// Returns null when the file does not exist. Otherwise it builds a sprite covering the whole
    /// texture with a centred pivot. LoadImage resizes the 2×2 placeholder to the file's size.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            var fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }

        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }

        return null;
    }

    /// <summary>
    /// Applies one look entry to the model's layer for that category. In every case the file name
    /// after the last '/' is split on '_': part 0 is the item type and part 1 its number. A number
    /// up to the built-in count for the category loads from resources; a higher one loads a
    /// downloaded file. For example, Top_12 with a topCount of 10 loads the persistent file.
    /// dressCords[name] then supplies x_pos, y_pos and scale. Each case has its own empty catch, so
    /// a bad entry only skips that item.
    /// </summary>
    void loadImageFromTable(Table t)
    {
        switch (t.getCategory())
        {
            // Item() gives the layer category. headaccessory goes to the face renderer,
            // bodyaccessory to the body renderer and anything else to the general renderer. Only
            // one of the three stays enabled.
            case MyGame.Category.Accessory:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());
                        if (layerCategory == "headaccessory")
                        {
                            accessoryFaceSprite.enabled = true;
                            accessorySprite.enabled = false;
                            accessoryBodySprite.enabled = false;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.accessoryCount)
                            {
                                accessoryFaceSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, accessoryFaceSprite);
                            }
                        }
                        else if (layerCategory == "bodyaccessory")
                        {
                            accessoryFaceSprite.enabled = false;
                            accessorySprite.enabled = false;
                            accessoryBodySprite.enabled = true;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.accessoryCount)
                            {
                                accessoryBodySprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(prefabName, accessoryBodySprite);
                            }
                        }
                        else
                        {
                            accessoryFaceSprite.enabled = false;
                            accessorySprite.enabled = true;
                            accessoryBodySprite.enabled = false;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.accessoryCount)
                            {
                                accessorySprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                accessorySprite.sprite = ResourceLoader.loadPersistantFile(prefabName, accessorySprite);
                            }
                        }

                        // The same coordinates go to all three accessory renderers, whichever one
                        // is enabled.
                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            accessoryFaceSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                0f);
                            accessoryFaceSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);

                            accessorySprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                      GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                      GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                      0f);

                            accessorySprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);

                            accessoryBodySprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                0f);

                            accessoryBodySprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                    }
                }
                catch { }
                break;
            // Bags use a single renderer. Item() is still called so layerCategory reflects this
            // entry.
            case MyGame.Category.Bag:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.bagCount)
                        {
                            bagSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            bagSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, bagSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            bagSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            bagSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }

                    }
                }
                catch { }
                break;

            // A loaded beach item replaces the inner wear, so both inner layers are hidden.
            case MyGame.Category.Beach:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.beachCount)
                        {
                            beachSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            beachSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, beachSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            beachSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            beachSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                        if (beachSprite.sprite != null &&
                            beachSprite.sprite != null)
                        {
                            inner_top.enabled = false;
                            inner_bottom.enabled = false;
                        }
                    }
                }
                catch { }
                break;

            // A dress whose category is stockings draws at sorting order 1, behind the other
            // layers. Any other dress draws at 7. Both orders are only set when coordinates exist
            // for the item.
            case MyGame.Category.Dress:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.dressCount)
                        {
                            dressSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            dressSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, dressSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            if (layerCategory == "stockings")
                            {
                                dressSprite.sortingOrder = 1;
                            }
                            else
                            {
                                dressSprite.sortingOrder = 7;
                            }
                            dressSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            dressSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }

                        // A dress covers the whole body, so both inner layers are hidden.
                        if (dressSprite.sprite != null)
                        {
                            inner_top.enabled = false;
                            inner_bottom.enabled = false;
                        }
                    }
                }
                catch { }
                break;

            // Loading any hair hides the default hair layer, even if the sprite came back null.
            case MyGame.Category.Hair:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.hairCount)
                        {
                            hairSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            hairSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, hairSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            hairSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            hairSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                        default_hair.enabled = false;
                    }
                }
                catch { }
                break;

            // Loading any eyes hides the default eyes.
            case MyGame.Category.Eyes:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.eyesCount)
                        {
                            eyesSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            eyesSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, eyesSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            eyesSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            eyesSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                        default_eyes.enabled = false;
                    }
                }
                catch { }
                break;

            // Loading any lips hides the default lips.
            case MyGame.Category.Lips:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.lipsCount)
                        {
                            lipsSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            lipsSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, lipsSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            lipsSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            lipsSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                        default_lips.enabled = false;
                    }
                }
                catch { }
                break;

            // Jewellery sits on its own layer and hides nothing.
            case MyGame.Category.Jewellery:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.jewelleryCount)
                        {
                            jewellerySprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            jewellerySprite.sprite = ResourceLoader.loadPersistantFile(prefabName, jewellerySprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            jewellerySprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            jewellerySprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }
                    }
                }
                catch { }
                break;

            // bottom items use pantSprite. stockings and any other pant category use
            // pantSkirtSprite. The other renderer is disabled, and pantSprite's sorting order
            // starts at 4 for each entry.
            case MyGame.Category.Pant:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());
                        pantSprite.sortingOrder = 4;
                        if (layerCategory == "bottom")
                        {
                            pantSprite.enabled = true;
                            pantSkirtSprite.enabled = false;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.pantCount)
                            {
                                pantSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                pantSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, pantSprite);
                            }
                        }
                        else if (layerCategory == "stockings")
                        {
                            pantSprite.sortingOrder = 1;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.pantCount)
                            {
                                pantSkirtSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, pantSkirtSprite);
                            }
                            pantSprite.enabled = false;
                            pantSkirtSprite.enabled = true;
                        }
                        else
                        {
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.pantCount)
                            {
                                pantSkirtSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, pantSkirtSprite);
                            }
                            pantSprite.enabled = false;
                            pantSkirtSprite.enabled = true;
                        }

                        // Both pant renderers receive the same coordinates, whichever one is
                        // enabled.
                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            pantSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            pantSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                            pantSkirtSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            pantSkirtSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }

                        // Inner bottom wear is hidden only when the enabled pant renderer actually
                        // has a sprite.
                        if (pantSprite.sprite != null &&
                            pantSprite.enabled)
                        {
                            inner_bottom.enabled = false;
                        }
                        if (pantSkirtSprite.sprite != null &&
                            pantSkirtSprite.enabled)
                        {
                            inner_bottom.enabled = false;
                        }
                    }

                }
                catch
                {
                }
                break;

            // longshoes go to their own renderer and every other shoe category goes to
            // shoesSprite, with the other renderer disabled.
            case MyGame.Category.Shoes:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());
                        if (layerCategory == "longshoes")
                        {
                            longshoesSprite.enabled = true;
                            shoesSprite.enabled = false;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.shoesCount)
                            {
                                longshoesSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                longshoesSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, longshoesSprite);
                            }
                        }
                        else
                        {
                            longshoesSprite.enabled = false;
                            shoesSprite.enabled = true;
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.shoesCount)
                            {
                                shoesSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                shoesSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, shoesSprite);
                            }
                        }

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            shoesSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            shoesSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                            longshoesSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            longshoesSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }

                        // The default shoe is hidden only when the enabled shoe renderer has a
                        // sprite.
                        if (shoesSprite.sprite != null && shoesSprite.enabled)
                        {
                            default_shoe.enabled = false;
                        }
                        if (longshoesSprite.sprite != null && longshoesSprite.enabled)
                        {
                            default_shoe.enabled = false;
                        }
                    }
                }
                catch { }
                break;

            // A loaded top hides only the inner top. The inner bottom is left alone.
            case MyGame.Category.Top:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.topCount)
                        {
                            topSprite.sprite = ResourceLoader.Load(prefabName);
                        }
                        else
                        {
                            topSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, topSprite);
                        }
                        layerCategory = InGameScript.instance.Item(int.Parse(Str_Arr[1]), Str_Arr[0].ToLower());

                        if (GameDatas.instance.dressCords[temp] != null)
                        {
                            topSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                    GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                    GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                    0f);
                            topSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                1f);
                        }

                        if (topSprite.sprite != null)
                        {
                            inner_top.enabled = false;
                        }
                    }
                }
                catch { }
                break;

            // Item number 0 means no prop. Nothing is loaded and propSprite keeps its current
            // sprite, which removeAssets has already cleared when switching looks.
            case MyGame.Category.Prop:
                try
                {
                    string prefabName = t.getImagePath();
                    if (prefabName != null)
                    {
                        string temp = prefabName.Substring(prefabName.LastIndexOf("/") + 1);
                        string[] Str_Arr = temp.Split(new string[] { "_" }, StringSplitOptions.None);
                        if (!int.Parse(Str_Arr[1]).Equals(0))
                        {
                            if (int.Parse(Str_Arr[1]) <= RALVENIXGameConstants.propCount)
                            {
                                propSprite.sprite = ResourceLoader.Load(prefabName);
                            }
                            else
                            {
                                propSprite.sprite = ResourceLoader.loadPersistantFile(prefabName, propSprite);
                            }

                            if (GameDatas.instance.dressCords[temp] != null)
                            {
                                propSprite.transform.localPosition = new Vector3(            //Influencing Sprite
                                                        GameDatas.instance.dressCords[temp]["x_pos"].AsFloat,
                                                        GameDatas.instance.dressCords[temp]["y_pos"].AsFloat,
                                                        0f);
                                propSprite.transform.localScale = new Vector3(            //Influencing Sprite
                                    GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                    GameDatas.instance.dressCords[temp]["scale"].AsFloat,
                                    1f);
                            }
                        }
                    }
                }
                catch { }
                break;
        }

    }

    /// <summary>
    /// Counts from 0 up to cScore inclusive, one step every 0.03 s. A score of 9 takes 10 steps,
    /// about 0.3 s. The custom format "#" prints 0 as an empty string, so the first frame is blank.
    /// </summary>
    private IEnumerator showScore(int cScore)
    {
        int tScore = 0;
        while (tScore <= cScore)
        {
            currentScore.text = string.Empty + tScore.ToString("#");
            tScore++;
            yield return new WaitForSeconds(0.03f);
        }
        yield break;
    }
    /// <summary>
    /// While the loading popup is open, this polls every frame for the asset download to finish and
    /// then enters the in-game scene.
    /// </summary>
    void Update()
    {
        if (loadingPopup.activeSelf)
        {
            if (AssetDownloadHelper.assetsDownloaded)
            {
                GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
            }
        }
    }

    /// <summary>
    /// Restarts the same level. Online, it reloads the event list from disk and picks a random bot
    /// look. In a regular event the look comes from the OnlineXML node whose id is one below
    /// MultiplayerOfflineScoreMapId; in a special event it comes from specialEventData. Offline, it
    /// restores the bundled event list. Both modes then load the in-game scene.
    /// </summary>
    public void onClickReplay()
    {
        if (GameDatas.instance.onlineContest)
        {
            makeOnlineXml();
            GAHelper.LogEvent("SE Start - Event " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");

            //FireBase
            GAHelper.LogFireBaseEvent("select_se_level", "position", int.Parse(GameDatas.instance.EventCount) + 1);
            GAHelper.LogFireBaseEvent("select_se_level", "event_name", InGameScript.instance.EventName.ToString());
            RALVENIXGameConstants.LEVELSTARTSOURCE = "replay";
            if (GameDatas.instance.isSpecialEvent == "no")
            {
                XmlNodeList doc = GameDatas.instance.OnlineXML;

                for (int i = 0; i < doc.Count; i++)
                {
                    string contestID = doc[i].ChildNodes.Item(0).InnerText.Trim();

                    if ((GameDatas.instance.MultiplayerOfflineScoreMapId - 1) == int.Parse(contestID))
                    {
                        XmlNodeList looks = doc[i].ChildNodes.Item(10).ChildNodes;
                        // Next(0, 9) returns 0–8, so the chosen node needs at least nine looks
                        // under child 10.
                        int scoreNum = new System.Random().Next(0, 9);

                        GameDatas.instance.BotLook = new List<Table>[1];
                        GameDatas.instance.BotLook[0] = new List<Table>();
                        string[] looksArray = looks.Item(scoreNum).InnerText.Split('|');
                        foreach (string l in looksArray)
                        {
                            Table t = new Table(l);
                            t.setPaths();
                            // Duplicate entries are skipped as judged by Table's Equals. The bot
                            // look holds each item once.
                            if (!GameDatas.instance.BotLook[0].Contains(t))
                            {
                                GameDatas.instance.BotLook[0].Add(t);
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                // Next(1, 10) returns 1–9, which is used as the string key into the BotLook
                // object.
                int scoreNum = new System.Random().Next(1, 10);
                string looks = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["BotLook"][scoreNum.ToString()];
                GameDatas.instance.BotLook = new List<Table>[1];
                GameDatas.instance.BotLook[0] = new List<Table>();
                string[] looksArray = looks.Split('|');
                foreach (string l in looksArray)
                {
                    Table t = new Table(l);
                    t.setPaths();
                    if (!GameDatas.instance.BotLook[0].Contains(t))
                    {
                        GameDatas.instance.BotLook[0].Add(t);
                    }
                }
            }
        }
        else
        {
            processTheXml();
            //FireBase
            GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("start_level", "Level", GameDatas.instance.contestId + 1);
            GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("start_level", "source", "replay");
            GAHelper.LogEvent("SD Replay - Level" + (GameDatas.instance.contestId + 1), "Tap");
            GAHelper.LogEvent("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");

        }
        GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
    }

    /// <summary>
    /// Parses the bundled xmlFile and stores every &lt;event&gt; element in
    /// GameDatas.instance.xmls, replacing any online list loaded earlier. xmlFile must be assigned
    /// in the inspector.
    /// </summary>
    private void processTheXml()
    {
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(xmlFile.text);

        XmlNodeList doc;

        doc = xmlDoc.GetElementsByTagName("event");

        GameDatas.instance.xmls = doc;
    }

    public void onClickNext()
    {
        processTheXml();
        //START of Revenue team
        if (GameDatas.instance.contestId + 1 >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable())
        {
            GameMethods.loadAdditive("PopUp", "gracePlayPanel");
        }
        //END of Revenue team
        else if (GameDatas.instance.contestId < 49)
        {
            GameDatas.instance.contestId += 1;

            // Level order and event numbers can differ. The new 1-based level number is looked up
            // in singleplayer_levelOrder: contestId 6 becomes 7, read under key "8".
            int newEventID = (int)GameDatas.instance.singleplayer_levelOrder[(GameDatas.instance.contestId + 1).ToString()]["event_no"];

            GameDatas.instance.SinglePlayerEventID = newEventID;

            // When the event has outfit hints, the comma-separated Hot and Perfect lists become
            // the recommended and must-have item names for the next round.
            if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
            {
                string temp = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
                string[] temp1 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                GameDatas.instance.recommended = temp1;

                temp = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
                string[] temp2 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                GameDatas.instance.mustHave = temp2;
            }

            GAHelper.LogEvent("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");
            GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("start_level", "Level", GameDatas.instance.contestId + 1);
            GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("start_level", "source", "end_screen");
            GAHelper.LogFireBaseEvent("start_level", "event_name", GameDatas.instance.xmls[GameDatas.instance.SinglePlayerEventID].ChildNodes.Item(2).InnerText.Trim().ToString());
            string path = "BGS/backgrounds_" + (GameDatas.instance.SinglePlayerEventID + 1).ToString() + ".jpg";
            // The next level's background is loaded before the scene change.
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(path);
            string pathFolder = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;
            bool isExists = Directory.Exists(pathFolder);
            GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
        }
        else
        {
            onBackPressed();
        }
    }

    /// <summary>
    /// Reads onlineDetails.txt from persistent storage line by line, joins the lines with no
    /// separator and parses every &lt;event&gt; into GameDatas.instance.xmls. Any failure is
    /// ignored and xmls keeps its previous value.
    /// </summary>
    public void makeOnlineXml()
    {
        try
        {
            int iter = 0;
            XmlDocument xmlDoc = new XmlDocument();
            iter = 0;

            XmlNodeList doc;
            int xmlCount = 0;

            TextReader tr = new StreamReader(Application.persistentDataPath + "/onlineDetails.txt");

            string line;
            string xmlContent = string.Empty;

            while ((line = tr.ReadLine()) != null)
            {
                xmlContent += line;
            }

            xmlDoc.LoadXml(xmlContent);
            doc = xmlDoc.GetElementsByTagName("event");

            GameDatas.instance.xmls = doc;

            xmlCount = doc.Count;
            tr.Close();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Moves to the next style event. It locates the current contestId in the reloaded list and
    /// takes node i + 1, reading child 0 (id), 2 (name), 3 (description), 11 (background), 13
    /// (seconds left) and 24 (score map id). If the current event is last or not found, it goes
    /// back. Otherwise it prepares the outfit hints, a bot look and the opponent-search details,
    /// then opens opponent search.
    /// </summary>
    public void onClickNextOnline()
    {
        makeOnlineXml();

        XmlNodeList doc = GameDatas.instance.xmls;

        for (int i = 0; i < doc.Count; i++)
        {

            int contestID = int.Parse(doc[i].ChildNodes.Item(0).InnerText.Trim());

            if (GameDatas.instance.contestId == contestID)
            {
                if (i < doc.Count - 1)
                {
                    GameDatas.instance.contestId = int.Parse(doc[i + 1].ChildNodes.Item(0).InnerText.Trim());
                    GameDatas.instance.MultiplayerIndex = i + 1;
                    GameDatas.instance.EventCount = (i + 1).ToString();
                    GameDatas.instance.onlineInGameBG = doc[i + 1].ChildNodes.Item(11).InnerText.Trim();
                    GAHelper.LogEvent("SE Start - Event " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
                    GameDatas.instance.eventName = doc[i + 1].ChildNodes.Item(2).InnerText.Trim();
                    GameDatas.instance.eventDescription = doc[i + 1].ChildNodes.Item(3).InnerText.Trim();
                    // Promo images are keyed by 1-based position, for example "3-promo" when the
                    // next event is at index 3 (the fourth in the list).
                    Image eventPromoImage = GameDatas.instance.onlineImageMapping[(i + 1) + "-promo"]; //Getting image
                    string eventEndDate = doc[i + 1].ChildNodes.Item(13).InnerText.Trim();
                    if (GameDatas.instance.isSpecialEvent == "no")
                    {
                        try
                        {
                            // In this block, a missing child or a failed lookup sends the player
                            // back and aborts the move to the next event.
                            GameDatas.instance.MultiplayerOfflineScoreMapId = Convert.ToInt32(doc[i + 1].ChildNodes.Item(24).InnerText.Trim());
                            string path = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[GameDatas.instance.MultiplayerOfflineScoreMapId.ToString()]["bg_no"] + ".jpg";

                            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(path);
                            if (GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiplayerOfflineScoreMapId).ToString()] != null)
                            {
                                string temp = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiplayerOfflineScoreMapId).ToString()]["Hot"];
                                string[] temp1 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                                GameDatas.instance.recommended = temp1;

                                temp = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiplayerOfflineScoreMapId).ToString()]["Perfect"];
                                string[] temp2 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                                GameDatas.instance.mustHave = temp2;
                            }
                            XmlNodeList doc1 = GameDatas.instance.OnlineXML;

                            for (int j = 0; j < doc1.Count; j++)
                            {
                                string contestID1 = doc1[j].ChildNodes.Item(0).InnerText.Trim();

                                // The bot look is chosen the same way as in onClickReplay: from
                                // the OnlineXML node whose id is one below the map id, a random
                                // index from 0 to 8.
                                if ((GameDatas.instance.MultiplayerOfflineScoreMapId - 1) == int.Parse(contestID1))
                                {
                                    XmlNodeList looks = doc1[j].ChildNodes.Item(10).ChildNodes;
                                    int scoreNum = new System.Random().Next(0, 9);

                                    GameDatas.instance.BotLook = new List<Table>[1];
                                    GameDatas.instance.BotLook[0] = new List<Table>();
                                    string[] looksArray = looks.Item(scoreNum).InnerText.Split('|');
                                    foreach (string l in looksArray)
                                    {
                                        Table t = new Table(l);
                                        t.setPaths();
                                        if (!GameDatas.instance.BotLook[0].Contains(t))
                                        {
                                            GameDatas.instance.BotLook[0].Add(t);
                                        }
                                    }
                                    break;
                                }
                            }

                        }
                        catch
                        {
                            BackButtonScript.instance.backButtonPressed();
                            return;
                        }
                    }
                    else
                    {
                        // Special events take both the outfit hints and the bot look from
                        // specialEventData. Without a HotPerfect entry, neither is set.
                        if (GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"] != null)
                        {
                            string temp = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"]["Hot"];
                            string[] temp1 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                            GameDatas.instance.recommended = temp1;

                            temp = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"]["Perfect"];
                            string[] temp2 = temp.Split(new string[] { "," }, StringSplitOptions.None);
                            GameDatas.instance.mustHave = temp2;

                            int scoreNum = new System.Random().Next(1, 10);
                            string looks = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["BotLook"][scoreNum.ToString()];
                            GameDatas.instance.BotLook = new List<Table>[1];
                            GameDatas.instance.BotLook[0] = new List<Table>();
                            string[] looksArray = looks.Split('|');
                            foreach (string l in looksArray)
                            {
                                Table t = new Table(l);
                                t.setPaths();
                                if (!GameDatas.instance.BotLook[0].Contains(t))
                                {
                                    GameDatas.instance.BotLook[0].Add(t);
                                }
                            }
                        }
                    }
                    GAHelper.LogFireBaseEvent("select_se_level", "position", int.Parse(GameDatas.instance.EventCount) + 1);
                    RALVENIXGameConstants.LEVELSTARTSOURCE = "end_screen";
                    GAHelper.LogFireBaseEvent("select_se_level", "event_name", GameDatas.instance.eventName);

                    // The avatar is cached under the last segment of its URL, so the same file
                    // name finds it in persistent storage.
                    string fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
                    //Sets OpponentProfile
                    Sprite profPict = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName);
                    SearchOpponent.SetPlayerDetails(profPict, RALVENIXGameConstants.googlePlayerName);
                    float seconds = Convert.ToInt32(eventEndDate);
                    TimeSpan ts = TimeSpan.FromSeconds(seconds);
                    // TimeSpan.Hours leaves out whole days, so 90061 seconds shows as 01:01:01.
                    string endDate = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds); ;
                    SearchOpponent.SetEventDetails(GameDatas.instance.eventName, GameDatas.instance.eventDescription, "0", endDate, eventPromoImage.sprite);

                    // The chained assignment clears every navigation flag before the style event
                    // one is set, so the main menu opens only that section.
                    MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
                    MainMenuScript.fromIngame = true;
                    GameDatas.instance.onlineContest = true;
                    RALVENIXGameConstants.clickedOnStyleEvent = true;
                    // Opponent search opens only when a connection is available. Otherwise the
                    // player stays on this screen with the new event data already set.
                    if (EventButtonUtility.NetworkAvailable(true))
                    {
                        GameMethods.loadAdditive("OpponentSearch", string.Empty);
                    }
                }
                else
                {
                    onBackPressed();
                }
                return;
            }
        }

        onBackPressed();
    }


    /// <summary>
    /// Logs the level in the current mode's numbering, clears all navigation flags and offline
    /// mode, then swaps the results scene for the main menu.
    /// </summary>
    public void onClickHome()
    {
        GAHelper.LogFireBaseEvent("home_level", "select", "home");

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("home_level", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("home_level", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("home_level", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("home_level", "Level", GameDatas.instance.contestId + 1);
        }

        MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
        GAHelper.LogEvent("Select Home", "Tap");
        GameDatas.instance.onlineContest = false;
        SceneManager.UnloadScene("ScoreScene");
        SceneManager.LoadScene("MainMenu");
        RALVENIXAdHelper.CheckForInterstitial();
    }

    /// <summary>
    /// Sets up the main menu to reopen the style diary, then goes back through the shared
    /// back-button handler.
    /// </summary>
    public void onClickStyleDiary()
    {
        GAHelper.LogFireBaseEvent("home_level", "select_level", 1);
        GAHelper.LogEvent("Select Level", "Tap");
        GameDatas.instance.onlineContest = false;
        MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
        RALVENIXGameConstants.clickedOnStyleDiary = true;
        MainMenuScript.fromIngame = true;
        if (!GameDatas.instance.onlineContest)
        {
            onBackPressed();
        }
        RALVENIXAdHelper.CheckForInterstitial();
    }

    public void onBackPressed()
    {
        BackButtonScript.instance.backButtonPressed();
    }

    /// <summary>
    /// Same as onClickStyleDiary, but switches to online mode and flags the style events section.
    /// </summary>
    public void onClickStyleEvent()
    {
        GAHelper.LogFireBaseEvent("home_level", "select_level", 1);
        GAHelper.LogEvent("Select Level", "Tap");
        MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
        MainMenuScript.fromIngame = true;
        GameDatas.instance.onlineContest = true;
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        onBackPressed();
        RALVENIXAdHelper.CheckForInterstitial();
    }

    /// <summary>
    /// Returns the model to its base look: the item layers are cleared, hair goes back to Hair_1,
    /// and the defaults and inner wear are re-enabled. loadImageFromTable only touches the
    /// categories in a look, so this must run before a different look is applied, or the previous
    /// look's items would remain.
    /// </summary>
    public void removeAssets()
    {
        accessorySprite.sprite = null;
        accessoryBodySprite.sprite = null;
        accessoryFaceSprite.sprite = null;
        bagSprite.sprite = null;
        beachSprite.sprite = null;
        inner_top.enabled = true;
        inner_bottom.enabled = true;
        dressSprite.sprite = null;
        hairSprite.sprite = ResourceLoader.Load("Hair/Hair_1");
        default_hair.enabled = true;
        jewellerySprite.sprite = null;
        pantSprite.sprite = null;
        pantSkirtSprite.sprite = null;
        shoesSprite.sprite = null;
        longshoesSprite.sprite = null;
        default_shoe.enabled = true;
        topSprite.sprite = null;
        propSprite.sprite = null;
        eyesSprite.sprite = null;
        default_eyes.enabled = true;
        lipsSprite.sprite = null;
        default_lips.enabled = true;
    }

    /// <summary>
    /// Opens the best-outfit viewer at the chosen look. The order is clear, apply the look, then
    /// set the background.
    /// </summary>
    public void onClickSeeMoreOutfits(int currentIndex)
    {
        coinAnim.SetActive(false);
        GAHelper.LogEvent("Select OTPB", "Last Played level", (GameDatas.instance.contestId + 1).ToString(), 1);
        GAHelper.LogFireBaseEvent("select_sop", "level", GameDatas.instance.contestId + 1);
        GAHelper.LogFireBaseEvent("select_sop", "source", "end_screen");
        bestScorePanel.SetActive(true);
        model.SetActive(true);
        eventPatch.SetActive(true);
        buyButtonExpanded.SetActive(true);
        buyButtonLock.SetActive(true);

        inGameBG.gameObject.SetActive(true);

        mainPanel.SetActive(false);
        currentBest = currentIndex;
        removeAssets();
        loadimages();
        putbg();
    }

    /// <summary>
    /// Shows only the right arrow at index 0, only the left arrow at index 4, and both in between.
    /// It then applies every entry of the current look. bestOutFits[currentBest] must be filled.
    /// </summary>
    private void loadimages()
    {
        if (currentBest == 0)
        {
            leftArrow.SetActive(false);
            rightArrow.SetActive(true);
        }
        else if (currentBest == 4)
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(true);
        }
        Debug.Log("Total Outfits  : " + bestOutFits.Length + "  :  " + currentBest + " : " + bestOutFits[currentBest].ToString());
        foreach (Table t in bestOutFits[currentBest])
        {
            loadImageFromTable(t);
        }
    }

    /// <summary>
    /// Creates the BESTSCORE folder on first use and builds the file path from contestId and the
    /// index. contestId 7 with id 2 gives …/BESTSCORE/BestScore_7_2.png.
    /// </summary>
    private static string ScreenShotName(int width, int height, int id)
    {
        string location = string.Format("{0}/BESTSCORE/", Application.persistentDataPath);
        bool isExists = Directory.Exists(location);
        if (!isExists)
        {
            Directory.CreateDirectory(location);
        }
        return string.Format("{0}/BESTSCORE/BestScore_{1}_{2}.png", Application.persistentDataPath, GameDatas.instance.contestId, id.ToString());
    }
    /// <summary>
    /// Moves one look back, never below 0, clearing the model before applying the new look.
    /// </summary>
    public void onClickLeftArrow()
    {
        if (currentBest > 0)
        {
            --currentBest;
            removeAssets();
            loadimages();
        }
    }
    /// <summary>
    /// Moves one look forward, never past 4, clearing the model first.
    /// </summary>
    public void onClickRightArrow()
    {
        if (currentBest < 4)
        {
            ++currentBest;
            removeAssets();
            loadimages();
        }
    }

    /// <summary>
    /// Opens the promo link when the device has any connection and logs where the player came from.
    /// The "vote" context takes precedence when a VotingDetail instance exists. Without a
    /// connection it shows an alert instead.
    /// </summary>
    public void Yoyo()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GAHelper.LogEvent("Promo Clicked", "Image URL", yoyoClickURL, 1);
            GAHelper.LogRichEvent("Promo Clicked");
            GAHelper.LogFireBaseEvent("promo_clicked", "image_url", yoyoClickURL);
            GAHelper.LogFireBaseEvent("promo_clicked", "session", RALVENIXGameConstants.sessionCount);
            GAHelper.LogFireBaseEvent("promo_clicked", "days_since_install", DateMaster.instance.returnDays().ToString());
            if (VotingDetail.instance != null)
            {
                GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "vote");
            }
            else
            {
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "style_events");
                    GAHelper.LogFireBaseEvent("promo_clicked", "last_played_level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {

                    GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "style_diary");
                    GAHelper.LogFireBaseEvent("promo_clicked", "last_played_level", GameDatas.instance.contestId + 1);
                }
            }
            Application.OpenURL(yoyoClickURL);
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    /// <summary>
    /// Cycles through the cached promo images one per call. The stored index wraps to 0 once it
    /// passes yoyoCount − 1: with 3 images, a stored index of 3 becomes 0. The index is only
    /// advanced when the image file exists.
    /// </summary>
    public void LoadYoYo()
    {
        if (RALVENIXYoYocaching.yoyoLoaded)
        {
            int currentYoYo = PlayerPrefs.GetInt("currentyoyocount", 0);
            if (currentYoYo > PlayerPrefs.GetInt("yoyoCount", 0) - 1)
            {
                currentYoYo = 0;
            }
            string UrlIMG = Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString() + ".yoyo";
            if (File.Exists(UrlIMG))
            {
                byte[] _bytes = File.ReadAllBytes(Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString() + ".yoyo");
                Texture2D _texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                _texture.LoadImage(_bytes);
                yoyoRawImage.texture = _texture as Texture;
                Debug.Log("currentYoYo0;;;;;;;;:::::::::::::::::::::" + currentYoYo);
                // An empty stored URL keeps the current yoyoClickURL.
                if (PlayerPrefs.GetString("yoyo_click_url" + currentYoYo.ToString()) != string.Empty)
                {
                    yoyoClickURL = PlayerPrefs.GetString("yoyo_click_url" + currentYoYo.ToString());
                }
                Debug.Log("yoyoClickURL:::::::::::::::::::::::::::" + yoyoClickURL);
                currentYoYo++;
                PlayerPrefs.SetInt("currentyoyocount", currentYoYo);
            }
        }
    }
    public void openStore()
    {
        // Records the end screen as the source of the store visit before the store scene loads.
        RALVENIXGameConstants.storeAccessed = "End Screen";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    public void openSpecialOffer()
    {
        PromotionsManager.isUpsellPopup = true;
        GameMethods.loadAdditive("PromotionPopUp", string.Empty);
    }
    public void openFeedBack()
    {
        GAHelper.LogEvent("Open Feedback", "Submit popup");
        GameMethods.loadAdditive("PopUp", "feedBack");
    }
    /// <summary>
    /// With a connection, voting opens directly if it is unlocked or unlock-all mode is on.
    /// Otherwise the player sees the unlock popup when the balance covers votingUnlock, or the
    /// not-enough-coins popup with the required amount. Without a connection it calls
    /// NetworkAvailable(true) and logs the attempt.
    /// </summary>
    public void onClickVote()
    {
        if (EventButtonUtility.NetworkAvailable())
        {
            if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.votingUnlocked)
            {
                MainMenuScript.MainMenuScreenNum = 3;
                GAHelper.LogEvent("SE - Select Vote for Designs", "Tap");
                RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
                OnlineEventsListsManager.screenNumber = 2;
                GameMethods.loadAdditive("Loading", string.Empty);
            }
            else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock)
            {
                MainMenuScript.MainMenuScreenNum = 3;
                GAHelper.LogEvent("Select - VFD Locked", "Tap");
                GameMethods.loadAdditive("PopUp", "unlockVote");
            }
            else
            {
                MainMenuScript.MainMenuScreenNum = 3;
                MainMenuScript.coinAmount = RALVENIXGameConstants.votingUnlock;
                // Any open popup scene is unloaded first, so the not-enough-coins popup replaces
                // it.
                GameMethods.unloadAdditive("PopUp");
                GameMethods.loadAdditive("PopUp", "notEnoughCoin");
            }
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true);
            GAHelper.LogEvent("Select - VFD", "Property", "No Internet Connection Pop", 1);
        }
    }

    /// <summary>
    /// Hides the profile tutorial, flags profile opening for the loading scene and logs which
    /// mode's results screen it came from.
    /// </summary>
    public void openProfile()
    {
        removeProfileTutorial();
        RALVENIXGameConstants.openProfile = true;
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("open_profile", "source", "se_end_screen");
        }
        else
        {
            GAHelper.LogFireBaseEvent("open_profile", "source", "sd_end_screen");
        }
        GameMethods.loadAdditive("Loading", string.Empty);
    }

    public void ToggleBuyButton()
    {
        isButtonExpanded = !isButtonExpanded;
        buyButtonExpanded.SetActive(isButtonExpanded);
    }

    /// <summary>
    /// Offers the look on display for purchase. The same list instance becomes the only entry of
    /// purchasableItems.
    /// </summary>
    public void buyOpponentAssets()
    {
        GameDatas.instance.purchasableItems = new List<Table>[1];
        GameDatas.instance.purchasableItems[0] = bestOutFits[currentBest];
        RALVENIXGameConstants.BotLookAccessed = "sd_end";
        GameMethods.loadAdditive("AssetPurchase", string.Empty);
    }
    /// <summary>
    /// Loads the cached avatar and, when found, shows it in both the profile image and the tutorial
    /// image. If no file loads, both keep their existing sprites.
    /// </summary>
    public void showPlayerImage()
    {
        var fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName) != null)
        {
            googlePlayerTutorial.sprite = googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName);
        }
    }
    public void openBonus()
    {
        GameMethods.loadAdditive("Rewards", string.Empty);
    }
    /// <summary>
    /// Counts results screens for days 1 to 3 since install; other days are not counted. While the
    /// popup has been shown 3 times or fewer, it appears on the third or later visit of day 1, 2 or
    /// 3, if it has not yet been shown that day and the game is not rated. Example: on day 2 the
    /// third visit raises the count to 3 and shows it.
    /// </summary>
    public void showAppRator()
    {
        switch ((int)DateMaster.instance.returnDays())
        {
            case 1:
                RALVENIXGameConstants.RateUs_CountDay_1++;
                break;
            case 2:
                RALVENIXGameConstants.RateUs_CountDay_2++;
                break;
            case 3:
                RALVENIXGameConstants.RateUs_CountDay_3++;
                break;
        }
        if (RALVENIXGameConstants.RateUsPopupCount <= 3)
        {
            Debug.Log("ReturnDays " + DateMaster.instance.returnDays());
            Debug.Log(RALVENIXGameConstants.RateUsDone);
            switch ((int)DateMaster.instance.returnDays())
            {
                case 1:
                    Debug.Log("RALVENIXGameConstants.RateUs_CountDay_1::::" + RALVENIXGameConstants.RateUs_CountDay_1);
                    Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_1::::" + RALVENIXGameConstants.RateUs_PopupShownDay_1);
                    if (RALVENIXGameConstants.RateUs_CountDay_1 >= 3 && !RALVENIXGameConstants.RateUs_PopupShownDay_1 && !RALVENIXGameConstants.RateUsDone)
                    {
                        coinAnim.SetActive(false);
                        appRater.SetActive(true);
                        showingApprater = true;
                        RALVENIXGameConstants.RateUs_PopupShownDay_1 = true;
                        RALVENIXGameConstants.RateUsPopupCount++;
                    }
                    break;
                case 2:
                    Debug.Log("RALVENIXGameConstants.RateUs_CountDay_2::::" + RALVENIXGameConstants.RateUs_CountDay_2);
                    Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_2::::" + RALVENIXGameConstants.RateUs_PopupShownDay_2);
                    if (RALVENIXGameConstants.RateUs_CountDay_2 >= 3 && !RALVENIXGameConstants.RateUs_PopupShownDay_2 && !RALVENIXGameConstants.RateUsDone)
                    {
                        coinAnim.SetActive(false);
                        appRater.SetActive(true);
                        showingApprater = true;
                        RALVENIXGameConstants.RateUs_PopupShownDay_2 = true;
                        RALVENIXGameConstants.RateUsPopupCount++;
                    }
                    break;
                case 3:
                    Debug.Log("RALVENIXGameConstants.RateUs_CountDay_3::::" + RALVENIXGameConstants.RateUs_CountDay_3);
                    Debug.Log("RALVENIXGameConstants.RALVENIXGameConstants.RateUs_PopupShownDay_3::::" + RALVENIXGameConstants.RateUs_PopupShownDay_3);
                    if (RALVENIXGameConstants.RateUs_CountDay_3 >= 3 && !RALVENIXGameConstants.RateUs_PopupShownDay_3 && !RALVENIXGameConstants.RateUsDone)
                    {
                        coinAnim.SetActive(false);
                        appRater.SetActive(true);
                        showingApprater = true;
                        RALVENIXGameConstants.RateUs_PopupShownDay_3 = true;
                        RALVENIXGameConstants.RateUsPopupCount++;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Shows the reward as available when RewardSystem reports a normal or video reward. When there
    /// is no network, the available state is forced regardless. Any exception, such as a missing
    /// RewardSystem, leaves the buttons as they were.
    /// </summary>
    public void handleRewardButton()
    {
        try
        {
            if (RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo)
            {
                if (GameDatas.instance.onlineContest)
                {
                    reward_Available_online.SetActive(true);
                }
                else
                {
                    reward_Available.SetActive(true);
                }
                reward_Unavailable.SetActive(false);
                reward_Unavailable_offline.SetActive(false);
            }
            else
            {
                if (GameDatas.instance.onlineContest)
                {
                    reward_Available_online.SetActive(false);
                }
                else
                {
                    reward_Available.SetActive(false);
                }
                reward_Unavailable.SetActive(true);
                reward_Unavailable_offline.SetActive(true);
            }
            if (!EventButtonUtility.NetworkAvailable())
            {
                if (GameDatas.instance.onlineContest)
                {
                    reward_Available_online.SetActive(true);
                }
                else
                {
                    reward_Available.SetActive(true);
                }
                reward_Unavailable.SetActive(false);
                reward_Unavailable_offline.SetActive(false);
            }
        }
        catch { }
    }
    /// <summary>
    /// After a reward is collected, only the video reward keeps the button available. Unlike
    /// handleRewardButton, there is no offline override and no exception guard.
    /// </summary>
    public void handleRewardCollected()
    {
        if (RewardSystem.instance.isRewardAvailablebyVideo)
        {
            if (GameDatas.instance.onlineContest)
            {
                reward_Available_online.SetActive(true);
            }
            else
            {
                reward_Available.SetActive(true);
            }
            reward_Unavailable.SetActive(false);
            reward_Unavailable_offline.SetActive(false);
        }
        else
        {
            if (GameDatas.instance.onlineContest)
            {
                reward_Available_online.SetActive(false);
            }
            else
            {
                reward_Available.SetActive(false);
            }
            reward_Unavailable.SetActive(true);
            reward_Unavailable_offline.SetActive(true);
        }
    }
}
