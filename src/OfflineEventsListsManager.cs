using UnityEngine;
using UnityEngine.UI;
using System;

public class OfflineEventsListsManager : MonoBehaviour {

	public Vector3 previousYPos = new Vector3 (0f, 0f, 0f);
	public RectTransform scrollContent = new RectTransform ();
	public Text totalCoinsEvents;
	public GameObject loadingPopup;
	public GameObject contentHolderStyleDiary;
	public GameObject offlineLevelPrefab;
	public Sprite[] OfflinelevelHeaderImageArr = new Sprite[150];
	public GameObject[] PrefabPool = new GameObject[15];
	public GameObject oopsPanel;
	public GameObject prevButton;
	public static OfflineEventsListsManager instance;
	public Image googlePlayerImage;
	public ScrollerClass scroll;
	public bool isFirstTimeLoading;
	public bool isLevelLoading;
	public Vector3 startPosition;
	public Vector3 currentYPos;
	private float swipe;
	public int levelLoadedCounter;
	public bool isScrolling;
	public int startVal;
	public int endVal;

	// Use this for initialization
	void Awake ()
	{
		instance = this;

		// little cleanup that handles the duplicated prefabs instantiation
		scrollContent = contentHolderStyleDiary.GetComponent<RectTransform> ();
		// Fifteen row instances are created under the content and start hidden. This is enough for
		// the largest page of 10 rows plus overlap.
		for (int i = 0; i < 15; i++) {
			GameObject go = Instantiate (offlineLevelPrefab,scrollContent.transform) as GameObject;
			PrefabPool [i] = go;

			// disable all the objects after instantiation
			go.SetActive (false);
		}

		addButtonToOfflineContest();
	}

	void Update(){
		// START - if condition for going to next screen
		if (loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded) {
			GameMethods.changeScene ("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString (), "Scene");
		}
		// END - if condition for going to next screen

		if (levelLoadedCounter >= GameDatas.instance.xmls.Count) {
			return;
		}
		if (Input.GetMouseButtonDown(0)){
			startPosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0)){   
			swipe = startPosition.y - Input.mousePosition.y; //drag up
		}

		// STRAT Load the prev & Next Events one by one
		if (currentYPos != previousYPos) {
			previousYPos = currentYPos;
		} else if (currentYPos == previousYPos) {
			// Check the User Contrl Over the Scroller , User has drag the Screen OR Not
			if (swipe < 0) {
				// The swipe is reset before the load check, so a single swipe can trigger at most
				// one page load.
				swipe = 0;
				if (!isLevelLoading) {
					// Swiping up pages forward once the content has scrolled to within about four
					// rows of the last loaded level. The rows are treated as 670 units tall, so
					// with endVal 20 the threshold is 670 * 16 = 10720.
					if (scrollContent.anchoredPosition.y >= 670 * (endVal - 4)) {
						// This flag blocks further loads until loadEventDetails clears it at its
						// end.
						isLevelLoading = true;
						Invoke ("loadNext", 0f);
					}
				}
			} else if (swipe > 0) {
				swipe = 0;
				if (!isLevelLoading) {
					// Swiping down pages backward once the view is within two rows of the first
					// loaded level, for example at or below 670 * 12 = 8040 when startVal is 10.
					if (scrollContent.anchoredPosition.y <= 670 * (startVal + 2)) {
						isLevelLoading = true;
						Invoke ("loadPrev", 0f);
					}
				}
			}
		}
		// END Load the prev & Next Events one by one

	}

