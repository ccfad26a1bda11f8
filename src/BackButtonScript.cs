/*
 * Turns each Escape key press, or a direct call to backButtonPressed, into a single back action.
 * The handler walks a fixed chain of checks for open panels (found by GameObject.Find name) or for
 * loaded or active scenes, and runs the action of the first match only. One instance persists
 * across scene loads through the static instance field, the duplicate check in Awake and
 * DontDestroyOnLoad in Start. Leaving a scene often sets static flags on MainMenuScript or
 * RALVENIXGameConstants before calling GameMethods.changeScene. The enumClick coroutines then wait
 * for MainMenuScript.instance before opening a given main-menu screen behind a Loading overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonScript : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake, and other code reaches the handler through it. A
    /// later copy destroys its own game object, so the first one stays in place.
    /// </summary>
    public static BackButtonScript instance;

    // True while the end screen call below runs, so that call passes over the opponent search
    // branch.
    private bool closingOpponentSearch;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // This destroys the whole game object, not just this component, so any other
            // components on a duplicate's object go with it.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
		// Passing the component makes Unity keep its whole game object across scene loads, so the
		// Escape listener keeps working after scene changes.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
        // GetKeyDown is true only in the frame the key goes down, so holding Escape triggers one
        // back action. Unity also reports the Android system back button as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButtonPressed();
        }
    }

    /// <summary>
    /// The order of the branches is the priority. Overlays and popups are checked before the scenes
    /// beneath them, so one press closes only the topmost matched layer. GameObject.Find returns
    /// only active objects, so a hidden panel does not count as open.
    /// </summary>
    public void backButtonPressed()
    {
        // Any exception from a lookup or from a missing singleton is logged and swallowed. That
        // press then ends, and the next press runs the chain from the top again.
        try {

            // While the consent popup is open, the back key does nothing at all, so that popup
            // must be closed through its own buttons.
            if (GameObject.Find("consentPopup") != null)
            {
                return;
            }

            // OpponentSearch is matched by scene rather than by object. The branch returns after
            // handling, so nothing below runs in the same press unless the end-screen case
            // re-enters.
            if (!closingOpponentSearch && SceneManager.GetSceneByName("OpponentSearch").isLoaded == true)
            {
                SceneManager.UnloadSceneAsync("OpponentSearch");
                Debug.Log("PromotionsManager.isEndScreen:::" + PromotionsManager.isEndScreen);
                // When the search was opened over an end screen, the same press also closes the
                // layer under it by running the chain once more.
                if(PromotionsManager.isEndScreen)
                {
                    Debug.Log("INSIDE END SCREEN");
                    // The recursive call runs before UnloadSceneAsync finishes, so OpponentSearch
                    // may still report isLoaded. The flag makes that call skip this branch.
                    closingOpponentSearch = true;
                    backButtonPressed();
                    // The nested call catches its own exceptions, so this reset always runs, and a
                    // later press can close a fresh OpponentSearch scene.
                    closingOpponentSearch = false;
                }
                return;
            }

            else if (GameObject.Find("RewardScreenPanel") != null || GameObject.Find("CoinsWonPanel") != null)
            {
                // Reward and coins-won panels share one exit through RewardInterface.
                RewardInterface.instance.Goback();
            }

            else if (GameObject.Find("needNetwork") != null)
            {
                // Many branches below close their panel by passing the scene name PopUp to
                // GameMethods.unloadAdditive. They differ only in which panel name was matched.
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("EnoughCoinAlert") != null) {

                // This is hidden in place rather than unloaded, so the AssetPurchase scene stays
                // open beneath it.
                AssetPurchase.instance.enoughCoinPopup.SetActive(false);	
			
		    }

            else if (GameObject.Find("CompareExit") != null)
            {
                CompareScreen.instance.onClickNo();
            }
            else if (GameObject.Find("PurchaseBotLook") != null)
            {
                GameMethods.unloadAdditive("AssetPurchase");
            }
            else if (SceneManager.GetSceneByName("MoreDesigns").isLoaded == true)
            {
                SceneManager.UnloadSceneAsync("MoreDesigns");
            }
          else  if (FindObjectOfType<NiobiumStudios.DailyRewardsInterface>() != null && RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift)
            {
                // The flag limits this branch to daily rewards opened from the free gift. Clearing
                // it before hiding the canvas means a later press falls through to the other
                // branches.
                RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = false;
                FindObjectOfType<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.SetActive(false);
            } 
            else if (GameObject.Find("UpSell") != null || GameObject.Find("IAP") != null || GameObject.Find("AlsoPlay") != null || GameObject.Find("MultipleUpsellOffers") != null)
            {
                GameMethods.unloadAdditive("PromotionPopUp");
                // isFloating is cleared together with the promotion unload.
                RALVENIXGameConstants.isFloating = false;
            }
            else if (GameObject.Find("PurchasePanel") != null)
            {
                    GameMethods.unloadAdditive("Store");
                    // Closing the store during a game with showTimeUpLoseScreen set goes on to ask
                    // TimeKeeper for the end screen.
                    if (InGameScript.instance != null && RALVENIXGameConstants.showTimeUpLoseScreen)
                    {
                        TimeKeeper.instance.ShowEndScreen();
                    }
            }
            else if (SceneManager.GetActiveScene().name == "CompareScreen")
            {
                CompareScreen.instance.onBackClick();
            }
            else if (GameObject.Find("ProfileTutorial") != null)
            {
                ScoreHandlerScript.instance.removeProfileTutorial();
            }
            else if (GameObject.Find("PurchasePanel") != null)
            {
                GameMethods.unloadAdditive("Store");
            }
            else if (GameObject.Find("ProfileSharePanel") != null)
            {
                ProfilePage.instance.closeSharePanel();
            }
            else if (GameObject.Find("ProfilePanel") != null)
            {
                // Before the Profile scene is unloaded, the screen under it reprocesses its data.
                // The main menu outside an online contest runs processTheXml. The online events
                // list runs processOnlineXml and rebuilds from onlineDetails.txt.
                if (SceneManager.GetActiveScene().name == "MainMenu" && !GameDatas.instance.onlineContest && MainMenuScript.instance != null)
                {
                    MainMenuScript.instance.processTheXml();
                }
                else if (SceneManager.GetActiveScene().name == "OnlineEventsLists" && OnlineEventsListsManager.instance != null)
                {
                    MainMenuScript.instance.processOnlineXml();

                    OnlineEventsListsManager.instance.makeOnlineXml("onlineDetails.txt");
                }
                GameMethods.unloadAdditive("Profile");
                
            }
            else if (GameObject.Find("VoteAlertPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("SignInPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("NoContestPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("NoImageToVotePanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("gracePlayPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("voteBackAlertPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("VotingTutorialPanel") != null)
            {
                VotingDetail.instance.removeTutorial();
            }
            else if (GameObject.Find("NoImageToWinPanel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("unlockStyleDiary") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("unlockStyleEvent") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("unlockVote") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("unlockWinner") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }

            else if (GameObject.Find("notEnoughCoin") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("feedBack") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("levelBonus") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("NotEnoughSpace") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if(GameObject.Find("newContentAlert") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("showCaseBrand") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("HijabAlertJewel") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("HijabAlertHair") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (SceneManager.GetActiveScene().name == "PopUp")
            {
                // This is the catch-all for any other panel in the PopUp scene when it is the
                // active scene. It is reached only after every named popup above has been ruled
                // out.
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("Loading") != null)
            {
                GameMethods.unloadAdditive("Loading");
            }
            else if (SceneManager.GetActiveScene().name == "Winner")
            {
                // Winner and Voting, when they are the active scene, are unloaded directly and
                // then replaced by MainMenu through changeScene. DontTriggerEvent is set before
                // the change.
                SceneManager.UnloadScene("Winner");
                RALVENIXGameConstants.DontTriggerEvent = true;
                RALVENIXGameConstants.clickedOnWinners = true;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
            }
            else if (SceneManager.GetActiveScene().name == "Voting")
            {
                SceneManager.UnloadScene("Voting");
                RALVENIXGameConstants.DontTriggerEvent = true;
                RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
                // The coroutine is started on this persistent object, so it keeps running through
                // the scene change and opens the vote screen once MainMenu's instance appears.
                StartCoroutine(enumClickOnVote());
            }
            else if (GameObject.Find("Vote_Winners") != null)
            {
                // The coroutines below set the same numbers before opening each screen: 1 for
                // style diary, 2 for online events, 3 for vote and 4 for winner.
                MainMenuScript.MainMenuScreenNum = 1;
                RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
            }
            else if (GameObject.Find("Winner") != null)
            {
                RALVENIXGameConstants.showVoteWinPanel = false;
                GameMethods.unloadAdditive("Winner");
            }
            else if (GameObject.Find("ReadyForMorePanel") != null)
            {
                // Find is called again to get the object to hide. It still returns the panel,
                // because the check just above saw it active in this same call.
                GameObject.Find("ReadyForMorePanel").SetActive(false);
            }
            else if (GameObject.Find("TutorialPanel") != null)
            {
                Debug.Log("TutorialPanel::::::::::::::::::::::::::::::::");
                GameMethods.unloadAdditive("Tutorial");
                // The main menu panel is shown again as the tutorial closes, and tutorialVisible
                // is cleared to match.
                MainMenuScript.instance.mainMenuPanel.SetActive(true);
                RALVENIXGameConstants.tutorialVisible = false;
            }
            else if (GameObject.Find("SettingsPanel") != null)
            {
                GameMethods.unloadAdditive("Settings");
            }
            else if (GameObject.Find("FirstTimePopUp") != null)
            {
                GameObject.Find("FirstTimePopUp").SetActive(false);
            }
            else if (GameObject.Find("TutorialPanel_offline") != null)
            {
                GameObject.Find("TutorialPanel_offline").SetActive(false);
            }
            else if (GameObject.Find("OopsPanel") != null)
            {
                GameObject.Find("OopsPanel").SetActive(false);
            }
            else if (GameObject.Find("StyleEvents") != null)
            {
                // This requests the online contest data before leaving, then returns to the main
                // menu at screen 1.
                DownloadingContent.instance.getOnlineContest();
                MainMenuScript.MainMenuScreenNum = 1;                
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
            }
            else if (GameObject.Find("StyleDiary") != null)
            {
                MainMenuScript.MainMenuScreenNum = 1;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
            }
            else if (GameObject.Find("UpdateAlertPopUp") != null)
            {
                GameObject.Find("UpdateAlertPopUp").SetActive(false);
            }
            else if (GameObject.Find("PermissionPoup") != null)
            {
            }
            else if (GameObject.Find("MainMenu") != null)
            {
                // An open PermissionPoup, matched just above, takes the press with no action, so
                // this line is reached only without it. From MainMenu, back goes to Intro with an
                // empty second argument, and the banner ad is hidden.
                GameMethods.changeScene("Intro", string.Empty, "Scene");
                RALVENIXAdHelper.ToggleBanner(false);
            }
            else if (GameObject.Find("TimeNoCoinPopup"))
            {
                // From here on, the checks use UnityEngine.Object's implicit bool conversion,
                // which gives the same result as comparing to null.
                InGameScript.instance.PurchaseCoinPopup.SetActive(false);
            }
            else if (GameObject.Find("TimerRestyleAlert"))
            {
                InGameScript.instance.timeRestylePanel.SetActive(false);
            }
            else if (GameObject.Find("LeaveGamePopup"))
            {
                TimeKeeper.instance.leavePopup.SetActive(false);
                // Resetting the state to None clears the pending leave choice along with the
                // popup.
                TimeKeeper.instance.leaveState = EventLeavingState.None;
            }
            else if (GameObject.Find("Permission_Write_Poup"))
            {
                InGameScript.instance.onPermissionPopupClosed();
            }
            else if (GameObject.Find("SharePanel"))
            {
                InGameScript.instance.hideSharePanel();
            }
            else if (GameObject.Find("PerfectSnapPanel"))
            {
                InGameScript.instance.onClickPerfectSnapBtn();
            }
            else if (GameObject.Find("LockedPanel"))
            {
                Debug.Log("Its coming here..");
                // This shows the first child of LowerDesignPanel again before hiding the locked
                // panel. Then InGameScript is asked to drop its lock screen.
                GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
                GameObject.Find("LockedPanel").SetActive(false);
                Debug.Log("Its Done work..");

                InGameScript.instance.hideLockScreen();
            }
            else if (GameObject.Find("LockedPanelShoes"))
            {
                GameObject.Find("LockedPanelShoes").SetActive(false);
                InGameScript.instance.hideLockScreen();
            }
            else if (GameObject.Find("otherCategoryaPanel"))
            {
                GameObject.Find("otherCategoryaPanel").SetActive(false);
            }
            else if (GameObject.Find("LowerPanel"))
            {
                InGameScript.instance.hidePreviewPanel();
            }
            else if (GameObject.Find("FinishStylingPanel"))
            {
                InGameScript.instance.hidePreviewPanel();
            }
            else if (GameObject.Find("TipPanel"))
            {
                GameObject.Find("TipPanel").SetActive(false);
            }
            else if (SceneManager.GetActiveScene().name == "Store")
            {
                GameMethods.unloadAdditive("Store");
            }
            else if (GameObject.Find("Ingame_UIPanel") != null && !GameDatas.instance.onlineContest)
            {
                // removelockedItem runs before the Ingame scene is unloaded, while
                // InGameScript.instance and its fields are still reachable.
                removelockedItem();
                SceneManager.UnloadScene("Ingame");
                MainMenuScript.fromIngame = true;
                // Both flags are static, so they survive the scene change for MainMenuScript to
                // read on arrival.
                MainMenuScript.doOpenStyleDiary = true;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
                
            }
            else if(GameObject.Find("Ingame_UIPanel") != null && GameDatas.instance.onlineContest)
            {
                TimeKeeper.instance.leavePopup.SetActive(true);
                // In an online contest, back does not leave at once. It shows the leave popup and
                // records GoBack as the pending choice, and the next press, with the popup open,
                // matches LeaveGamePopup above and resets the state to None.
                TimeKeeper.instance.leaveState = EventLeavingState.GoBack;
            }
            else if (GameObject.Find("AppRateBox") != null)
            {
                ScoreHandlerScript.instance.hideAppRater();
            }
            else if (GameObject.Find("BestScorePanel") != null)
            {
                ScoreHandlerScript.instance.hideBestScorePanel();
            }
            else if (GameObject.Find("ResultPanel") != null && !GameDatas.instance.onlineContest)
            {
                // Results outside a contest reopen the style diary. Contest results reopen style
                // events with clickedOnStyleEvent cleared.
                SceneManager.UnloadScene("ScoreScene");
                MainMenuScript.doOpenStyleDiary = true;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
                
            }
            else if (GameObject.Find("ResultPanel") != null && GameDatas.instance.onlineContest)
            {
                SceneManager.UnloadScene("ScoreScene");
                MainMenuScript.doOpenStyleEvent = true;
                RALVENIXGameConstants.clickedOnStyleEvent = false;
                GameMethods.changeScene("MainMenu", "Intro", "Scene");
            }
        }
        catch(System.Exception e)
        {
            Debug.LogError("Error : " + e.Message);
        }
    }

    /// <summary>
    /// This leaves the score screen and any popup for MainMenu. doOpenStyleEvent is cleared, so
    /// online events are opened by enumClickOnlineContest once the menu exists.
    /// </summary>
    public void showStyleEvents()
    {
        SceneManager.UnloadScene("ScoreScene");
        GameMethods.unloadAdditive("PopUp");
        MainMenuScript.doOpenStyleEvent = false;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");        
        StartCoroutine(enumClickOnlineContest());
    }

    public void removelockedItem()
    {
        // setValues gets -1 for the current category only when the grey preview button is showing
        // and a locked item is applied.
        if (InGameScript.instance.PreviewButtonGrey.gameObject.activeSelf && InGameScript.instance.lockedItemApplied)
        {
            InGameScript.instance.myEvent.setValues(InGameScript.instance.currentCategory, -1);
        }
    }

    /// <summary>
    /// Each enumClick coroutine sets MainMenuScreenNum, shows Loading, then checks once per frame
    /// at WaitForEndOfFrame until MainMenuScript.instance is set. After that it removes Loading and
    /// opens its screen. The loop has no timeout, so it keeps waiting for as long as no main menu
    /// instance appears.
    /// </summary>
    public IEnumerator enumClickOnlineContest()
    {
        MainMenuScript.MainMenuScreenNum = 2;
        GameMethods.loadAdditive("Loading", string.Empty);
        while (true)
        {
            if (MainMenuScript.instance != null)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        GameMethods.unloadAdditive("Loading");
        MainMenuScript.instance.onClickOnlineEvents();
    }

    public IEnumerator enumClickOnWinner()
    {
        MainMenuScript.MainMenuScreenNum = 4;
        GameMethods.loadAdditive("Loading", string.Empty);
        while (true)
        {
            if (MainMenuScript.instance != null)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        GameMethods.unloadAdditive("Loading");

        MainMenuScript.instance.onClickWin();
    }

    public IEnumerator enumClickOnVote()
    {
        MainMenuScript.MainMenuScreenNum = 3;
        GameMethods.loadAdditive("Loading", string.Empty);
        while (true)
        {
            if (MainMenuScript.instance != null)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        GameMethods.unloadAdditive("Loading");

        MainMenuScript.instance.onClickVote();
    }

    public IEnumerator enumClickStyleDiary()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.loadAdditive("Loading", string.Empty);
        while (true)
        {
            if (MainMenuScript.instance != null)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        GameMethods.unloadAdditive("Loading");

        MainMenuScript.instance.onClickStyleDiary();
    }

    /// <summary>
    /// A previous scene of MainMenu maps to Intro. Anything else, null included, maps to an empty
    /// string.
    /// </summary>
    public string handlePreviousScreen()
    {
        if (RALVENIXGameConstants.PreviousScene == "MainMenu")
        {
            return "Intro";
        }
        return string.Empty;
    }

}
