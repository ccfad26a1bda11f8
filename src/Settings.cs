using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
using System;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class Settings : MonoBehaviour {

	//Dropdown for changing the language
	public Dropdown languageSelected;

	//Text for feedback button
	public Text feedbackButtonText;

	public GameObject icloudText, btnRestore;

	public Image playServicesButton;

	public Sprite iosGameCenterSprite, androidPlayServicesSprite;

	public RectTransform settingsBG, commonSettingsGroup, brandingGroup;

	void Awake ()
    {
		GameDatas.isSetting = true;

		//Changing the dropdown value
		//0-english
        //1-french
        //2-italien
        //3-spanish
        //4-portuguese
        //5-germen
        //6-indonesian
        //7-russian
        //8-turkish
        //9-japanese
        //10-chinese
        languageSelected.value = RALVENIXGameConstants.currentLanguage;

		GameDatas.isSetting = false;

		changeFeedbackText();

		settingsBG.sizeDelta = new Vector2 (600, 720);
		commonSettingsGroup.anchoredPosition = new Vector2 (0, -90);

		icloudText.SetActive (false);
		btnRestore.SetActive (false);

		ChangePlayServicesImage ();
	}

	void ChangePlayServicesImage () {
#if UNITY_ANDROID && !UNITY_EDITOR
		playServicesButton.sprite = androidPlayServicesSprite;
#endif
	}

	//Function for changing the text of feedback button
	public void changeFeedbackText() 
	{
#if UNITY_ANDROID 
        GameDatas.instance.feedbackButton = JSON.Parse(RALVENIXGameConstants.feedbackButtonText);

		if (RALVENIXGameConstants.currentLanguage == 1) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["fr"];
		} else if (RALVENIXGameConstants.currentLanguage == 0) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];
		} else if (RALVENIXGameConstants.currentLanguage == 5) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["de"];
		} else if (RALVENIXGameConstants.currentLanguage == 2) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["it"];
		} else if (RALVENIXGameConstants.currentLanguage == 3) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["es"];
		} else if (RALVENIXGameConstants.currentLanguage == 4) {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["pt"];
		}
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["id"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 7)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["ru"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 8)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["tr"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 9)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["ja"];
        }
        else if (RALVENIXGameConstants.currentLanguage == 10)
        {
            feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["zh"];
        }
        else {
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];
		}