	public void openLastPlayedLevel(){
		// Once the free grace plays are used up, starting a level needs a network connection.
		// Otherwise the grace-play popup is opened.
		if (RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.","OK")){
			oopsPanel.SetActive (false);
			GameMethods.loadAdditive("PopUp","gracePlayPanel");
		}
		else{
			MainMenuScript.instance.processTheXml();

			// The level's XML is indexed by levels played, and child node 2 supplies the event
			// name for analytics.
			string eventName = GameDatas.instance.xmls[(RALVENIXGameConstants.LevelsPlayed)].ChildNodes.Item(2).InnerText.Trim();
			GAHelper.LogFireBaseEvent("screen", "start_screen","style_diary");
			GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("start_level", "level", RALVENIXGameConstants.LevelsPlayed+1);
			GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("start_level", "source", "level_select");
			GAHelper.LogFireBaseEvent("start_level", "event_name", eventName);

				RALVENIXGameConstants.GamePlayCount++;
				GameDatas.instance.contestId = (RALVENIXGameConstants.LevelsPlayed);

			// The level order uses 1-based keys, so the next level is LevelsPlayed + 1.
			int eventNo = (int)(GameDatas.instance.singleplayer_levelOrder[(RALVENIXGameConstants.LevelsPlayed + 1).ToString ()]) ["event_no"];
			GameDatas.instance.SinglePlayerEventID = eventNo;

				// Set the outfit details for the levels
				if (GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] != null) {

					string recommendedItems = (string)GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Hot"];
					string[] recommendedItemsArr = recommendedItems.Split (new string[]{ "," }, StringSplitOptions.None);
					GameDatas.instance.recommended = recommendedItemsArr;

					recommendedItems = (string)GameDatas.instance.offlineOutFitCategory [(GameDatas.instance.SinglePlayerEventID + 1).ToString ()] ["Perfect"];
					string[] mustHaveArr = recommendedItems.Split (new string[]{ "," }, StringSplitOptions.None);
					GameDatas.instance.mustHave = mustHaveArr;
				}


				// Load Background
				string imgPath = "BGS/backgrounds_" + (GameDatas.instance.SinglePlayerEventID + 1) + ".jpg";
				RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG (imgPath);
				// Any previously loaded background becomes unreferenced and is released here,
				// before the scene change.
				Resources.UnloadUnusedAssets ();
				GameMethods.changeScene ("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString (), "Scene");
		}
	}

		
	public void loadNext(){
		
		try{
		// Set the Flag to identify :: is loading the first time
		isFirstTimeLoading = false;
		// Load the Event Details
		loadEventDetails (1);
		}catch{}
	}

	public void loadPrev(){
		
		// Set the Flag to identify :: is loading the first time
		isFirstTimeLoading = false;
		// Load the Event Details
		loadEventDetails (-1);
	}

	// Use this for initialization
	void Start ()
	{
		// Load the First user picture from the google player services
		showPlayerImage ();

		totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
	}

	public void onScrollstop(){
		currentYPos.y = scrollContent.anchoredPosition.y;
		Debug.Log("Stopped dragging " + name + "!");

	}

	public void addButtonToOfflineContest(){

		isFirstTimeLoading = true;
		// Set the Start position
		startVal = 0;

		// Set the End position
		endVal = GameDatas.instance.xmls.Count;

		// The container is sized for every level before the first page is filled.
		scroll.expandContainer (contentHolderStyleDiary,offlineLevelPrefab,startVal,endVal);

		// Indentify the Event to be Loaded
		loadEventDetails (0);

		// At 50 levels played, or on the first visit, the list is placed at the top instead.
		if (RALVENIXGameConstants.LevelsPlayed == 50 || UserPrefs.isFirstStyleDiary()) {
			scrollContent.anchoredPosition = new Vector2 (scrollContent.offsetMin.x, -30f);
			UserPrefs.setFirstStyleDiaryFalse();
		} else {
			// The list opens scrolled to the current level, allowing 680 units per level (670 +
			// 10). Level 3 gives a y of 2040.
			scrollContent.anchoredPosition = new Vector2 (scrollContent.offsetMin.x, (670 * RALVENIXGameConstants.LevelsPlayed) + (10 * RALVENIXGameConstants.LevelsPlayed));
		}

	}

	public void showEvents(int direction){
		instance.loadEventDetails (direction);
	}

