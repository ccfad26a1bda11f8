/*
 * Runs one voting session. It shows the contest's images from GameDatas.instance.onlineVoting one
 * at a time and collects a heart score for each. It then posts all votes in one form, grants
 * coins, and shows the end screen. Start sets the background and counts the non-null images.
 * showNextImage appends each vote and either loads the next image or, on the last one, starts
 * sendVote. counter indexes onlineVoting and xmls, while currentModel counts the shown images for
 * the "x/N" label. The other public methods are buttons that leave for other menus or the next
 * contest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class VotingDetail : MonoBehaviour
{
	public static VotingDetail instance;
	public Image inGameBG;
	public GameObject voteImgPrefab;
	public GameObject winnerContentHolder;
	public GameObject voteEndScreen;
	public GameObject alsoPlay;
	public Text eventName;
	public Text imageVoted;
	public Text rewardCoinsText;
	public GameObject VotingTutorialPanel;
	public int currentPage = 1;
	public string voteList = string.Empty;
	/// <summary>
	/// Length of voteList before the last image's entry was added; it stays -1 until the first tap
	/// on the last image sets it.
	/// </summary>
	private int lastVoteStart = -1;
	public XmlNodeList xmls;

	/// <summary>
	/// Next index into onlineVoting; after each load it is one past the shown image, which is why
	/// showNextImage reads xmls[counter - 1].
	/// </summary>
	public int counter;
	public int noOfHeart;
	/// <summary>
	/// Number of non-null sprites in onlineVoting, counted once in putbg; it is the label total and
	/// the multiplier for the coin reward.
	/// </summary>
	public int modelImageCount;
	public int currentModel = 0;
	public List<Image> voteSelectedState;

	// Use this for initialization
	void Start()
	{
		Debug.Log("INSIDE VOTING&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
		// instance is assigned in Start, not Awake, so it is only reachable through the static
		// field once this has run.
		instance = this;
		xmls = GameDatas.instance.xmls;
		print(GameDatas.instance.eventName);
		eventName.text = GameDatas.instance.eventName;
		GAHelper.LogFireBaseEvent("screen", "start_screen", "vote");
		GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
		GAHelper.LogFireBaseEvent("start_vote", "position_no", GameDatas.instance.contestId);
		putbg();
		resetVoteButton();
		showTutorial();
		// The Loading scene is unloaded only after this screen has finished setting itself up.
		GameMethods.unloadAdditive("Loading");
	}

	public void showTutorial()
	{
		// The tutorial panel is shown once, tracked by a flag on RALVENIXGameConstants rather than
		// on this object.
		if (!RALVENIXGameConstants.votingTutorialShown)
		{
			RALVENIXGameConstants.votingTutorialShown = true;
			VotingTutorialPanel.SetActive(true);
		}
	}

	public void removeTutorial()
	{
		VotingTutorialPanel.SetActive(false);
	}

	public void resetVoteButton()
	{
		for (int i = 0; i < voteSelectedState.Count; i++)
		{
			voteSelectedState[i].gameObject.SetActive(false);
		}
	}

	void putbg()
	{
		if (!GameDatas.instance.onlineContest)
		{
			// Offline contests use a bundled sprite numbered contestId + 1, so contest 0 loads
			// backgrounds_1.
			inGameBG.sprite = ResourceLoader.Load("BGS/backgrounds_" + (GameDatas.instance.contestId + 1));
		}
		else
		{
			try
			{
				// If loading throws, it is only logged and the current sprite stays; a missing
				// file makes LoadPNG return null, which clears the sprite.
				inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);
			}
			catch
			{
				Debug.Log("UNABLE TO LOAD");
			}
		}
		// Null slots in onlineVoting are not counted, so modelImageCount can be smaller than the
		// list's Count.
		for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
		{
			if (GameDatas.instance.onlineVoting[i] != null)
			{
				modelImageCount++;
			}
		}
		// The popup is shown and no image is loaded below it.
		if (modelImageCount<=0)
		{
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
			return;
		}

		// Loading the first image and raising currentModel to 1 makes the label start at "1/N".
		loadModelImage();
		currentModel++;
		imageVoted.text = currentModel + "/" + modelImageCount;
	}

	public void loadModelImage()
	{
		// Only one image is shown at a time, so any earlier one is destroyed first.
		foreach (Transform child in winnerContentHolder.transform)
		{
			Destroy(child.gameObject);
		}
		GameObject go = Instantiate(voteImgPrefab, winnerContentHolder.transform);

		// A null sprite is passed over by advancing counter and recursing; the recursive call
		// destroys the prefab made for the skipped slot and places the next non-null sprite.
		if (GameDatas.instance.onlineVoting[counter] != null)
		{
			go.GetComponent<Image>().sprite = GameDatas.instance.onlineVoting[counter];
			go.GetComponent<Image>().SetNativeSize();

			var posX = 768 * (counter + 1) - 384;
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			counter++;
		}
		else
		{
			counter++;
			loadModelImage ();
		}
	}

	public void onVoteScoreClick(int score)
	{
		resetVoteButton();
		noOfHeart = score;
		// Lights the first score heart icons, so score must not exceed voteSelectedState.Count;
		// resetVoteButton above clears them first, so a smaller score turns extra hearts off.
		for (int i = 0; i < score; i++)
		{
			voteSelectedState[i].gameObject.SetActive(true);
		}
	}

	public void showNextImage()
	{
		// A tap with no heart score shows an alert and records nothing.
		if (noOfHeart <= 0)
		{
			Debug.Log("ALERT FOR SELECT VOTE");
			GameMethods.loadAdditive("PopUp", "voteAlertPanel");
		}
		else
		{
			GAHelper.LogEvent("VFD - Votes", "Tap");
			// Child node 2 of the XML entry for the shown image holds its image id.
			XmlNodeList node = GameDatas.instance.xmls[counter - 1].ChildNodes;
			string str = node.Item(2).InnerText.Trim();
			print("str::::::::::" + str);
			// Entries are appended as flat comma-separated pairs, e.g. 3 hearts on image 42 gives
			// "image_id,42,vote,3,", and the list keeps its trailing comma.
			// A retry on the last image first drops the entry its earlier tap added.
			if (currentModel >= modelImageCount)
			{
				if (lastVoteStart < 0)
					lastVoteStart = voteList.Length;
				// For example, if voteList is 20 characters long before the last entry,
				// lastVoteStart becomes 20, and each retry cuts back to those 20 characters before
				// appending the new entry.
				voteList = voteList.Substring(0, lastVoteStart);
			}
			voteList += "image_id," + str + ",vote," + noOfHeart + ",";
			print("voteList:::::::::::" + voteList);
			GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
			GAHelper.LogFireBaseEvent("start_vote", "vote", noOfHeart);
			GAHelper.LogFireBaseEvent("start_vote", "image_id", str.ToString());
			print(counter + 1 + "GameDatas.instance.onlineVoting.Count:::::" + GameDatas.instance.onlineVoting.Count);
			if (currentModel >= modelImageCount)
			{
				// Only the last image triggers sending, and the coroutine posts every collected
				// vote at once.
				StartCoroutine(sendVote());
			}
			else
			{
				resetVoteButton();
				// Hearts are cleared so the next image needs its own score before it can be sent.
				noOfHeart=0;
				loadModelImage();
				currentModel++;
				//voting increment
				RALVENIXGameConstants.ImagesVotedOn++;
				GAHelper.UserProperty("number_of_votes",RALVENIXGameConstants.ImagesVotedOn);
				imageVoted.text = currentModel + "/" + modelImageCount;
			}
		}
	}

	public void goBack()
	{
		RALVENIXGameConstants.showVoteWinPanel = false;
		// The first back press shows a confirmation popup; any later one goes straight back.
		if (!RALVENIXGameConstants.voteBackAlertShown)
		{
			RALVENIXGameConstants.voteBackAlertShown = true;
			GameMethods.loadAdditive("PopUp", "voteBackAlertPanel");
		}
		else
			BackButtonScript.instance.backButtonPressed();
	}

	IEnumerator sendVote()
	{
		if (EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK"))
		{
			string loadingTextHeader = "Please Wait...";
			string loadingTextDescription = "Submitting your creation!\u200B";

			// currentLanguage picks the dialog text, and any value not listed falls back to
			// English.
			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				// french
				loadingTextHeader = "S'il vous plaît, attendez...";
				loadingTextDescription = "Envoi de votre vote!\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				// english
				loadingTextHeader = "Please Wait...";
				loadingTextDescription = "Submitting your vote!\u200B\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				// german
				loadingTextHeader = "Bitte warte...";
				loadingTextDescription = "Gib deine Stimme ab!\u200B\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				// italian
				loadingTextHeader = "Attendi prego...";
				loadingTextDescription = "Stiamo inviando il tuo voto!";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				// spanish
				loadingTextHeader = "Por favor, espera...";
				loadingTextDescription = "¡Envía tu voto!\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				// portuguese
				loadingTextHeader = "Por favor, espere...";
				loadingTextDescription = "Enviando seu voto!";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				// indonesian
				loadingTextHeader = "Mohon tunggu...";
				loadingTextDescription = "Vote-mu sedang dikirim!";
			}
			else
			{
				loadingTextHeader = "Please Wait...";
				loadingTextDescription = "Submitting your vote!\u200B";
			}

			// Any open progress dialog is hidden before the new one is shown.
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showProgressDialog(loadingTextHeader, loadingTextDescription);

			string url = RALVENIXGameConstants.BASE_URL + "/uploads/vote";

			WWWForm form = new WWWForm();
			// votes carries the whole comma-separated list built in showNextImage.
			form.AddField("votes", voteList);

			form.AddField("game_id", RALVENIXGameConstants._gameId);
			form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);

			byte[] rawData = form.data;
			// Post a request to an URL with our rawData and wait for the answer. 
			WWW www = new WWW(url, rawData);
			yield return www;
			// Success is judged only by the request having no error; the response text is just
			// logged.
			if (www.error == null)
			{
				EtceteraAndroid.hideProgressDialog();

				// uploading => After upload, increase voted image count and show the end screen.
					voteEndScreen.SetActive(true);

				RALVENIXAdHelper.CheckForInterstitial (String.Empty);

				// update coins.			
				int coinMul = RALVENIXGameConstants.votingRewardCoin * modelImageCount;

				GAHelper.LogFireBaseEvent("screen", "end_screen", "vote");
				GAHelper.LogFireBaseEvent("end_vote", "event_name", GameDatas.instance.eventName);
				GAHelper.LogFireBaseEvent("end_vote", "coins_earned", coinMul);
				GAHelper.LogFireBaseEvent("end_vote", "position_no", GameDatas.instance.contestId);

				RALVENIXGameConstants.coinBalance += coinMul;
				RALVENIXGameConstants.coinsEarnedOverall += coinMul;
				RALVENIXGameConstants.EarnedCoin += coinMul;
				GAHelper .LogFireBaseEvent("total_coins_earned", "vote", coinMul);
				GAHelper.UserProperty("total_coins_earned", coinMul);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				rewardCoinsText.text = coinMul.ToString();

				RALVENIXGameConstants.votedImageCounter += modelImageCount; // Log Voting

				GAHelper.LogEvent("VFD - End", "Coins Earned", coinMul.ToString(), 1L);
				Debug.Log("Message from server : " + www.text);
			}
			else{
				// On failure only a log line is written; voteList and noOfHeart remain, so another
				// tap on the last image replaces its entry and resends.
				Debug.Log("Error Uploading");
			}
			// The dialog is hidden on both success and failure.
			EtceteraAndroid.hideProgressDialog();
		}
	}

	public void loadVotingImg()
	{
		XmlNodeList _winnerNode = GameDatas.instance.xmls;
		foreach (Transform child in winnerContentHolder.transform)
		{
			Destroy(child.gameObject);
		}
		// Unlike loadModelImage, this places every slot in a row: x = 768*(i+1) - 384 gives 384,
		// 1152, 1920 and so on, all at y -700.
		for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
		{
			GameObject go = Instantiate(voteImgPrefab, winnerContentHolder.transform);
			Debug.Log("go:::::::" + go);
			print(GameDatas.instance.onlineVoting[i]);
			go.GetComponent<Image>().sprite = GameDatas.instance.onlineVoting[i];
			var posX = 768 * (i + 1) - 384;

			go.transform.localPosition = new Vector3(posX, -700f, 0f);
		}
	}

	public Sprite LoadPNG(string filePath)
	{
		Texture2D tex = null;
		// A missing file gives null rather than an exception; the 2x2 texture is resized by
		// LoadImage to the image's own size.
		if (File.Exists(filePath))
		{
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData);
		}

		if (tex)
		{
			// The sprite covers the whole texture, with its pivot at the centre.
			return Sprite.Create(tex, new UnityEngine.Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
		else
		{
			return null;
		}

	}

	public void keepVoting()
	{
		MainMenuScript.MainMenuScreenNum = 3;
		GAHelper.LogEvent("VFD - Keep Voting", "Tap");
		GameMethods.unloadAdditive("Voting");
		OnlineAPIHelper.instance.getVotingImage();
	}

	public void loadMainMenu()
	{
		// Clears every screen-opening and clicked flag before returning to MainMenu.
		MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary
			= RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary
			= RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
		GameMethods.changeScene("MainMenu","Intro","Scene");
		RALVENIXAdHelper.CheckForInterstitial (String.Empty);
	}

	public void voteOtherEvents()
	{
		MainMenuScript.MainMenuScreenNum = 3;
		GAHelper.LogEvent("VFD - VFME", "Tap");
		GameMethods.unloadAdditive("Voting");
		RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
		RALVENIXGameConstants.showVoteWinPanel = false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent = false;
		// The events list is set to screen 2 before the Loading scene is opened.
		OnlineEventsListsManager.screenNumber = 2;
		GameMethods.loadAdditive("Loading", string.Empty);
		RALVENIXAdHelper.CheckForInterstitial (String.Empty);
	}

	public void voteNEXTEvents()
	{
		MainMenuScript.MainMenuScreenNum = 3;
		OnlineEventsListsManager.instance.makeOnlineXml("VotingDetails.txt");

		XmlNodeList xmlss = GameDatas.instance.xmls;

		Debug.Log("list;::::::::::::::::::::::::::::::" + xmlss.Count);
		if (xmlss.Count > 0)
		{
			for (int j = 0; j < xmlss.Count; j++)
			{
				// Child 0 of each entry is its contest id; below, child 1 is read as the event
				// name and child 6 as the background path.
				int contestId = int.Parse(xmlss[j].ChildNodes.Item(0).InnerText.Trim());
				if (GameDatas.instance.contestId == contestId)
				{
					// The last contest has no successor, so the back button path is taken instead;
					// if the current contest id is not in the list at all, nothing happens.
					if (j < xmlss.Count - 1)
					{
						GameDatas.instance.contestId = int.Parse(xmlss[j + 1].ChildNodes.Item(0).InnerText.Trim());
						GameDatas.instance.onlineInGameBG = xmlss[j + 1].ChildNodes.Item(6).InnerText.Trim();
						GameDatas.instance.eventName = xmlss[j + 1].ChildNodes.Item(1).InnerText.Trim();
						Debug.Log("<color=yellow>GameDatas.instance.eventName::::::::::::::::::</color>" + GameDatas.instance.contestId + "DLDKLD:::" + GameDatas.instance.eventName + GameDatas.instance.onlineInGameBG);
						// The page number restarts at 1 for the new contest before its images are
						// requested.
						RALVENIXGameConstants.pageNum = 1;
						GameMethods.unloadAdditive("Voting");
						OnlineAPIHelper.instance.getVotingImage();
					}
					else
					{
						BackButtonScript.instance.backButtonPressed();
					}
					return;
				}
			}
		}
		else
		{
			GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
		}

	}

	public void styleEvents()
	{
		GameMethods.unloadAdditive("Voting");
		RALVENIXGameConstants.clickedOnStyleEvent = true;
		GameMethods.changeScene("MainMenu","Intro","Scene");
	}

	public void styleDiary()
	{
		GameMethods.unloadAdditive("Voting");
		RALVENIXGameConstants.clickedOnStyleDiary = true;
		GameMethods.changeScene("MainMenu","Intro","Scene");
	}


	// Update is called once per frame
	void Update()
	{

	}
}
