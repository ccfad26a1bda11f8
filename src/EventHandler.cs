/*
 * Handles the Android back key for the whole game and holds static helpers for network checks,
 * store links, rating and achievements. Start keeps a single instance across scenes through a
 * static flag and DontDestroyOnLoad, and starts the analytics sessions. On Escape, Update walks a
 * fixed priority chain of GameObject.Find checks by object name and closes the topmost popup or
 * panel through the UI component that owns it. If no handled panel is found, it steps back one
 * scene by build index. The static helpers gate on NetworkAvailable, which shows an alert when
 * offline.
 */
using UnityEngine;
using System;

public class EventHandler : MonoBehaviour
{

    /// <summary>
    /// Static, so it survives scene loads; the first Start to run claims it, and later copies
    /// destroy their own GameObject.
    /// </summary>
    private static bool initialized = false;

    private SystemLanguage language;

    // Use this for initialization
    void Start () {

	//added this to avoid duplicate
	if (initialized)
		Destroy(gameObject);
	else
		initialized = true;

        FlurryHelper.StartSession("YOUR_FLURRY_API_KEY");
        GAHelper.StartSession();

        // Keeps this object, and with it the back-key handling, alive across scene loads.
        DontDestroyOnLoad(gameObject);

    }

    // Update is called once per frame
    void Update () {

        // The order of the checks sets the priority: the first name found wins, so a popup must be
        // tested before the panel under it. GameObject.Find returns only active objects, so hidden
        // panels never match.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if (GameObject.Find("Picture perfect Panel"))
			{ 
				GameObject.Find("Level UI").GetComponent<LevelUI> ().HidePicturePerfect ();
			}
			else if (GameObject.Find ("GetAllPanel")) {
				GameObject.Find ("Store UI").GetComponent<StoreUI> ().ExitStore ();

			} else if (GameObject.Find ("ThemeLockedPopup")) {
				GameObject objectt = GameObject.Find ("ThemeLockedPopup");
				GameObject.Find ("Theme Selection UI").GetComponent<ThemeSelection> ().ClosePopup (objectt);
			}
			else if (GameObject.Find ("AdsPopup")) {
				GameObject.Find ("Store UI").GetComponent<StoreUI> ().ClosePopup (GameObject.Find("AdsPopup"));

			} else if (GameObject.Find ("Feedback")) {
				GameObject.Find ("Feedback").GetComponent<FeedbackScript> ().Close();

			} else if (GameObject.Find ("OptionsPanel")) {
				GameObject.Find ("Theme Selection UI").GetComponent<ThemeSelection> ().ClosePopup (GameObject.Find("OptionsPanel"));

            }else if (GameObject.Find("Store UI")) {
				// This branch is reached only after GetAllPanel and AdsPopup were ruled out, so
				// Escape leaves the store itself.
				GameObject.Find("Store UI").GetComponent<StoreUI>().ExitStore();
    
            } else if (GameObject.Find("JudgesPanel")) {
                // While StartBtn is still showing, Escape calls FashionStart; otherwise it calls
                // Final.
                if (GameObject.Find("StartBtn")) {

                    GameObject.Find("Level UI").GetComponent<LevelUI>().FashionStart();

                }
                else {
					GameObject.Find("Level UI").GetComponent<LevelUI>().Final();
                }

			} else if (GameObject.Find ("JudgeIntro")) {
                GameObject.Find("Level UI").GetComponent<LevelUI>().Home();
            }
			else if (GameObject.Find ("EndPanel")) {
				// Inside EndPanel an open Popup is closed first, through CloseInsufficientCoins
				// for the store popup or declinePopup for any other. After that, onFirstPanel1
				// chooses between EndScreenNext and Home.
				if (GameObject.Find ("Popup")) {
					if (GameObject.Find ("GoToStorePopup")) {
						GameObject.Find ("Level UI").GetComponent<LevelUI> ().CloseInsufficientCoins ();
					} else{ GameObject.Find ("Level UI").GetComponent<LevelUI>().declinePopup();}
                } else if (GameObject.Find("Level UI").GetComponent<LevelUI>().onFirstPanel1)
                {
                    GameObject.Find("Level UI").GetComponent<LevelUI>().EndScreenNext();
                }
                else { GameObject.Find ("Level UI").GetComponent<LevelUI>().Home();}

            } else if (GameObject.Find("ModelsPanel")) {

				GameObject.Find("Level UI").GetComponent<LevelUI>().Results();

			} else if (GameObject.Find("PauseScreen")) {
				// Same popup handling as for EndPanel; with no popup open, Escape calls Resume.
				if (GameObject.Find ("Popup")) {
					if (GameObject.Find ("GoToStorePopup")) {
						GameObject.Find ("Level UI").GetComponent<LevelUI> ().CloseInsufficientCoins ();
					} else{ GameObject.Find ("Level UI").GetComponent<LevelUI>().declinePopup();}
                }
                else { GameObject.Find("Level UI").GetComponent<LevelUI>().Resume();}

            } else if (GameObject.Find("TutorialPopup")) {
                GameObject.Find("Level UI").GetComponent<LevelUI>().TutorialSkip();

            } else if (GameObject.Find("WelcomePanel")) {
                GameObject.Find("Level UI").GetComponent<LevelUI>().Home();

            } else if (GameObject.Find("Level UI")){

				// With Level UI present but no named panel, the checks run in order: a color popup
				// (detected through GameData.storeSource, not by object name), then any Popup,
				// then Intermediate2, and only then does Escape pause.
				if (GameData.storeSource == "Color Popup") {

					GameObject.Find ("Level UI").GetComponent<LevelUI> ().CloseColor ();

				} else if (GameObject.Find ("Popup")) {
					
					if (GameObject.Find ("GoToStorePopup")) {
						GameObject.Find ("Level UI").GetComponent<LevelUI> ().CloseInsufficientCoins ();
					} else{ GameObject.Find ("Level UI").GetComponent<LevelUI>().declinePopup();}
                }
                else if (GameObject.Find("Intermediate2")) {
                    GameObject.Find("Level UI").GetComponent<LevelUI>()._closeDonePopUp();


                }
				else { GameObject.Find ("Level UI").GetComponent<LevelUI>().Pause();}

            }
            else if((Application.loadedLevelName == "ThemeSelection") || 
				(Application.loadedLevelName == "Introduction"))
            {
                // Back is ignored on these scenes.
            }
			else if (Application.loadedLevelName == "LevelSelection") 
			{
				// An active object tagged popups means some popup is open; FindGameObjectWithTag
				// also sees only active objects.
				if (GameObject.FindGameObjectWithTag("popups")) {
					if (GameObject.Find ("EnergyNotFull")) {
					
						if (GameObject.Find ("GoToStorePopup")) {
							GameObject objectGotoStore = GameObject.Find ("GoToStorePopup").gameObject;
							GameObject.Find ("Level Selection UI").GetComponent<LevelSelection> ().ClosePopup (objectGotoStore);
							// CancelInvoke with no arguments stops every pending Invoke on the
							// LevelSelection component after its store popup is closed.
							GameObject.Find("Level Selection UI").GetComponent<LevelSelection>().CancelInvoke();
						}
						else{
							GameObject.Find ("Level Selection UI").GetComponent<LevelSelection> ().LevelFromPopup(true); 
						}
				} else if (GameObject.Find ("GoToStorePopup")) {
						
						GameObject object3 = GameObject.Find ("GoToStorePopup").gameObject;
						GameObject.Find ("Level Selection UI").GetComponent<LevelSelection> ().ClosePopup (object3);
						GameObject.Find("Level Selection UI").GetComponent<LevelSelection>().CancelInvoke();
					} else {
						
						// When neither named popup is found, the tagged popup is assumed to be
						// FSLockPopup.
						GameObject object4 = GameObject.Find ("FSLockPopup").gameObject;
						GameObject.Find ("Level Selection UI").GetComponent<LevelSelection> ().ClosePopup (object4);
					}
				}
				else
				{
					// Time.timeScale persists across scene loads, so it is reset to 1 before going
					// back. The target is the previous build index; for example, scene 3 loads
					// scene 2.
					Time.timeScale = 1;
					Application.LoadLevel(Application.loadedLevel-1);
				}
			}else
			{
				// Every other scene also steps back one build index with the time scale restored.
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel-1);
			}
        }
    }

    /// <summary>
    /// rateuscount calls this once its stored counter reaches 2.
    /// </summary>
    public static void ShowRateUsPopUp()
    {
    }


    /// <summary>
    /// Each of the three review handlers logs its choice and then detaches all three, so only the
    /// first answer is handled and a later prompt must subscribe them again.
    /// </summary>
    private static void askforreviewsucess()
    {
        GAHelper.LogEvent("Rate Us", "Source", "App Rater", 1);
        GAHelper.LogEvent("RatePopup Rate Clicked", "Tap");

        Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askforreviewsucess;
        Prime31.EtceteraAndroidManager.askForReviewDontAskAgainEvent -= dontask;
        Prime31.EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= remindemelater;
    }
    private static void remindemelater()
    {
        GAHelper.LogEvent("RatePopup Later Clicked", "Tap");
        Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askforreviewsucess;
        Prime31.EtceteraAndroidManager.askForReviewDontAskAgainEvent -= dontask;
        Prime31.EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= remindemelater;
    }
    private static void dontask()
    {
        GAHelper.LogEvent("RatePopup Never Clicked", "Tap");

        Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askforreviewsucess;
        Prime31.EtceteraAndroidManager.askForReviewDontAskAgainEvent -= dontask;
        Prime31.EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= remindemelater;
    }


    /// <summary>
    /// Quits only when the pressed button's label is Give Up; any button detaches the handler.
    /// </summary>
    void HandlealertButtonClickedEvent(String obj)
    {

        if (obj == "Give Up")
        {
            Application.Quit();
        }

        // remove the handler once the prompt is dismissed
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= HandlealertButtonClickedEvent;
    }

    /// <summary>
    /// Returns false only when Unity reports NotReachable; a reachable network does not confirm
    /// that any host answers. With showPrompt, which defaults to true, the user also sees an alert.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true)
    {
         if (Application.internetReachability == NetworkReachability.NotReachable)
         {
            if (showPrompt) {
            	Prime31.EtceteraAndroid.showAlert("Network Unavailable", "Please connect to the network and try again.", "OK");
            }

            return false;
	     }

        return true;
    }
    
    public static void MoreGames()
    {
        if (NetworkAvailable(true)) {
			GAHelper.LogEvent ("More Games", "Tap");
			Application.OpenURL("http://www.moregames.example/?utm_source=game&utm_medium=fashion_diva_android&utm_campaign=android_more_games");
        }
    }

    public static void RateUs()
    {
        //This function checks whether the network is available or not if a event invoke by player !
        if(NetworkAvailable(true))
        {
            GAHelper.LogEvent("Rate Us", "Source", GameData.rateAchSource, 1);
			Application.OpenURL("market://details?id=com.example.fashiondiva");
        }
    }

    /// <summary>
    /// Asks to sign the player in if needed, then unlocks the matching achievement for each
    /// PlayerPrefs key that holds 1, and finally shows the achievement list. Missing keys read as
    /// 0, and the unlock calls are sent again on every call.
    /// </summary>
    public static void Achievements()
    {
        if (NetworkAvailable(true))
        {
			// Sign-in is requested and logged when the player is not authenticated; the
			// Achievements event is logged only for a player who is already signed in.
			if (!PlayServiceHelper.instance.isAuthenticated ()) {				
				PlayServiceHelper.instance.authenticateplayer ();
				GAHelper.LogEvent ("Google Sign In", "Tap");
			} else {
				GAHelper.LogEvent ("Achievements", "Source", GameData.rateAchSource, 1);
			}
			if (PlayerPrefs.GetInt ("Fashion Freeze!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_01", true); // Fashion Freeze!
			}
			if (PlayerPrefs.GetInt ("Color Perfectionist!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_02", true); // Color Perfectionist!
			}
			if (PlayerPrefs.GetInt ("The Breathless End!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_03", true); // The Breathless End!
			}
			if (PlayerPrefs.GetInt ("Fashion Addict!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_04", true); // Fashion Addict!
			}
			if (PlayerPrefs.GetInt ("All the Advantages!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_05", true); // All the Advantages!
			}
			if (PlayerPrefs.GetInt ("Fashion Tycoon!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_06", true); // Fashion Tycoon! 
			}
			if (PlayerPrefs.GetInt ("Style Dynamo!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_07", true); // Style Dynamo!
			}
			if (PlayerPrefs.GetInt ("Rapid-Fire Fashion!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_08", true); // Rapid-Fire Fashion!
			}
			if (PlayerPrefs.GetInt ("Choice Couture!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_09", true); // Choice Couture!
			}
			if (PlayerPrefs.GetInt ("Fashion Universe!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_10", true); // Fashion Universe!
			}
			if (PlayerPrefs.GetInt ("Style Whizkid!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_11", true); // Style Whizkid!
			}
			if (PlayerPrefs.GetInt ("Mega Super Fashion Show!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_12", true); // Mega Super Fashion Show!
			}
			if (PlayerPrefs.GetInt ("Speedy Stylist!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_13", true); // Speedy Stylist!
			}
			if (PlayerPrefs.GetInt ("Fashion Genius!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_14", true); // Fashion Genius!
			}
			if (PlayerPrefs.GetInt ("Theme Goddess!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_15", true); // Theme Goddess!
			}
			if (PlayerPrefs.GetInt ("Color Queen!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_16", true); // Color Queen!
			}
			if (PlayerPrefs.GetInt ("Time Diva!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_17", true); // Time Diva!
			}
			if (PlayerPrefs.GetInt ("Sporty China!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_18", true); // Sporty China!
			}
			if (PlayerPrefs.GetInt ("1920s Fantasy!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_19", true); // 1920s Fantasy!
			}
			if (PlayerPrefs.GetInt ("The Classic Olympics!", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_20", true); // The Classic Olympics!
			}
			if (PlayerPrefs.GetInt ("Divalicious", 0) == 1) {
				Prime31.PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_ID_21", true); // Divalicious
			}
			PlayServiceHelper.instance.showachievement ();
        }        
    }

    void OnApplicationQuit()
    {
        // Counts sessions: a missing key reads as 1, so the first quit stores 2 and the next
        // stores 3.
        PlayerPrefs.SetInt("Session Count", PlayerPrefs.GetInt("Session Count", 1) + 1);
    }
}