#endif
	}


	//Function for closing the settings page
	public void Close()
    {
		SceneManager.UnloadSceneAsync("Settings");
	}

	//Function for the more games button
	public void onMoreGamesClick()
    {
        GAHelper.LogEvent("More Games", "Tap");
        if (EventButtonUtility.NetworkAvailable (true,"Please connect to the network and try again.",
			                                         "OK")) 
        {			
			Application.OpenURL(RALVENIXGameConstants.MoreGamesURL);
        }
	}

	//Function for rating button
	public void onRateUsClick()
    {
		GAHelper.LogEvent ("Rate Us", "Tap");

		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) 
        {
            Application.OpenURL(RALVENIXGameConstants.AppRateURL);
		}
	}

	public void showAchievements()
    {
		GAHelper.LogEvent ("Achievements", "Tap");
		GooglePlus.AchievementDashboard();
	}

	//Function for opening feedback page
	public void openFeedBack()
    {

		GAHelper.LogEvent ("Open Feedback", "Setting Screen");

		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
			
			GameMethods.loadAdditive("PopUp","feedBack");
		}
	}

	public void onClickStartTutorial()
    {		
		GameDatas.isSetting = true;
		startTutorial ();
	}

	//Function for showing tutorial
	public void startTutorial()
    {
		GameMethods.loadAdditive ("Tutorial", string.Empty);

		UserPrefs.setFirstRunFalse ();
	}

	public void openPrivacy()
    {
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
#if UNITY_IOS || UNITY_ANDROID
            Application.OpenURL (RALVENIXGameConstants.PrivacyPolicyUrl);
            #endif
		}
	}

	//Function for changing the language of the game
	public void changelanguage(Text language)
    {		
        if (!GameDatas.isSetting)
        {
			Debug.Log ("VALUE%%%%%%%%%%%%%%%%%%%%%%%%%%%%" + language.text + "::::languageSelected.valu::::"+languageSelected.value);
			int langVal = languageSelected.value;
			RALVENIXGameConstants.currentLanguage = langVal;

			//Initializing the localization file
			TextLocalization.Init ();

			switch (langVal.ToString()) {
				
			case "0": //For English
				try {
						GAHelper.LogEvent ("Change Language", "Language", "English", 1);
						GAHelper.LogFireBaseEvent ("language","change_language","English");
						RALVENIXGameConstants.GameLanguage = "en";

						DownloadingContent.instance.getOnlineContest();

						TextLocalization.SelectLanguage ("English");
				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}
				break;

			case "1": //For French
				try {
						GAHelper.LogEvent ("Change Language", "Language", "Francais", 1);
						GAHelper.LogFireBaseEvent ("language","change_language","Francais");
						RALVENIXGameConstants.GameLanguage = "fr";

						DownloadingContent.instance.getOnlineContest();
						TextLocalization.SelectLanguage ("French");
				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}

				break;

			case "2": //For Italien
				try {
						GAHelper.LogEvent ("Change Language", "Language", "Italiano", 1);
						GAHelper.LogFireBaseEvent("language","change_language","Italiano");
						RALVENIXGameConstants.GameLanguage = "it";

						DownloadingContent.instance.getOnlineContest();

						TextLocalization.SelectLanguage ("Italian");

				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}

				break;

			case "3": //For spanish 
				try {
						GAHelper.LogEvent ("Change Language", "Language", "Espanol", 1);
						GAHelper.LogFireBaseEvent ("language","change_language","Espanol");
						RALVENIXGameConstants.GameLanguage = "es";

						DownloadingContent.instance.getOnlineContest();

						TextLocalization.SelectLanguage ("Spanish");
				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}
				break;

			case "4": //For portuguese
				try {
						GAHelper.LogEvent ("Change Language", "Language", "Portugues", 1);
						GAHelper.LogFireBaseEvent ("language","change_language","Portugues");
						RALVENIXGameConstants.GameLanguage = "pt";

						DownloadingContent.instance.getOnlineContest();

						TextLocalization.SelectLanguage ("Portuguese");
				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}

				break;

			case "5": //For germen
				try {
						GAHelper.LogEvent ("Change Language", "Language", "Deutsche", 1);
						GAHelper.LogFireBaseEvent ("language","change_language","Deutsche");
						RALVENIXGameConstants.GameLanguage = "de";

						DownloadingContent.instance.getOnlineContest();

						TextLocalization.SelectLanguage ("German");
				}
				catch (Exception e) {
					if (e is MissingReferenceException || e is NullReferenceException) {
						Debug.Log ("Error Message");
					} else {
						throw;
					}
				}

				break;
            case "6": //For indonesian
                try
                {
                    GAHelper.LogEvent("Change Language", "Language", "Indonesian", 1);
                    GAHelper.LogFireBaseEvent("language", "change_language", "Indonesian");
                    RALVENIXGameConstants.GameLanguage = "id";

                    DownloadingContent.instance.getOnlineContest();

                    TextLocalization.SelectLanguage("Indonesian");
                }
                catch (Exception e)
                {
                    if (e is MissingReferenceException || e is NullReferenceException)
                    {
                        Debug.Log("Error Message");
                    }
                    else
                    {
                        throw;
                    }
                }

                break;
            case "7": //For russia
                try
                {
                    GAHelper.LogEvent("Change Language", "Language", "Russian", 1);
                    GAHelper.LogFireBaseEvent("language", "change_language", "Russian");
                    RALVENIXGameConstants.GameLanguage = "ru";

                    DownloadingContent.instance.getOnlineContest();

                    TextLocalization.SelectLanguage("Russian");
                }
                catch (Exception e)
                {
                    if (e is MissingReferenceException || e is NullReferenceException)
                    {
                        Debug.Log("Error Message");
                    }
                    else
                    {
                        throw;
                    }
                }

                break;
            case "8": //For turkish
                try
                {
                    GAHelper.LogEvent("Change Language", "Language", "Turkish", 1);
                    GAHelper.LogFireBaseEvent("language", "change_language", "Turkish");
                    RALVENIXGameConstants.GameLanguage = "tr";

                    DownloadingContent.instance.getOnlineContest();

                    TextLocalization.SelectLanguage("Turkish");
                }
                catch (Exception e)
                {
                    if (e is MissingReferenceException || e is NullReferenceException)
                    {
                        Debug.Log("Error Message");
                    }
                    else
                    {
                        throw;
                    }
                }

                break;
            case "9": //For japanese
                try
                {
                    GAHelper.LogEvent("Change Language", "Language", "Japanese", 1);
                    GAHelper.LogFireBaseEvent("language", "change_language", "Japanese");
                    RALVENIXGameConstants.GameLanguage = "ja";

                    DownloadingContent.instance.getOnlineContest();

                    TextLocalization.SelectLanguage("Japanese");
                }
                catch (Exception e)
                {
                    if (e is MissingReferenceException || e is NullReferenceException)
                    {
                        Debug.Log("Error Message");
                    }
                    else
                    {
                        throw;
                    }
                }

                break;
            case "10": //For china
                try
                {
                    GAHelper.LogEvent("Change Language", "Language", "Mandarin", 1);
                    GAHelper.LogFireBaseEvent("language", "change_language", "Mandarin");
                    RALVENIXGameConstants.GameLanguage = "zh";

                    DownloadingContent.instance.getOnlineContest();

                    TextLocalization.SelectLanguage("Mandarin");
                }
                catch (Exception e)
                {
                    if (e is MissingReferenceException || e is NullReferenceException)
                    {
                        Debug.Log("Error Message");
                    }
                    else
                    {
                        throw;
                    }
                }

                break;

			}

			//Changing the bool value to true once changed the language
			RALVENIXGameConstants.changedLanguage = true;
			GameDatas.isSetting = true;

			//Reloading the scene
			GameMethods.changeScene ("MainMenu","Intro","Scene");
		}
	}
}