	public void loadEventDetails(int INDEX=0){

		Debug.Log ("----------------> Load INDEX : " + INDEX + " : " + RALVENIXGameConstants.LevelsPlayed);
		// Manipulate the SinglePlayerLevelPool Count off 5 only for the first time 
		// Load Prev & Next 10 Events from the pool
		if (INDEX == 0) {
			RALVENIXGameConstants.SinglePlayerLevelPool = 5;
		} else {
			RALVENIXGameConstants.SinglePlayerLevelPool = 10;
		}

		// ------------------------> STRAT: Calculate the Start Value <--------------------------
		// if INDEX < 0 : We are loading the previous events from the LIST
		if (INDEX < 0) {
			// The previous page moves back by a full pool of 10, and the result is clamped to zero
			// below.
			startVal -= RALVENIXGameConstants.SinglePlayerLevelPool;
		}
		// When we are loading next events, we have directly set the startingpoint as the prev ending point
		else if (INDEX > 0) {
			// The next page starts at the last row of the previous page, so one row overlaps. For
			// example, with endVal 15 and a pool of 10 the next page covers 14 to 24.
			startVal = endVal - 1;
			startVal += (RALVENIXGameConstants.SinglePlayerLevelPool * (INDEX - 1));
		}
		// We are loading for the first time
		else {
			// When the user has completed all the events
			if (RALVENIXGameConstants.LevelsPlayed == 50) {
				Debug.Log ("Set the start Value");
				startVal = 0;
			} else {
				// On first load the list starts one row before the current level, so the last
				// completed level stays visible.
				startVal = RALVENIXGameConstants.LevelsPlayed - 1;
			}
		}
		// Vaidate the Start Value
		if (startVal < 0) {
			startVal = 0;
		}
		// The first visit to the style diary always starts from level 0, whatever the calculated
		// value was.
		if (UserPrefs.isFirstStyleDiary ()) {
			startVal = 0;
		}
		// ------------------------> END: Calculate the Start Value <--------------------------

		// ------------------------> STRAT: Calculate the End Value <--------------------------
		endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;

		// Vaidate the End Value
		if (endVal >= GameDatas.instance.xmls.Count) {
			endVal = GameDatas.instance.xmls.Count;
		}
		// ------------------------> END: Calculate the End Value <--------------------------

		scroll.handleStyleDiaryPage(contentHolderStyleDiary, offlineLevelPrefab, startVal, endVal);
		isLevelLoading = false;

	}

	public void openProfile(){
		RALVENIXGameConstants.openProfile = true;
		GAHelper.LogFireBaseEvent("open_profile","source","sd_levelselect_screen");
		GameMethods.loadAdditive ("Loading", string.Empty);
	}

	public void displayOopsPanel(){
		oopsPanel.SetActive (true);
	}
	public void hideOopsPanel(){
		oopsPanel.SetActive (false);
		scrollContent.anchoredPosition = new Vector2 (scrollContent.offsetMin.x, (670 * RALVENIXGameConstants.LevelsPlayed) + (10 * RALVENIXGameConstants.LevelsPlayed));
		addButtonToOfflineContest ();
	}

	public void openStore(){
		RALVENIXGameConstants.storeAccessed = "Level Select";
		GameMethods.loadAdditive ("Store", string.Empty);
	}

	public void Back()
	{
		MainMenuScript.MainMenuScreenNum = 1;
		GameMethods.changeScene ("MainMenu", "Intro", "Scene");
	}

	// Fetch the Player Avatar Image From the Google sign-in
	public void showPlayerImage(){

		// The cached avatar file is named after the last path segment of the avatar URL.
		string fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring (RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf ('/') + 1);
		if (ResourceLoader.loadProfile (Application.persistentDataPath + "/" + fileName) != null) {
			googlePlayerImage.sprite = ResourceLoader.loadProfile (Application.persistentDataPath + "/" + fileName);
		}
	}
}
