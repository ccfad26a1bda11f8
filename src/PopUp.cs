/*
 * Runs one pop-up scene whose panels cover alerts, coin-priced unlocks, a feedback form, a level
 * bonus, a winner list and an asset download prompt. On Start, activatePanel reads the shared
 * GameMethods.activePanel string and turns on one matching panel, filling its texts from the
 * shared coin balance, unlock prices and currentLanguage. Button handlers then change shared
 * static state (balance, unlocked flags, navigation flags, analytics counters), refresh the coin
 * label of whichever screen instance exists, and pass "PopUp" to GameMethods.unloadAdditive to
 * leave. The feedback dropdowns are built in an order that GetGender and GetAge rely on, and the
 * form is posted from a coroutine. Update does work only while the feedback panel is active.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
    /// <summary>
    /// The GameObjects below are panels and buttons that activatePanel and the click handlers
    /// switch on and off. Which one appears depends on the activePanel string read in Start.
    /// </summary>
    public GameObject assignmentPending;
    public GameObject needNetwork;
    public GameObject unlockWinnerOkButton;
    public GameObject unlockWinnerButton;
    public GameObject NotEnoughSpace;
    public GameObject HijabAlertHair;
    public GameObject HijabAlertAccessory;
    public GameObject HijabAlertJewel;
    /// <summary>
    /// fillingArea is hidden by downloadAssets when the progress bar is shown. The download
    /// prompt's other parts are reset by the newContentAlert case.
    /// </summary>
    public GameObject fillingArea;
    public GameObject cancelDownload;
    public GameObject showCaseBrand;
    public GameObject firebasePromotion;
    public GameObject newContentAlert;
    /// <summary>
    /// playnowButton, unlockButton and okayButton are the GameObjects whose visibility is toggled.
    /// PlayNowButton and unlockNowButton further down are the Button components whose click
    /// listeners are rebound. Both members of each pair have to be assigned for the unlock panels
    /// to work.
    /// </summary>
    public GameObject playnowButton;
    public GameObject unlockButton;
    public GameObject okayButton;
    public GameObject coinPanel;
    public GameObject signInPanel;
    public GameObject gracePlayPanel;
    public GameObject voteAlertPanel;
    public GameObject voteBackAlertPanel;
    public GameObject VotingTutorialPanel;
    public GameObject NoContestPanel;
    public GameObject NoImageToVotePanel;
    public GameObject NoImageToWinPanel;
    public GameObject unlockStyleEvent;
    public GameObject unlockVote;
    public GameObject unlockWinner;
    public GameObject notEnoughCoin;
    public GameObject feedBack;
    /// <summary>
    /// levelBonus only shows the award text. The coins are added later by getBonus when the player
    /// claims them.
    /// </summary>
    public GameObject levelBonus;
    /// <summary>
    /// resultHolder and resultPrefab are passed to ScrollerClass by addWinnerTab to build one row
    /// per winner entry.
    /// </summary>
    public GameObject winnerList;
    public GameObject resultHolder;
    public GameObject resultPrefab;
    /// <summary>
    /// These Text fields receive localised messages built at display time from the current balance
    /// and unlock prices, so they show the values as they were when the panel opened.
    /// </summary>
    public Text styleDiaryunlocked;
    public Text ios_signin_text;
    public Text android_signin_text;
    public Text feedbackButtonText;
    public Text feedbackPoupText;
    public Text firebaseText;
    public Text styleEventunlocked;
    public Text styleEventCoin;
    public Text styleEventText1;
    public Text styleEventText2;
    public Text styleEventUnlockCoin;
    public Text voteCoin;
    public Text voteUnlockCoin;
    public Text WinnerCoin;
    public Text winnerUnlockCoin;
    public Text BonusCoinText;
    public Text totalCoin;
    public Text notEnoughCoinText;
    /// <summary>
    /// feedbackText is read every frame by Update to enable submitButton, and by feedbacSubmitClick
    /// as the message body. It is cleared only after a successful upload.
    /// </summary>
    public InputField feedbackText;
    public InputField emailText;
    /// <summary>
    /// Static, so it is shared by every PopUp instance. Close sets it back to false.
    /// </summary>
    public static bool isFeedbackOpen;
    public Button submitButton;
    /// <summary>
    /// Recomputed every frame by Update while the feedback panel is active. It becomes true once
    /// the input holds any character other than a plain space.
    /// </summary>
    private bool hasOneKey;
    /// <summary>
    /// Both dropdowns are rebuilt by the feedBack case. GetGender and GetAge turn their selected
    /// indexes into submitted codes, so the option order matters.
    /// </summary>
    public Dropdown gender;
    public Dropdown age;
    /// <summary>
    /// Form endpoint that sendfeedback posts to.
    /// </summary>
    public static string uploadurl = "http://s01.feedback-server.example/feedback/submit";
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened PopUp.
    /// </summary>
    public static PopUp instance;
    /// <summary>
    /// progressBar, loadingText, downloadButton and cancelbutton are put into the idle layout by
    /// the newContentAlert case. downloadAssets switches them to the downloading layout.
    /// </summary>
    public Slider progressBar;
    public Text loadingText;
    public Button downloadButton;
    public Button cancelbutton;
    public Button okButton;
    public Button unlockNowButton;
    public Button PlayNowButton;
    public GameObject styleDiaryBtn;
    public GameObject styleEventBtn;

    /// <summary>
    /// Awake runs before Start, so instance is already set when activatePanel runs and when other
    /// scripts reach this pop-up.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void  Start()
    {
        // The unlock handlers later pass EventCount to int.Parse when onlineContest is set and
        // GamePlayCount is 0. int.Parse throws on an empty string, so an empty count is replaced
        // with "0", which makes the logged level 1.
        if(GameDatas.instance.onlineContest  && GameDatas.instance.EventCount == string.Empty)
        {
            GameDatas.instance.EventCount = "0";
        }
        // The caller has to set the shared activePanel string before this scene starts. A value
        // that matches no case turns nothing on, and every panel stays as the scene saved it.
        activatePanel();
        // This label is filled only here. Handlers that later change the balance update other
        // screens' labels, not this one.
        totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    /// <summary>
    /// Hides only the panel; the pop-up scene stays loaded.
    /// </summary>
    public void notEnoughSpaceOkCLick()
    {
        NotEnoughSpace.SetActive(false);
    }

    /// <summary>
    /// Picks one panel with a case-sensitive string switch, so callers must use the labels exactly
    /// as written here. For example "HijabAlertJewellery" shows HijabAlertJewel and "winnersList"
    /// shows winnerList. Each case fills its texts from the shared values at call time. The cases
    /// that bind listeners clear the old ones first, so calling this again refreshes a panel
    /// instead of stacking handlers.
    /// </summary>
    public void activatePanel()
    {
        switch (GameMethods.activePanel)
        {
            case "assignmentPending":
                assignmentPending.SetActive(true);
                break;
            case "needNetwork":
                needNetwork.SetActive(true);
                break;
            case "VotingTutorialPanel":
                VotingTutorialPanel.SetActive(true);
                break;

            case "NotEnoughSpace":
                NotEnoughSpace.SetActive(true);
                break;
            case "HijabAlertAccessory":
                HijabAlertAccessory.SetActive(true);
                break;
            case "HijabAlertJewellery":
                HijabAlertJewel.SetActive(true);
                break;
            case "HijabAlertHair":
                HijabAlertHair.SetActive(true);
                break;
            case "cancelDownload":
                cancelDownload.SetActive(true);
                break;
            case "showCaseBrand":
                showCaseBrand.SetActive(true);
                break;
            case "fireabasePromotion":
                firebasePromotion.SetActive(true);
                break;
            case "newContentAlert":
                // The download prompt starts in its idle layout: cancel and okay hidden, no
                // progress bar, empty status text and a usable download button, all of which
                // downloadAssets reverses. A non-null InGameScript.instance is the test for being
                // opened from the gameplay screen, and it picks the analytics label.
                GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "shown");
                cancelbutton.gameObject.SetActive(false);
                okayButton.gameObject.SetActive(false);
                if (InGameScript.instance != null)
                {
                    GAHelper.LogEvent("Asset Bundle", "Shown", "Gameplay Screen");
                }
                else
                {
                    GAHelper.LogEvent("Asset Bundle", "Shown", "Auto");
                }
                progressBar.gameObject.SetActive(false);
                loadingText.text = string.Empty;
                downloadButton.interactable = true;
                newContentAlert.SetActive(true);
                break;
            case "SignInPanel":
                signInPanel.SetActive(true);
                // The Android sign-in text is always the one shown here, and the iOS text is
                // always hidden; no platform check is made.
                android_signin_text.gameObject.SetActive(true);
                ios_signin_text.gameObject.SetActive(false);
                break;
            case "gracePlayPanel":
                GAHelper.LogFireBaseEvent("graceplay_popup", "popup_shown", "1");
                // GRACEPLAY_SHOWN is stored as 1 when the panel is displayed, not when the player
                // dismisses it.
                PlayerPrefs.SetInt("GRACEPLAY_SHOWN", 1);
                gracePlayPanel.SetActive(true);
                break;
            case "voteAlertPanel":
                voteAlertPanel.SetActive(true);
                break;
            case "voteBackAlertPanel":
                voteBackAlertPanel.SetActive(true);
                break;
            case "NoContestPanel":
                NoContestPanel.SetActive(true);
                break;
            case "NoImageToVotePanel":
                GAHelper.LogEvent("VFD - No Image Available", "Tap");
                NoImageToVotePanel.SetActive(true);
                break;
            case "NoImageToWinPanel":
                GAHelper.LogEvent("SW - No Image Available", "Tap");
                NoImageToWinPanel.SetActive(true);
                break;
            case "unlockStyleDiary":
                // The style diary unlock reuses the unlockStyleEvent panel, and the texts it shows
                // decide which mode it reads as. If SinglePlayerUnlocked is already true, the
                // panel becomes a play-now prompt with the coin panel and price hidden. Otherwise
                // it shows the unlock button and the price message from manageTextStyleDiary.
                unlockStyleEvent.SetActive(true);
                if(RALVENIXGameConstants.SinglePlayerUnlocked ==true)
                {
                    coinPanel.SetActive(false);
                    okayButton.SetActive(true);
                    playnowButton.SetActive(true);
                    unlockButton.SetActive(false);
                    styleEventUnlockCoin.gameObject.SetActive(false);
                    styleDiaryunlocked.gameObject.SetActive(true);
                    styleEventunlocked.gameObject.SetActive(false);
                    // RemoveAllListeners before AddListener keeps exactly one handler on the
                    // shared button. Without it, each setup of this panel would add another call,
                    // and one tap would run the handler several times.
                    PlayNowButton.onClick.RemoveAllListeners();
                    PlayNowButton.onClick.AddListener(delegate { onClickPlayNowSTYLEDIARY(); });
                }
                else
                {
                    playnowButton.SetActive(false);
                    okayButton.SetActive(false);
                    unlockButton.SetActive(true);
                    // The price text is cleared first and then rewritten by manageTextStyleDiary
                    // according to currentLanguage.
                    styleEventUnlockCoin.text = string.Empty;
                    styleEventunlocked.gameObject.SetActive(false);
                    manageTextStyleDiary();
                    unlockNowButton.onClick.RemoveAllListeners();
                    unlockNowButton.onClick.AddListener(delegate { onClickUnlockStyleDiary(); });
                }
                
                break;
            case "unlockStyleEvent":
                // Mirrors the diary case for the event mode. It is keyed on multiPlayerUnlocked
                // and wires onclickPlayNow or onClickUnlockStyleEvent to the same two buttons; in
                // the unlocked layout only styleEventunlocked is shown.
                unlockStyleEvent.SetActive(true);
                if (RALVENIXGameConstants.multiPlayerUnlocked == true)
                {
                    coinPanel.SetActive(false);
                    okayButton.SetActive(true);
                    playnowButton.SetActive(true);
                    unlockButton.SetActive(false);
                    styleEventUnlockCoin.gameObject.SetActive(false);
                    styleDiaryunlocked.gameObject.SetActive(false);
                    styleEventunlocked.gameObject.SetActive(true);
                    PlayNowButton.onClick.RemoveAllListeners();
                    PlayNowButton.onClick.AddListener(delegate { onclickPlayNow(); });
                }
                else
                {
                    playnowButton.SetActive(false);
                    okayButton.SetActive(false);
                    unlockButton.SetActive(true);
                    styleEventUnlockCoin.text = string.Empty;
                    styleEventunlocked.gameObject.SetActive(false);
                    manageTextStyleEvent();
                    unlockNowButton.onClick.RemoveAllListeners();
                    unlockNowButton.onClick.AddListener(delegate { onClickUnlockStyleEvent(); });
                }
                
                break;
            case "unlockVote":
                unlockVote.SetActive(true);
                voteCoin.text = string.Empty;
                // The message shows the current balance and the votingUnlock price. Codes 0 to 6
                // have their own text, and any other code, 7 and above included, gets the English
                // text from the final else. For example, 120 coins and a price of 300 give "You've
                // 120 coins." followed by "You need 300 coins to start voting...".
                if(RALVENIXGameConstants.currentLanguage==1)
                {
                    voteUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de "+ RALVENIXGameConstants.votingUnlock.ToString()+" pièces pour commencer à voter pour les tenues ! Voulez-vous le débloquer maintenant ?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 0)
                {
                    voteUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.votingUnlock.ToString() + " coins to start voting for outfits! Would you like to unlock it now?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 5)
                {
                    voteUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + RALVENIXGameConstants.votingUnlock.ToString() + " Münzen, um für Outfiles abzustimmen! Möchtest du jetzt freischalten?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 2)
                {
                    voteUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + RALVENIXGameConstants.votingUnlock.ToString() + " monete per votare gli outfit! Vuoi sbloccare l'opzione ora?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 3)
                {
                    voteUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + RALVENIXGameConstants.votingUnlock.ToString() + " monedas para empezar a votar modelos! ¿Te gustaría desbloquearlo ahora?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 4)
                {
                    voteUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + RALVENIXGameConstants.votingUnlock.ToString() + " Moedas para começar a votar em roupas! Gostaria de fazer isso agora?";
                }
                else if (RALVENIXGameConstants.currentLanguage == 6)
                {
                    voteUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin." + "\nKamu butuh " + RALVENIXGameConstants.votingUnlock.ToString() + " koin untuk memulai voting memilih outfit! Kamu ingin membukanya sekarang?";
                }
                else
                {
                    voteUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.votingUnlock.ToString() + " coins to start voting for outfits! Would you like to unlock it now?";
                }
                break;
            case "unlockWinner":
                unlockWinner.SetActive(true);
                WinnerCoin.text = string.Empty;
                // A WinnerUnlockViaMultiplayer of 0 means winners are bought with coins, so the
                // unlock button and a price message appear. Any other value shows a text-only
                // notice with an OK button instead. onClickUnlockStyleEvent grants winnerUnlocked
                // as a side effect only when the value is exactly 1.
                if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 0)
                {
                    unlockWinnerButton.SetActive(true);
                    unlockWinnerOkButton.SetActive(false);
                    if (RALVENIXGameConstants.currentLanguage == 1)
                    {
                        winnerUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + RALVENIXGameConstants.winnerUnlock.ToString() + " pièces pour voir les gagnants ! Voulez-vous le débloquer maintenant ?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 0)
                    {
                        winnerUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.winnerUnlock.ToString() + " coins to see winners! Would you like to unlock it now?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 5)
                    {
                        winnerUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + RALVENIXGameConstants.winnerUnlock.ToString() + " Münzen, um den Sieger zu sehen! Möchtest du jetzt freischalten?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 2)
                    {
                        winnerUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + RALVENIXGameConstants.winnerUnlock.ToString() + " monete per vedere i vincitori! Vuoi sbloccare l'opzione ora?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 3)
                    {
                        winnerUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + RALVENIXGameConstants.winnerUnlock.ToString() + " monedas para ver a los ganadores! ¿Te gustaría desbloquearlo ahora?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 4)
                    {
                        winnerUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + RALVENIXGameConstants.winnerUnlock.ToString() + " moedas para ver os vencedores! Gostaria de fazer isso agora?";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 6)
                    {
                        winnerUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin." + "\nKamu butuh " + RALVENIXGameConstants.winnerUnlock.ToString() + " koin untuk melihat daftar ";
                    }
                    else
                    {
                        winnerUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + RALVENIXGameConstants.winnerUnlock.ToString() + " coins to see winners! Would you like to unlock it now?";
                    }
                }
                else
                {
                    // The notice branch swaps the visible button to unlockWinnerOkButton after
                    // setting the text. No price appears in any language here.
                    if (RALVENIXGameConstants.currentLanguage == 1)
                    {
                        winnerUnlockCoin.text = "Les gagnants débloquent avec des événements de style!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 0)
                    {
                        winnerUnlockCoin.text = "Winners unlock with Fashion Events!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 5)
                    {
                        winnerUnlockCoin.text = "Gewinner werden mit Fashion Events freigeschaltet!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 2)
                    {
                        winnerUnlockCoin.text = "I vincitori si sbloccano con Fashion Events!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 3)
                    {
                        winnerUnlockCoin.text = "¡Los ganadores se desbloquean con Fashion Events!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 4)
                    {
                        winnerUnlockCoin.text = "Os vencedores são desbloqueados com eventos de estilo!";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 6)
                    {
                        winnerUnlockCoin.text = "Pemenang buka kunci dengan Peristiwa Gaya!";
                    }
                    else
                    {
                        winnerUnlockCoin.text = "Winners unlock with Fashion Events!";
                    }
                    unlockWinnerOkButton.SetActive(true);
                    unlockWinnerButton.SetActive(false);
                }
                break;
            case "notEnoughCoin":
                notEnoughCoin.SetActive(true);
                // styleEventClicked decides which of the two mode buttons appears. When it is true
                // the diary button shows and the event button is hidden; otherwise it is the
                // reverse.
                if(MainMenuScript.styleEventClicked)
                {
                    styleDiaryBtn.SetActive(true);
                    styleEventBtn.SetActive(false);
                }
                else
                {
                    styleDiaryBtn.SetActive(false);
                    styleEventBtn.SetActive(true);
                }
                // The second text, which offers an unlock by playing levels, appears only when the
                // matching via-level count is non-zero. styleEventClicked is tested first. If both
                // clicked flags are true and multiplayerUnlockViaLevel is 0, the diary test runs
                // next, so a SinglePlayeUnlockViaLevel of 5 shows the diary offer. With both
                // counts at 0, the plain first text is shown.
                if (MainMenuScript.styleEventClicked && (RALVENIXGameConstants.multiplayerUnlockViaLevel) != 0)
                {
                    styleEventText1.gameObject.SetActive(false);
                    styleEventText2.gameObject.SetActive(true);
                    // This block has branches for codes 7 to 10 as well as 0 to 6; any other code
                    // falls back to English.
                    if (RALVENIXGameConstants.currentLanguage == 1)
                    {
                        styleEventText2.text = "OU\nJoues " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString()+ " niveaux du Fashion Diary ( Journal de Fashion) afin de déverrouiller ce mode.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 0)
                    {
                        styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + " levels from Fashion Diary to unlock this mode.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 5)
                    {
                        styleEventText2.text = "ODER\nSpielen Sie " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + "-Stufen von Fashion Diary, um diesen Modus zu aktivieren.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 2)
                    {
                        styleEventText2.text = "OPPURE\nGioca i livelli " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + " da Fashion Diary per sbloccare questa modalità.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 3)
                    {
                        styleEventText2.text = "O\njuega niveles " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + " de Fashion Diary para desbloquear este modo.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 4)
                    {
                        styleEventText2.text = "OU\njogue níveis " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + " no Fashion Diary para desbloquear este modo.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 6)
                    {
                        styleEventText2.text = "ATAU\n Mainkan tingkat " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " dari Fashion Diary untuk membuka kunci mode ini.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 7)
                    {
                        styleEventText2.text = "ИЛИ Играйте в " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " уровнях из Fashion Diary, чтобы разблокировать этот режим.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 8)
                    {
                        styleEventText2.text = "VEYA Bu modun kilidini açmak için " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " seviyelerini Moda Günlüğünden oynatın.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 9)
                    {
                        styleEventText2.text = "またはスタイルダイアリーから "+ RALVENIXGameConstants.multiplayerUnlockViaLevel + " レベルをプレイして、このモードのロックを解除してください。";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 10)
                    {
                        styleEventText2.text = "或者从设计日记中再玩 " + RALVENIXGameConstants.multiplayerUnlockViaLevel + " 级以解锁此模式";
                    }
                    else
                    {
                        styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.multiplayerUnlockViaLevel.ToString() + " levels from Fashion Diary to unlock this mode.";
                    }
                }
                else if (MainMenuScript.styleDiaryClicked && (RALVENIXGameConstants.SinglePlayeUnlockViaLevel != 0))
                {
                    styleEventText1.gameObject.SetActive(false);
                    styleEventText2.gameObject.SetActive(true);
                    // The diary offer text has branches only for codes 0 to 6; higher codes get
                    // English.
                    if (RALVENIXGameConstants.currentLanguage == 1)
                    {
                        styleEventText2.text = "OU\nJoues " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + "niveaux du Fashion Event ( Journal de Fashion) afin de déverrouiller ce mode.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 0)
                    {
                        styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " levels from Fashion Event to unlock this mode.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 5)
                    {
                        styleEventText2.text = "ODER\nspiele " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " Level aus dem Style-Tagebuch, um diesen Modus.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 2)
                    {
                        styleEventText2.text = "OPPURE\nGioca i livelli " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " dagli Eventi di Stile per sbloccare questa modalità.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 3)
                    {
                        styleEventText2.text = "O\njuega " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " niveles de Estilo Diario para desbloquear este modo.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 4)
                    {
                        styleEventText2.text = "OU\njogue " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " níveis do modo normal para desbloquear esse modo.";
                    }
                    else if (RALVENIXGameConstants.currentLanguage == 6)
                    {
                        styleEventText2.text = "ATAU\n Mainkan " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel + " Fashion Event untuk mendapatkan koin.";
                    }
                    else
                    {
                        styleEventText2.text = "OR\nPlay " + RALVENIXGameConstants.SinglePlayeUnlockViaLevel.ToString() + " levels from Fashion Event to unlock this mode.";
                    }
                }
                else
                {
                    styleEventText1.gameObject.SetActive(true);
                    styleEventText2.gameObject.SetActive(false);
                }

                // The shortfall message shows whichever text branch ran above. The required amount
                // comes from the static MainMenuScript.coinAmount, so it reflects whatever was
                // last stored there and not a price read in this class.
                if (RALVENIXGameConstants.currentLanguage == 1)
                {
                    notEnoughCoinText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount + " pièces de monnaie pour débloquer ce mode.\n\nOn dirait que tu n'en as pas assez !";
                }
                else if (RALVENIXGameConstants.currentLanguage == 0)
                {
                    notEnoughCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 5)
                {
                    notEnoughCoinText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount + " Münzen, um diesen Modus zu entsperren.\n\nSieht aus, als hättest du nicht genug!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 2)
                {
                    notEnoughCoinText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount + " monete per sbloccare questa modalità.\n\nSembra che tu non ne abbia abbastanza!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 3)
                {
                    notEnoughCoinText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount + " monedas para desbloquear este módulo.\n\n¡Parece que no tienes suficientes!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 4)
                {
                    notEnoughCoinText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount + " moedas para desbloquear este modo.\n\nParece que você não tem o bastante!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 6)
                {
                    notEnoughCoinText.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin." + "\nKamu butuh " + MainMenuScript.coinAmount + " koin untuk membuka mode ini.\n\n Sepertinya koin kamu masih kurang!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 7)
                {
                    notEnoughCoinText.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет." + "\nВам нужно иметь " + MainMenuScript.coinAmount + " монет, чтобы разблокировать этот режим.\n\n Кажется у вас недостаточно!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 8)
                {
                    notEnoughCoinText.text = "" + RALVENIXGameConstants.coinBalance + " Altının Var\n" + MainMenuScript.coinAmount + " altın lazım. Bu modu açmak için altın lazım.\n\n Maalesef sende yeterince yok!";
                }
                else if (RALVENIXGameConstants.currentLanguage == 9)
                {
                    notEnoughCoinText.text = "必需品" + RALVENIXGameConstants.coinBalance + "\nあなたは " + MainMenuScript.coinAmount + " こんにちは！外観全体をスタイルしてから送信します。";
                }
                else if (RALVENIXGameConstants.currentLanguage == 10)
                {
                    notEnoughCoinText.text = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币.\n您需要 " + MainMenuScript.coinAmount + " 您没有足够的硬币来解锁此模式！";
                }
                else
                {
                    notEnoughCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
                }
                break;
            case "feedBack":
                // Both dropdowns are cleared and rebuilt on each activation, so options never pile
                // up. Each option gets English text first and is then overwritten by the language
                // branch below. The thirteen and seventeen options keep their numeric labels in
                // every branch.
                feedBack.SetActive(true);

                // gender
                gender.ClearOptions();
                List<Dropdown.OptionData> gender_options = new List<Dropdown.OptionData>();
                Dropdown.OptionData boy = new Dropdown.OptionData();
                boy.text = "Boy";
                Dropdown.OptionData girl = new Dropdown.OptionData();
                girl.text = "Girl";
                Dropdown.OptionData genderpromt = new Dropdown.OptionData();
                genderpromt.text = "CHOOSE";
        
                // age group
                age.ClearOptions();
                List<Dropdown.OptionData> age_options = new List<Dropdown.OptionData>();
                Dropdown.OptionData nine = new Dropdown.OptionData();
                nine.text = "Below 13";
                Dropdown.OptionData thirteen = new Dropdown.OptionData();
                thirteen.text = "13-16";
                Dropdown.OptionData seventeen = new Dropdown.OptionData();
                seventeen.text = "17-20";
                Dropdown.OptionData twentyone = new Dropdown.OptionData();
                twentyone.text = "21 & Above";
                Dropdown.OptionData agepromt = new Dropdown.OptionData();
                agepromt.text = "CHOOSE";

                // Runs before the option texts are localised. It also re-parses the two feedback
                // JSON strings into GameDatas, so their contents must be JSON keyed by language
                // code.
                changeFeedbackText();    //Change title,popup texts

                if(RALVENIXGameConstants.currentLanguage==1)
                {
                    boy.text = "Garçon";
                    girl.text = "Fille";
                    agepromt.text = genderpromt.text = "CHOISIR";
                    nine.text = "au-dessous 13";
                    twentyone.text = "21 par-dessus";
                }
                else if (RALVENIXGameConstants.currentLanguage == 0)
                {
                    boy.text = "Boy";
                    girl.text = "Girl";
                    agepromt.text = genderpromt.text = "CHOOSE";
                    nine.text = "Below 13";
                    twentyone.text = "21 & Above";
                }

                else if (RALVENIXGameConstants.currentLanguage == 5)
                {
                    boy.text = "Junge";
                    girl.text = "Mädchen";
                    agepromt.text = genderpromt.text = "WÄHLEN";
                    nine.text = "Unten 13";
                    twentyone.text = "21 & Über";
                }
                else if (RALVENIXGameConstants.currentLanguage == 2)
                {
                    boy.text = "Ragazzo";
                    girl.text = "Ragazza";
                    agepromt.text = genderpromt.text = "SCEGLI";
                    nine.text = "Sotto 13";
                    twentyone.text = "21 & Sopra";
                }
                else if (RALVENIXGameConstants.currentLanguage == 3)
                {
                    boy.text = "Chico";
                    girl.text = "Chica";
                    agepromt.text = genderpromt.text = "ELEGIR";
                    nine.text = "Abajo 13";
                    twentyone.text = "21 & Encima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 4)
                {
                    boy.text = "Garoto";
                    girl.text = "Menina";
                    agepromt.text = genderpromt.text = "ESCOLHER";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 6)
                {
                    boy.text = "Pria";
                    girl.text = "Wanita";
                    agepromt.text = genderpromt.text = "PILIH";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 7)
                {
                    boy.text = "Парень";
                    girl.text = "Девушка";
                    agepromt.text = genderpromt.text = "PILIH";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 8)
                {
                    boy.text = "Kız";
                    girl.text = "Erkek";
                    agepromt.text = genderpromt.text = "ВЫБРАТЬ";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 9)
                {
                    boy.text = "男の子";
                    girl.text = "女の子";
                    agepromt.text = genderpromt.text = "選択";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else if (RALVENIXGameConstants.currentLanguage == 10)
                {
                    boy.text = "男孩";
                    girl.text = "女孩";
                    agepromt.text = genderpromt.text = "选择";
                    nine.text = "Abaixo 13";
                    twentyone.text = "21 & Acima";
                }
                else
                {
                    boy.text = "Boy";
                    girl.text = "Girl";
                    agepromt.text = genderpromt.text = "CHOOSE";
                    nine.text = "Di bawah 13";
                    twentyone.text = "21 & lebih tinggi";
                }


                // The order added here fixes the indexes GetGender reads: 0 is the prompt ("X"), 1
                // is girl ("F") and 2 is boy ("M"). Reordering these lines without changing
                // GetGender would swap the submitted values. value is set to 0 so the prompt is
                // selected, and RefreshShownValue updates the caption to match.
                gender_options.Add(genderpromt);
                gender_options.Add(girl);
                gender_options.Add(boy);
                gender.value = 0;
                gender.AddOptions(gender_options);
                gender.RefreshShownValue();

                // The age indexes likewise match GetAge: 0 is the prompt ("NONE"), 1 "Below13", 2
                // "13-16", 3 "17-20" and 4 "Above21".
                age_options.Add(agepromt);
                age_options.Add(nine);
                age_options.Add(thirteen);
                age_options.Add(seventeen);
                age_options.Add(twentyone);
                age.value = 0;
                age.AddOptions(age_options);
                age.RefreshShownValue();
                break;
            case "levelBonus":
                levelBonus.SetActive(true);
                // Random.Next(1, 5) excludes its upper bound, so r is 1, 2, 3 or 4, and each value
                // picks one of the four congratulation messages below. No default case is needed
                // because no other value can occur.
                System.Random random = new System.Random();
                int r = random.Next(1, 5);
                // Both events record the level count and the bonus value while the panel opens,
                // before any coins change.
                GAHelper.LogFireBaseEvent("claim_bonus", "level", RALVENIXGameConstants.LevelsPlayed);
                GAHelper.LogFireBaseEvent("claim_bonus", "coin_value", RALVENIXGameConstants.LevelBonus);
                switch (r)
                {
                    case 1:
                        if (RALVENIXGameConstants.currentLanguage == 1)
                        {
                            BonusCoinText.text = "Toutes nos félicitations!\n Vous avez reçu " + RALVENIXGameConstants.LevelBonus.ToString() + " pièces pour un travail bien fait!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 0)
                        {
                            BonusCoinText.text = "Congratulations!\n You've been awarded " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for a job well done!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 5)
                        {
                            BonusCoinText.text = "Herzlichen Glückwunsch!\n Du bekommst  " + RALVENIXGameConstants.LevelBonus.ToString() + " Münzen für einen Job, sehr gut!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 2)
                        {
                            BonusCoinText.text = "Congratulazioni!\n Hai ottenuto " + RALVENIXGameConstants.LevelBonus.ToString() + " monete per un lavoro ben fatto!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 3)
                        {
                            BonusCoinText.text = "¡Felicidades!\n ¡Has sido recompensado con " + RALVENIXGameConstants.LevelBonus.ToString() + " monedas por un trabajo bien hecho!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 4)
                        {
                            BonusCoinText.text = "Parabéns!\n Você recebeu " + RALVENIXGameConstants.LevelBonus.ToString() + " Moedas por um trabalho bem feito!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 6)
                        {
                            BonusCoinText.text = "Selamat!\n Kamu telah meraih " + RALVENIXGameConstants.LevelBonus.ToString() + " koin atas keberhasilanmu!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 7)
                        {
                            BonusCoinText.text = "Поздравляем! \n Вы были награждены " + RALVENIXGameConstants.LevelBonus.ToString() + " монетами за хорошо выполненную работу!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 8)
                        {
                            BonusCoinText.text = "Tebrikler! \n İyi yapılan bir iş için size " + RALVENIXGameConstants.LevelBonus.ToString() + " jeton verildi!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 9)
                        {
                            BonusCoinText.text = "おめでとうございます。\n" +
                                                    "あなたは、よくやった仕事に対して" + RALVENIXGameConstants.LevelBonus.ToString() + "コインを獲得しました！";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 10)
                        {
                            BonusCoinText.text = "恭喜！\n" +
                                                    "你已经获得了" + RALVENIXGameConstants.LevelBonus.ToString() + "金币，干得好！";
                        }
                        else
                        {
                            BonusCoinText.text = "Congratulations!\n You've been awarded " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for a job well done!";
                        }
                        break;
                    case 2:
                        if (RALVENIXGameConstants.currentLanguage == 1)
                        {
                            BonusCoinText.text = "Superbe!\n Vous venez de gagner " + RALVENIXGameConstants.LevelBonus.ToString() + " pièces pour un style incroyable!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 0)
                        {
                            BonusCoinText.text = "Superb!\n You just earned " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for amazing styling!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 5)
                        {
                            BonusCoinText.text = "Klasse!\n Du hast gerade " + RALVENIXGameConstants.LevelBonus.ToString() + " Münzen für ein unglaubliches Styling verdient!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 2)
                        {
                            BonusCoinText.text = "Superbo!\n Hai appena guadagnato " + RALVENIXGameConstants.LevelBonus.ToString() + " monete per uno stile meraviglioso!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 3)
                        {
                            BonusCoinText.text = "¡Impresionante!\n ¡Acabas de ganar " + RALVENIXGameConstants.LevelBonus + " monedas por tu genial estilo!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 4)
                        {
                            BonusCoinText.text = "Soberbo!\n Você acabou de ganhar " + RALVENIXGameConstants.LevelBonus.ToString() + " Moedas por um modelito maravilhoso!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 6)
                        {
                            BonusCoinText.text = "Keren!\n Kamu telah mendapatkan " + RALVENIXGameConstants.LevelBonus.ToString() + " koin untuk styling yang sensasional!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 7)
                        {
                            BonusCoinText.text = "Превосходно! \n Вы только что заработали " + RALVENIXGameConstants.LevelBonus.ToString() + " монет за потрясающий стиль!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 8)
                        {
                            BonusCoinText.text = "Süper! \n Harika bir stil için az önce " + RALVENIXGameConstants.LevelBonus.ToString() + " jeton kazandın!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 9)
                        {
                            BonusCoinText.text = "素晴らしい！\n" +
                                                    "あなたは素晴らしいスタイルのために" + RALVENIXGameConstants.LevelBonus.ToString() + "コインを獲得しました！";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 10)
                        {
                            BonusCoinText.text = "精湛！\n" +
                                                    "你刚刚获得" + RALVENIXGameConstants.LevelBonus.ToString()+"硬币的惊人造型！";
                        }
                        else
                        {
                            BonusCoinText.text = "Superb!\n You just earned " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for amazing styling!";
                        }
                        break;
                    case 3:
                        if (RALVENIXGameConstants.currentLanguage == 1)
                        {
                            BonusCoinText.text = "Génial!\n C'était un super style ! Voici "+ RALVENIXGameConstants.LevelBonus.ToString() + " pièces pour vous!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 0)
                        {
                            BonusCoinText.text = "Wow!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for you!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 5)
                        {
                            BonusCoinText.text = "WOW!\n Was für ein unglaubliches Styling! Hier sind " + RALVENIXGameConstants.LevelBonus.ToString() + " Münzen für dich!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 2)
                        {
                            BonusCoinText.text = "Wow!\n Questo sì che era un gran look! Ecco " + RALVENIXGameConstants.LevelBonus.ToString() + " monete per te!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 3)
                        {
                            BonusCoinText.text = "¡Guau!\n ¡Eso ha sido un diseño muy bueno! ¡Ten estas " + RALVENIXGameConstants.LevelBonus.ToString() + " monedas, para ti!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 4)
                        {
                            BonusCoinText.text = "Uau!\n Isso foi excelente! Aqui estão " + RALVENIXGameConstants.LevelBonus.ToString() + " moedas para você!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 6)
                        {
                            BonusCoinText.text = "Wah!\n Wah, bagus stylingnya! Ini " + RALVENIXGameConstants.LevelBonus.ToString() + " koin untukmu!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 7)
                        {
                            BonusCoinText.text = "Вау! \n Это было великолепно! Вот тебе " + RALVENIXGameConstants.LevelBonus.ToString() + " монет!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 8)
                        {
                            BonusCoinText.text = "Vay! \n Harika bir tarzdı! İşte sizin için " + RALVENIXGameConstants.LevelBonus.ToString() + " jeton!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 9)
                        {
                            BonusCoinText.text = "うわー！\n" +
                                " それは素晴らしいスタイリングでした！これがあなたのための" + RALVENIXGameConstants.LevelBonus.ToString() + "コインです！";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 10)
                        {
                            BonusCoinText.text = "哇！\n" +
                                                    "那很棒的造型！这里有" + RALVENIXGameConstants.LevelBonus.ToString() + "金币给你！";
                        }
                        else
                        {
                            BonusCoinText.text = "Wow!\n That was great styling! Here's " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for you!";
                        }
                        break;
                    case 4:
                        if (RALVENIXGameConstants.currentLanguage == 1)
                        {
                            BonusCoinText.text = "Bon travail!\n Voici " + RALVENIXGameConstants.LevelBonus.ToString() + " pièces pour un style génial!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 0)
                        {
                            BonusCoinText.text = "Good Job!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for some great styling!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 5)
                        {
                            BonusCoinText.text = "Gute Arbeit!\n Hier sind " + RALVENIXGameConstants.LevelBonus.ToString() + " Münzen für ein großartiges Styling!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 2)
                        {
                            BonusCoinText.text = "Ottimo lavoro!\n Ecco " + RALVENIXGameConstants.LevelBonus.ToString() + " monete per uno stile grandioso!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 3)
                        {
                            BonusCoinText.text = "¡Buen trabajo!\n ¡Ten estas " + RALVENIXGameConstants.LevelBonus.ToString() + " monedas para que hagas diseños geniales!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 4)
                        {
                            BonusCoinText.text = "Bom trabalho!\n Aqui estão " + RALVENIXGameConstants.LevelBonus.ToString() + " Moedas pelo seu trabalho excelente!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 6)
                        {
                            BonusCoinText.text = "Kerja bagus!\n Ini " + RALVENIXGameConstants.LevelBonus.ToString() + " koin kamu dapat atas stylingnya yang begitu hebat!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 7)
                        {
                            BonusCoinText.text = "Хорошая работа! \n Вот " + RALVENIXGameConstants.LevelBonus.ToString() + " монет за отличный дизайн!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 8)
                        {
                            BonusCoinText.text = "İyi İş! \n İşte bazı harika stiller için " + RALVENIXGameConstants.LevelBonus.ToString() + " jeton!";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 9)
                        {
                            BonusCoinText.text = "おめでとう！\nこれは素晴らしいスタイリングのための" + RALVENIXGameConstants.LevelBonus.ToString() + "コインです。";
                        }
                        else if (RALVENIXGameConstants.currentLanguage == 10)
                        {
                            BonusCoinText.text = "干得好！\n这里有" + RALVENIXGameConstants.LevelBonus.ToString() + "个硬币，适合各种造型！";
                        }
                        else
                        {
                            BonusCoinText.text = "Good Job!\n Here's " + RALVENIXGameConstants.LevelBonus.ToString() + " coins for some great styling!";
                        }
                        break;
                }
                break;
            case "winnersList":
                // The winner rows are laid out before the panel becomes visible, one per entry in
                // GameDatas.instance.resultXML.
                addWinnerTab();
                winnerList.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Parses the two shared JSON strings, stores them on GameDatas, and then reads the entry for
    /// the current language. The mapping is 0 en, 1 fr, 2 it, 3 es, 4 pt, 5 de, 6 id, and anything
    /// else falls back to en. The hard-coded message branches in this class follow the same
    /// code-to-language mapping.
    /// </summary>
    public void changeFeedbackText()
    {
        GameDatas.instance.feedbackButton = SimpleJSON.JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
        GameDatas.instance.feedbackPopup = SimpleJSON.JSON.Parse(RALVENIXGameConstants.feedbackPopupText);
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["fr"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["fr"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["en"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["en"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["de"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["de"];
        }

        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["it"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["it"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["es"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["es"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["pt"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["pt"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["id"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["id"];
        }
        else
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["en"];
            feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["en"];
        }
    }

    /// <summary>
    /// Does nothing when the network check fails. Otherwise it leaves the pop-up and hands
    /// ShowCaseBrandURL to Application.OpenURL.
    /// </summary>
    public void openBrandForm()
    {
        if (EventButtonUtility.NetworkAvailable(true))
        {
            GameMethods.unloadAdditive("PopUp");
            Application.OpenURL(RALVENIXGameConstants.ShowCaseBrandURL);
        }
    }

    /// <summary>
    /// Writes the shared styleEventUnlockCoin text from the balance and MainMenuScript.coinAmount.
    /// Codes 0 to 6 have their own text and others get English. For example, a balance of 80 and a
    /// coinAmount of 200 give "You've 80 coins." followed by "You need 200 coins to unlock...".
    /// </summary>
    public void manageTextStyleDiary()
    {
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            styleEventUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount.ToString() + " pièces pour débloquer des Fashion Journal ! Voulez-vous le débloquer maintenant ?\t";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString() + " coins to unlock Fashion Diary! Would you like to unlock it now?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            styleEventUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount.ToString() + " Münzen, um Fashion-Diary freizuschalten! Möchtest du jetzt freischalten?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            styleEventUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount.ToString() + " monete per sbloccare gli Fashion Diary! Vuoi sbloccare l'opzione ora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            styleEventUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount.ToString() + " monedas para desbloquear Diário do estilo! ¿Te gustaría desbloquearlo ahora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            styleEventUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount.ToString() + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            styleEventUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin." + "\nKamu butuh " + MainMenuScript.coinAmount.ToString() + " koin untuk membuka Fashion Diary! Kamu ingin membukanya sekarang?";
        }

            else
        {
            styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString() + " coins to unlock Fashion Diary! Would you like to unlock it now?";
        }
    }

    /// <summary>
    /// Event counterpart that writes to the same text field. Unlike the diary version, it also has
    /// branches for codes 7 to 10.
    /// </summary>
    public void manageTextStyleEvent()
    {
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            styleEventUnlockCoin.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount.ToString() + " pièces pour débloquer des événements de style ! Voulez-vous le débloquer maintenant ?\t";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString() + " coins to unlock Fashion Events! Would you like to unlock it now?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            styleEventUnlockCoin.text = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount.ToString() + " Münzen, um Fashion-Events freizuschalten! Möchtest du jetzt freischalten?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            styleEventUnlockCoin.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount.ToString() + " monete per sbloccare gli Eventi di Stile! Vuoi sbloccare l'opzione ora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            styleEventUnlockCoin.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount.ToString() + " monedas para desbloquear Eventos de Estilo! ¿Te gustaría desbloquearlo ahora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            styleEventUnlockCoin.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount.ToString() + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            styleEventUnlockCoin.text = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin." + "\nKamu butuh " + MainMenuScript.coinAmount.ToString() + " koin untuk membuka Fashion Event! Kamu ingin membukanya sekarang?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 7)
        {
            styleEventUnlockCoin.text = "У вас "+ RALVENIXGameConstants.coinBalance+ " монет."+"\nnНеобходимо " + MainMenuScript.coinAmount.ToString() + " монет, чтобы разблокировать Стильные Мероприятия! Хотите разблокировать сейчас?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 8)
        {
            styleEventUnlockCoin.text = RALVENIXGameConstants.coinBalance + " Altının var."+"\nStil Etkinlikleri'ni açmak için "+ MainMenuScript.coinAmount.ToString()+ " altın lazım! " +"Şimdi açmak ister misin?";
        }
        else if (RALVENIXGameConstants.currentLanguage == 9)
        {
            styleEventUnlockCoin.text = RALVENIXGameConstants.coinBalance + " 個のコインがあります。\nスタイルイベントのロックを解除するには " + MainMenuScript.coinAmount.ToString() + " 個のコインが必要です。今すぐアンロックしますか？";
        }
        else if (RALVENIXGameConstants.currentLanguage == 10)
        {
            styleEventUnlockCoin.text = "您有 " + RALVENIXGameConstants.coinBalance + " 硬币。\n您需要 " + MainMenuScript.coinAmount.ToString() + " 硬币才能开始为造型投票！您想要解锁码？";
        }

        else
        {
            styleEventUnlockCoin.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount.ToString() + " coins to unlock Fashion Events! Would you like to unlock it now?";
        }
    }

    /// <summary>
    /// Logs and leaves the pop-up; no shared state changes.
    /// </summary>
    public void closeMultiPlayerUnlockedPopup()
    {
        Debug.Log("CLICKED");
        GameMethods.unloadAdditive("PopUp");
    }

    public void addWinnerTab()
    {
        // Row creation is delegated to ScrollerClass with the holder, the row prefab, the result
        // count and the "winnerList" tag. An empty resultXML passes a count of 0.
        ScrollerClass.instance.alignButtons(resultHolder, resultPrefab, GameDatas.instance.resultXML.Count, "winnerList");
    }
    /// <summary>
    /// MainMenuScript.instance must exist, because totalReward is read from it. The reward is added
    /// to the balance and to both earned counters, so a balance of 120 with a reward of 30 becomes
    /// 150. ClaimPrize runs after the local credit.
    /// </summary>
    public void getReward()
    {
        RALVENIXGameConstants.coinBalance += MainMenuScript.instance.totalReward;
        RALVENIXGameConstants.coinsEarnedOverall += MainMenuScript.instance.totalReward;
        RALVENIXGameConstants.EarnedCoin += MainMenuScript.instance.totalReward;
        GAHelper.LogFireBaseEvent("total_coins_earned", "event_result", MainMenuScript.instance.totalReward);
        GAHelper.UserProperty("total_coins_earned", MainMenuScript.instance.totalReward);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
        OnlineAPIHelper.instance.ClaimPrize();

        // Only one coin label is refreshed. The first test uses the active scene's name "Ingame"
        // rather than InGameScript.instance; after that come ScoreHandlerScript, then ProfilePage,
        // and otherwise the main menu.
        if (SceneManager.GetActiveScene().name == "Ingame")
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else
        {
            MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        GameMethods.unloadAdditive("PopUp");
    }

    /// <summary>
    /// Dismisses the grace-play panel; the shown flag was already stored when the panel opened.
    /// </summary>
    public void onGracePlayPanelClick()
    {
        GameMethods.unloadAdditive("PopUp");
    }
    /// <summary>
    /// Adds the current LevelBonus to the balance and counters, then raises LevelBonus by
    /// BonusIncrement for the next award. With LevelBonus 50 and an increment of 10, the player
    /// gets 50 and the next bonus is 60. The analytics calls run after the raise, so in that
    /// example they carry 60.
    /// </summary>
    public void getBonus()
    {
        RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.LevelBonus;
        RALVENIXGameConstants.coinsEarnedOverall += RALVENIXGameConstants.LevelBonus;
        RALVENIXGameConstants.EarnedCoin +=RALVENIXGameConstants.LevelBonus;
        RALVENIXGameConstants.LevelBonus+= RALVENIXGameConstants.BonusIncrement;
        GAHelper.LogFireBaseEvent("total_coins_earned", "bonus", RALVENIXGameConstants.LevelBonus);
        GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.LevelBonus);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
        // ScoreHandlerScript.instance is written without a check, so this handler expects the
        // score screen to be present.
        ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        GameMethods.unloadAdditive("PopUp");
    }

    public void closeBonus()
    {
        GameMethods.unloadAdditive("PopUp");
    }
    /// <summary>
    /// Leaves through BackButtonScript rather than unloading directly.
    /// </summary>
    public void feedbackLaterClick()
    {
        GAHelper.LogEvent("Feedback - Later", "Tap");
        BackButtonScript.instance.backButtonPressed();
    }

    public void feedbacSubmitClick()
    {
        // Sends only when the device reports some reachability. This is a local flag check, not a
        // test against the server.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            sendfeedback(feedbackText.text, RALVENIXGameConstants.feedbackGameId);
            // The reset comes after sendfeedback returns. The coroutine started inside it has
            // already read the gender before its first yield, so the sent and logged values are
            // still the player's choice.
            gender.value = 0;
        }
        else
        {
            // Without reachability the player only sees a toast, and the typed text and panel stay
            // as they are.
            EtceteraAndroid.showToast("No Internet Connection", false);
        }
    }
    /// <summary>
    /// Turns the dropdown index into a code. Any index other than 1 or 2, including the prompt at
    /// 0, gives "X".
    /// </summary>
    private string GetGender()
    {
        if (gender.value == 1)
            return "F";
        else if (gender.value == 2)
            return "M";
        else
            return "X";
    }
    /// <summary>
    /// Same for age: 0 or any index above 4 gives "NONE".
    /// </summary>
    private string GetAge()
    {
        if (age.value == 1)
            return "Below13";
        else if (age.value == 2)
            return "13-16";
        else if (age.value == 3)
            return "17-20";
        else if (age.value == 4)
            return "Above21";
        else
            return "NONE";
    }
    public void sendfeedback(string feedback, string gameid)
    {
        // Age and gender are logged as soon as the player submits, whether or not the upload later
        // succeeds.
        GAHelper.LogEvent("Feedback - Submit", "Age", GetAge());
        GAHelper.LogEvent("Feedback - Submit", "Gender", GetGender());
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("game_id", gameid);
        wWWForm.AddField("feedback", feedback);
        wWWForm.AddField("gender", GetGender());
        wWWForm.AddField("age_group", GetAge());
        wWWForm.AddField("v", Application.version);
        wWWForm.AddField("device", SystemInfo.deviceModel);
        // The WWW request starts when the object is constructed. The coroutine only waits for it
        // and reports the outcome.
        WWW formUpload = new WWW(uploadurl, wWWForm);
        base.StartCoroutine(startupdating(formUpload));
    }

    // feedback upload
    private IEnumerator startupdating(WWW www)
    {
        // The progress dialog stays up for the whole request and is hidden on either outcome.
        EtceteraAndroid.showProgressDialog("Please Wait!", "Sending Feedback..");
        // Read before the yield, so it holds the gender selected at submit time even though
        // feedbacSubmitClick resets the dropdown straight afterwards.
        string sentGender = GetGender();
        yield return www;
        EtceteraAndroid.hideProgressDialog();
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            EtceteraAndroid.showToast("Your Feedback was submitted.", false);
            feedbackText.text = string.Empty;
            // The pop-up closes only on success. On error it stays open with the text kept.
            Close();

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);

        }
        // Runs after the wait on both outcomes, using the value captured before the yield.
        GAHelper.LogEvent("Feedback - Submit", "Gender", sentGender);
    }

    /// <summary>
    /// Keeps the download going; only the confirmation panel is hidden.
    /// </summary>
    public void onDownloadNoClick()
    {
        cancelDownload.SetActive(false);
    }

    /// <summary>
    /// The player confirmed the cancel: this leaves the pop-up, clears isLoading and tells
    /// AssetDownloadHelper to stop its calls.
    /// </summary>
    public void onDownloadYesClick()
    {
        GameMethods.unloadAdditive("PopUp");
        RALVENIXGameConstants.isLoading = false;
        AssetDownloadHelper.instance.stopallcalls();
    }

    /// <summary>
    /// Shared exit for the download prompt, the feedback Escape key and a successful feedback
    /// upload. It always logs the asset-bundle "Later" events and stops downloads, even when
    /// reached from the feedback form. It also clears isFeedbackOpen and isLoading before
    /// unloading.
    /// </summary>
    public void Close()
    {
        if (InGameScript.instance != null)
        {
            GAHelper.LogEvent("Asset Bundle", "Later", "Gameplay Screen");
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
        }
        else
        {
            GAHelper.LogEvent("Asset Bundle", "Later", "Auto");
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
        }
        GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "later");
        isFeedbackOpen = false;
        RALVENIXGameConstants.isLoading = false;
        AssetDownloadHelper.instance.stopallcalls();
        GameMethods.unloadAdditive("PopUp");
    }

    /// <summary>
    /// Analytics are logged before the network check, so a tap without network is still counted.
    /// </summary>
    public void downloadAssets()
    {
        if (InGameScript.instance != null)
        {
            GAHelper.LogEvent("Asset Bundle", "Update Now", "Gameplay Screen");
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
        }
        else
        {
            GAHelper.LogEvent("Asset Bundle", "Update Now", "Auto");
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
        }
        GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "update_now");
        // With network, the prompt switches to its downloading layout: the download button is
        // disabled and hidden, cancel and the progress bar appear, fillingArea is hidden and the
        // status text is cleared. DownloadAllAssets then starts.
        if (EventButtonUtility.NetworkAvailable(true))
        {
            downloadButton.interactable = false;
            cancelbutton.gameObject.SetActive(true); 
            downloadButton.gameObject.SetActive(false);
            progressBar.gameObject.SetActive(true);
            fillingArea.SetActive(false);
            loadingText.text = string.Empty;
            AssetDownloadHelper.instance.DownloadAllAssets();
        }
    }

/// <summary>
/// Asks for confirmation instead of stopping. onDownloadYesClick and onDownloadNoClick handle the
/// answer.
/// </summary>
public void stopDownload()
    {
        cancelDownload.SetActive(true);
    }

    /// <summary>
    /// Buys the diary mode when the balance covers SinglePlayeUnlock; an equal balance is enough
    /// and leaves 0. On success it logs, deducts the price, sets SinglePlayerUnlocked, leaves, and
    /// asks the main menu to recheck unlocks. On a shortfall it reopens the pop-up on the shortfall
    /// panel. Both outcomes then refresh one coin label and, when the main menu exists, call
    /// onClickStyleDiary.
    /// </summary>
    public void onClickUnlockStyleDiary()
    {
        if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.SinglePlayeUnlock)
        {
            GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_diary");
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
                // A player with GamePlayCount above 0 is logged at level 0. Otherwise the level is
                // EventCount + 1, so "4" gives 5. int.Parse needs EventCount to be numeric, and
                // Start turns an empty value into "0".
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (int.Parse(GameDatas.instance.EventCount)) + 1);
                }
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    // In offline play the level logged is contestId + 1.
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId) + 1);
                }
            }
            // The coin source is "bought" when purchased coins reach 80% of the price. With a
            // price of 500 the threshold is about 400, so 450 bought coins log "bought" and 300
            // log "earned".
            if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.SinglePlayeUnlock * 0.8f)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
            }
            // The deduction happens only after the balance check, so this path cannot take the
            // balance below 0.
            RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.SinglePlayeUnlock;
            GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogEvent("Unlock - SD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel);
            GAHelper.LogEvent("Unlock - SD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString());
            GAHelper.LogEvent("Unlock - SD", "Unlock Through", "Coins");
            // totalCoinSpent grows by the same price that was deducted, so spent and balance move
            // by equal amounts.
            RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.SinglePlayeUnlock;
            GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
            GAHelper.spendVirtualCurrency(RALVENIXGameConstants.SinglePlayeUnlock, "unlock_style_diary");
            // The flag is set before leaving, so checkForUnlock and any later activatePanel see
            // the mode as unlocked.
            RALVENIXGameConstants.SinglePlayerUnlocked = true;
            GameMethods.unloadAdditive("PopUp");
            if (MainMenuScript.instance != null)
            {
                // Hiding mainMenuPanel here is reversed by closeUnlockPopup when an unlock panel
                // is closed without buying.
                MainMenuScript.instance.mainMenuPanel.SetActive(false);
                MainMenuScript.instance.checkForUnlock();
            }
        }
        else
        {
            // The pop-up is unloaded and then reloaded with "notEnoughCoin", the label of the
            // shortfall case in activatePanel.
            GameMethods.unloadAdditive("PopUp");
            GameMethods.loadAdditive("PopUp", "notEnoughCoin");
        }

        // Exactly one coin label is refreshed, in the order InGameScript, ScoreHandlerScript,
        // ProfilePage, MainMenuScript. On the shortfall path the balance has not changed, so this
        // rewrites the same value.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        // onClickStyleDiary runs after both outcomes, not only after a purchase.
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.onClickStyleDiary();
        }
    }
    /// <summary>
    /// Same flow as the diary unlock, with multiplayerUnlock as the price and multiPlayerUnlocked
    /// as the flag, ending in onClickOnlineEvents.
    /// </summary>
    public void onClickUnlockStyleEvent()
    {

        if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.multiplayerUnlock)
        {
            GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_events");
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (int.Parse(GameDatas.instance.EventCount)) + 1);
                }
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId) + 1);
                }
            }
            // The same 80% rule applies to this price: a price of 1000 needs about 800 bought
            // coins to log "bought".
            if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.multiplayerUnlock * 0.8f)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
            }
            RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.multiplayerUnlock;
            GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogEvent("Unlock - SE", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel);
            GAHelper.LogEvent("Unlock - SE", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString());
            GAHelper.LogEvent("Unlock - SE", "Unlock Through", "Coins");
            RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.multiplayerUnlock;
            GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
            GAHelper.spendVirtualCurrency(RALVENIXGameConstants.multiplayerUnlock, "unlock_style_events");
            RALVENIXGameConstants.multiPlayerUnlocked = true;

            // Buying this mode also unlocks winners, but only when WinnerUnlockViaMultiplayer is
            // exactly 1. The unlockWinner case shows its notice for any non-zero value.
            if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1)
            {
                RALVENIXGameConstants.winnerUnlocked = true;
            }

            GameMethods.unloadAdditive("PopUp");
            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.mainMenuPanel.SetActive(false);
                MainMenuScript.instance.checkForUnlock();
            }
        }
        else
        {
            GameMethods.unloadAdditive("PopUp");
            GameMethods.loadAdditive("PopUp", "notEnoughCoin");
        }

        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.onClickOnlineEvents();
        }
    }

    /// <summary>
    /// Unloads the Loading scene first and then the pop-up.
    /// </summary>
    public void HIDELOADING()
    {
        GameMethods.unloadAdditive("Loading");
        GameMethods.unloadAdditive("PopUp");
    }

    /// <summary>
    /// Clears every doOpen and clickedOn flag first so no earlier request survives. It then marks a
    /// style-event visit coming from in-game and hands navigation to
    /// BackButtonScript.showStyleEvents; the pop-up itself is not unloaded here.
    /// </summary>
    public void onclickPlayNow()
    {
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenWinner = false;

        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;

        MainMenuScript.fromIngame = true;
        GameDatas.instance.onlineContest = true;
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        BackButtonScript.instance.showStyleEvents();
    }

    /// <summary>
    /// Switches to offline diary play. After clearing the flags it sets clickedOnStyleDiary and
    /// doOpenStyleDiary, unloads the score scene and the pop-up, and loads the main menu scene.
    /// These flags are static, so the values set here are still there after the scene change.
    /// </summary>
    public void onClickPlayNowSTYLEDIARY()
    {
        GameDatas.instance.onlineContest = false;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenWinner = false;

        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;
        RALVENIXGameConstants.clickedOnStyleDiary = true;
        MainMenuScript.doOpenStyleDiary = true;
        SceneManager.UnloadScene("ScoreScene");
        GameMethods.unloadAdditive("PopUp");
        MainMenuScript.doOpenStyleEvent = false;
        // FirstStyleDiary is stored as 0 every time this path is taken.
        PlayerPrefs.SetInt("FirstStyleDiary", 0);
        GameMethods.changeScene("MainMenu", "Intro","Scene");
    }

    /// <summary>
    /// Opens the diary from the main menu without a scene change, so MainMenuScript.instance must
    /// exist.
    /// </summary>
    public void onClickSTYLEDIARY()
    {
        GAHelper.LogEvent("Select Level", "Tap");
        GameDatas.instance.onlineContest = false;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenWinner = false;

        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;
        RALVENIXGameConstants.clickedOnStyleDiary = true;
        GameMethods.unloadAdditive("PopUp");
        MainMenuScript.doOpenStyleDiary = true;
        MainMenuScript.instance.onClickStyleDiary();
    }

    /// <summary>
    /// Event counterpart: it sets onlineContest and doOpenStyleEvent, then calls
    /// onClickOnlineEvents. As in onClickSTYLEDIARY, the clicked flag left true is
    /// clickedOnStyleDiary.
    /// </summary>
    public void onClickSTYLEEVENT()
    {
        GAHelper.LogEvent("Select Level", "Tap");
        GameDatas.instance.onlineContest = true;
        MainMenuScript.doOpenStyleEvent = false;
        MainMenuScript.doOpenStyleDiary = false;
        MainMenuScript.doOpenVoting = false;
        MainMenuScript.doOpenWinner = false;

        RALVENIXGameConstants.clickedOnStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleEvent = false;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
        RALVENIXGameConstants.clickedOnWinners = false;
        RALVENIXGameConstants.clickedOnStyleDiary = true;
        GameMethods.unloadAdditive("PopUp");
        MainMenuScript.doOpenStyleEvent = true;
        MainMenuScript.instance.onClickOnlineEvents();
    }

    /// <summary>
    /// Same purchase flow, with votingUnlock and votingUnlocked. On success, checkForUnlock runs
    /// before the main menu panel is hidden, the opposite order to the mode unlocks.
    /// </summary>
    public void onClickUnlockVote()
    {
        if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock)
        {

            GAHelper.LogEvent("Unlock - VFD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel);
            GAHelper.LogEvent("Unlock - VFD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString());
            GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "vote");
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (int.Parse(GameDatas.instance.EventCount)) + 1);
                }
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId) + 1);
                }
            }
            // With a price of 300, about 240 bought coins are needed for "bought".
            if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.votingUnlock * 0.8f)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
            }
            RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.votingUnlock;
            GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.spendVirtualCurrency(RALVENIXGameConstants.votingUnlock, "unlock_vote");
            RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.votingUnlock;
            GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
            RALVENIXGameConstants.votingUnlocked = true;
            GameMethods.unloadAdditive("PopUp");
            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.checkForUnlock();
                MainMenuScript.instance.mainMenuPanel.SetActive(false);
            }
        }
        else
        {
            GameMethods.unloadAdditive("PopUp");
            GameMethods.loadAdditive("PopUp", "notEnoughCoin");
        }
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        // With a main menu present this opens voting. Without one, it flags the vote screen and
        // loads the main menu scene, and it does so after a shortfall as well.
        if(MainMenuScript.instance!=null)
        {
            MainMenuScript.instance.onClickVote();
        }
        else
        {
            RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
            GameMethods.changeScene("MainMenu", "Intro","Scene");
        }
    }

    /// <summary>
    /// Same purchase flow, with winnerUnlock and winnerUnlocked, ending in onClickWin when the main
    /// menu exists. Without a main menu there is no navigation after the purchase.
    /// </summary>
    public void onClickUnlockWinner()
    {

        if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.winnerUnlock)
        {
            GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "winner");
            GAHelper.LogEvent("Unlock - SW", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel);
            GAHelper.LogEvent("Unlock - SW", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString());
            if (GameDatas.instance.onlineContest)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (int.Parse(GameDatas.instance.EventCount)) + 1);
                }
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
                if (RALVENIXGameConstants.GamePlayCount > 0)
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId) + 1);
                }
            }
            if (RALVENIXGameConstants.BoughtCoin >= RALVENIXGameConstants.winnerUnlock * 0.8f)
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
            }
            else
            {
                GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
            }
            RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.winnerUnlock;
            GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.spendVirtualCurrency(RALVENIXGameConstants.winnerUnlock, "unlock_winners");
            RALVENIXGameConstants.totalCoinSpent += RALVENIXGameConstants.winnerUnlock;
            GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
            GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
            RALVENIXGameConstants.winnerUnlocked = true;
            GameMethods.unloadAdditive("PopUp");
            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.checkForUnlock();
                MainMenuScript.instance.mainMenuPanel.SetActive(false);
            }
        }
        else
        {
            GameMethods.unloadAdditive("PopUp");
            GameMethods.loadAdditive("PopUp", "notEnoughCoin");
        }

        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.onClickWin();
        }
    }

    /// <summary>
    /// Tags the store visit by the locked mode that led here: "locked_popup_se" when
    /// styleEventClicked is set, otherwise "locked_popup_vt". It then swaps the pop-up for the
    /// Store scene with an empty panel label.
    /// </summary>
    public void openStore()
    {
        if (MainMenuScript.styleEventClicked)
        {
            RALVENIXGameConstants.storeAccessed = "locked_popup_se";
        }
        else
        {
            RALVENIXGameConstants.storeAccessed = "locked_popup_vt";
        }
        GameMethods.unloadAdditive("PopUp");
        GameMethods.loadAdditive("Store", string.Empty);
    }
    /// <summary>
    /// Dismisses through the back-button handler rather than unloading directly.
    /// </summary>
    public void NoContestPanelOkClick()
    {
        BackButtonScript.instance.backButtonPressed();
    }
    public void onContinueClick()
    {
        BackButtonScript.instance.backButtonPressed();
        

    }
    /// <summary>
    /// The pop-up is unloaded before the network check, so it closes either way. With network it
    /// flags the vote screen and reloads the main menu. Without network the check is repeated with
    /// true, and that result is not used.
    /// </summary>
    public void onLeaveClick()
    {
        GameMethods.unloadAdditive("PopUp");
        if (EventButtonUtility.NetworkAvailable(false))
        {
            RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
            GameMethods.changeScene("MainMenu", "Intro", "Scene");
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true);
        }
    }

    /// <summary>
    /// Starts sign-in and closes the pop-up straight away; this method does not wait for the
    /// sign-in result.
    /// </summary>
    public void signIn()
    {
        if (EventButtonUtility.NetworkAvailable(true))
        {
            GooglePlus.SignIn();
            GameMethods.unloadAdditive("PopUp");
        }
        
    }

    public void goBack()
    {
        BackButtonScript.instance.backButtonPressed();
    }

    /// <summary>
    /// Polls the feedback input every frame while that panel is active.
    /// </summary>
    void Update()
    {

        if (feedBack.activeSelf == true)
        {
            hasOneKey = false;
            // Any character other than ' ' enables submit. Input made only of spaces, or a null
            // text, keeps it disabled, while tabs or line breaks count as content.
            char[] charArray = feedbackText.text != null ? feedbackText.text.ToCharArray() : null;
            if (charArray != null)
            {
                for (int x = 0; x < charArray.Length; x++)
                {
                    char c = charArray[x];
                    if (c != ' ')
                    {
                        hasOneKey = true;
                    }
                }
            }
            if (hasOneKey)
            {
                submitButton.interactable = true;
            }
            else
            {
                submitButton.interactable = false;
            }
            // Escape, which Unity also reports for the Android back key, closes through Close and
            // so logs the asset-bundle events too.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Close();
            }
        }
        
    }

    /// <summary>
    /// Leaves the pop-up and, when a score screen exists, runs its back action.
    /// </summary>
    public void ShowMainmenu()
    {
        GameMethods.unloadAdditive("PopUp");
        if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.onBackPressed();
        }
    }
    /// <summary>
    /// Shows the main menu panel again, which the successful unlocks hide, then closes the same way
    /// as the feedback close button.
    /// </summary>
    public void closeUnlockPopup()
    {
        if(MainMenuScript.instance != null)
        {
            MainMenuScript.instance.mainMenuPanel.SetActive(true);
        }
        feedbackCloseClick();
    }

    /// <summary>
    /// Clears isLoading and unloads. Unlike Close, it logs nothing, stops no downloads and leaves
    /// isFeedbackOpen unchanged.
    /// </summary>
    public void feedbackCloseClick()
    {
        RALVENIXGameConstants.isLoading = false;
        GameMethods.unloadAdditive("PopUp");
    }

    /// <summary>
    /// Marks the in-game submission and starts uploadPicOnServer through this component's
    /// StartCoroutine, then unloads the pop-up. Any exception is swallowed, and because the unload
    /// sits inside the try, an exception before it leaves the pop-up open.
    /// </summary>
    public void onSignInContinueClick()
    {
        try
        {
            if (InGameScript.instance != null)
            {
                InGameScript.instance.IsSubmitting = true;
                StartCoroutine(InGameScript.instance.uploadPicOnServer());
            }
            GameMethods.unloadAdditive("PopUp");

        }
        catch
        {

        }

    }
}
