/*
 * Shows the player's finished outfit next to an opponent's look, fills both score bars in turn,
 * and then moves on to the score scene. Awake works out a countdown from shared timer values.
 * While the countdown runs, the opponent's look and the buy controls stay hidden and PlayTimer
 * ticks once a second. Once the count reaches zero, Update drives showAnimation every frame. Start
 * loads both figures: loadPlayerOutfits reads the player's items one category at a time, and
 * loadImageFromTable handles each entry of the first BotLook list. When both bars are full, a
 * coroutine waits and then calls ShowEndScreen, which records the result and changes scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene component for the comparison screen; every visual and flow step is driven from its Unity
/// callbacks and the UI button handlers below.
/// </summary>
public class CompareScreen : MonoBehaviour {

	/// <summary>
	/// Renderers for the player's figure, one per clothing slot or body layer; loadPlayerOutfits
	/// assigns their sprites, positions, scales and enabled states.
	/// </summary>
	public SpriteRenderer propSprite;
	public SpriteRenderer inGameBG;
	public SpriteRenderer BotinGameBG;
	public SpriteRenderer dressSprite;
	public SpriteRenderer dressHijabSprite;
	public SpriteRenderer accessoryHijabSprite;
	public SpriteRenderer topSprite;
	public SpriteRenderer pantSprite;
	public SpriteRenderer pantSkirtSprite;
	public SpriteRenderer shoesSprite;
	public SpriteRenderer longshoesSprite;
	public SpriteRenderer bagSprite;
	public SpriteRenderer hairSprite;
	public SpriteRenderer accessoryBodySprite;
	public SpriteRenderer accessorySprite;
	public SpriteRenderer accessoryFaceSprite;
	public SpriteRenderer beachSprite;
	public SpriteRenderer jewellerySprite;
	public SpriteRenderer inner_top;
	public SpriteRenderer inner_bottom;
	public SpriteRenderer default_shoe;
	public SpriteRenderer default_hair;
	public SpriteRenderer model_face;
	public SpriteRenderer model_body;

	/// <summary>
	/// Renderers for the opponent's figure, mirroring the player's slots; loadImageFromTable fills
	/// them. When a persistent load returns no sprite, several of its branches copy the matching
	/// player renderer's sprite.
	/// </summary>
	public SpriteRenderer BotpropSprite;
	public SpriteRenderer BotdressSprite;
	public SpriteRenderer BotdressHijabSprite;
	public SpriteRenderer BotaccessoryHijabSprite;
	public SpriteRenderer BottopSprite;
	public SpriteRenderer BotpantSprite;
	public SpriteRenderer BotpantSkirtSprite;
	public SpriteRenderer BotshoesSprite;
	public SpriteRenderer BotlongshoesSprite;
	public SpriteRenderer BotbagSprite;
	public SpriteRenderer BothairSprite;
	public SpriteRenderer BotaccessoryBodySprite;
	public SpriteRenderer BotaccessorySprite;
	public SpriteRenderer BotaccessoryFaceSprite;
	public SpriteRenderer BotbeachSprite;
	public SpriteRenderer BotjewellerySprite;
	public SpriteRenderer Botinner_top;
	public SpriteRenderer Botinner_bottom;
	public SpriteRenderer Botdefault_shoe;
	public SpriteRenderer Botdefault_hair;
	public SpriteRenderer Botmodel_face;
	public SpriteRenderer Botmodel_body;

	/* LIPS & EYES */
	public SpriteRenderer modelEyes;
	/// <summary>
	/// Lips renderers also get a darker default in Start when the event's model number is above 3,
	/// before any lips item from the outfit replaces it.
	/// </summary>
	public SpriteRenderer modelLips;
	public SpriteRenderer botEyes;
	public SpriteRenderer botLips;

	/// <summary>
	/// type and element are overwritten by each call to Item. layerCategory keeps the category from
	/// the most recent lookup, which the branching in both outfit loaders reads right after setting
	/// it.
	/// </summary>
	public string type;
	public string layerCategory;
	public string eventCategory;
	public string styleTip;
	public string EventName;
	/// <summary>
	/// IsHijabDressApplied is set while the dress is loaded and IsHijabApplied while the accessory
	/// is loaded. Both are read later by the accessory, jewellery and final hair steps of
	/// loadPlayerOutfits, so that order of loading matters.
	/// </summary>
	public bool IsHijabApplied = false;
	public bool IsHijabDressApplied = false;
	public int element;
	/// <summary>
	/// The bars are filled by showAnimation toward the raw scores, and the score texts show those
	/// scores divided by 10. So each slider's range has to cover the raw score values for a bar to
	/// reach its target.
	/// </summary>
	public Slider playerProgressBar, botProgressBar;
	public Image playerImage, botImage;
	public Text playerScore, botScore, playerName, botName;
	/// <summary>
	/// Hidden in Awake while the countdown runs, shown again when PlayTimer finishes, and flipped
	/// by ToggleBuyButton.
	/// </summary>
	public GameObject buytButtonExpanded;
	/// <summary>
	/// Confirmation popup opened by onBackClick and closed by onClickNo; onClickYes leaves the
	/// scene.
	/// </summary>
	public GameObject compareExitPopup;



    /// <summary>
    /// Root objects of the two figures; Start scales both on tall screens and the countdown hides
    /// botLook until it ends.
    /// </summary>
    public GameObject playerLook, botLook;

    /// <summary>
    /// Set in Start rather than Awake, so code running in another Awake of the same scene load
    /// still sees the previous value.
    /// </summary>
    public static CompareScreen instance;
    /// <summary>
    /// One-shot guards for showAnimation: each glitter is switched on at most once, and
    /// scoreDisplayed stops all bar work once the end sequence has begun.
    /// </summary>
    public bool scoreDisplayed = false, opponentGlitterShown = false, playerGlitterShown = false;
    /// <summary>
    /// effectParent is placed over the winner's side by setEffectPosition. The two bar effects are
    /// positioned by handleEffectPos and switched on by showGlitter. winPatch and buyLook are plain
    /// on/off objects.
    /// </summary>
    public GameObject effectParent, playerBarAnim, opponentBarAnim, winPatch, timerAlert, buyLook;


    //  Timer
    public int timeRemaining;
    /// <summary>
    /// Counts down in whole seconds from the value computed in Awake. PlayTimer decrements it,
    /// OnApplicationFocus subtracts time spent out of focus, and Update starts the score animation
    /// once it is zero or less.
    /// </summary>
    public Text timer;

    /// <summary>
    /// Time stamp taken when the app loses focus, used on regaining focus to work out how long it
    /// was away.
    /// </summary>
    public DateTime deviceTime;
    //  Timer



    private void Awake ()
    {
        // Both analytics events go out before anything else. The position is the parsed EventCount
        // plus one, so int.Parse throws here if EventCount is not a whole number.
        GAHelper.LogFireBaseEvent("compare_screen", "event_name", InGameScript.instance.EventName);
        GAHelper.LogFireBaseEvent("compare_screen", "position", int.Parse(GameDatas.instance.EventCount) + 1);


        // Base multiplayer time plus any purchased extra, minus time already spent. For example,
        // 60 + 30 - 45 gives 45 seconds left on this screen.
        timeRemaining = RALVENIXGameConstants.multiplayerTimer + RALVENIXGameConstants.purchasedTime - (GameDatas.instance.timeSpent);
        // Cleared right after use so purchased time counts toward only one countdown.
        RALVENIXGameConstants.purchasedTime = 0;

        // With time left, the result is withheld: the alert shows and the opponent, buy controls
        // and player score are hidden until PlayTimer reveals them. With no time left, the player
        // score shows at once and Update starts the animation on the first frame.
        if (timeRemaining > 0)
        {
            timerAlert.SetActive(true);
            botLook.SetActive(false);
            buytButtonExpanded.SetActive(false);
            buyLook.SetActive(false);
            playerScore.gameObject.SetActive(false);

            // First tick after 0.1 s, then every second, until PlayTimer cancels itself.
            InvokeRepeating("PlayTimer", 0.1f, 1f);
        }
        else
            playerScore.gameObject.SetActive(true);

        // Places the bar effects from the scores before they are shown, so both branches above get
        // the same layout.
        handleEffectPos();
    }

	// Update is called once per frame

	void Update () 
	{
        // Runs every frame once the countdown is over. showAnimation guards itself with
        // scoreDisplayed, so repeated calls after completion do nothing.
        if (timeRemaining <= 0)
        {
            showAnimation();
        }
	}


    /// <summary>
    /// Keeps the countdown moving while the app is in the background. The elapsed wall-clock time
    /// is subtracted in one step when focus returns.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus only records the moment; the subtraction happens on the matching focus
        // gain.
        if (!hasFocus)
            deviceTime = System.DateTime.Now;
        else
        {
            // Away for 12.6 s, for example, rounds to 13 and takes 13 seconds off timeRemaining. A
            // large jump can send the count far below zero, which Update treats the same as zero.
            TimeSpan difference = System.DateTime.Now.Subtract(deviceTime);
            double secs = difference.TotalSeconds;

            // This also runs after the countdown has finished; the value just goes further below
            // zero and nothing reads it except the zero checks.
            timeRemaining = timeRemaining - Mathf.RoundToInt((float)secs);
        }
    }

    /// <summary>
    /// Invoked once a second by the InvokeRepeating call in Awake. It updates the label and, after
    /// the count passes zero, reveals the hidden parts of the screen.
    /// </summary>
    void PlayTimer()
    {
        // Decrement before the check: starting from 3, the ticks show 00:02, 00:01 and 00:00, and
        // the fourth tick reaches -1 and takes the reveal branch.
        timeRemaining--;

        // The reveal needs the value below zero, while Update begins the bar animation as soon as
        // it reaches zero. So the bars can start one tick before the alert is hidden.
        if (timeRemaining < 0)
        {
            CancelInvoke("PlayTimer");
            timerAlert.SetActive(false);
            playerScore.gameObject.SetActive(true);
            botLook.SetActive(true);
            buytButtonExpanded.SetActive(true);
            buyLook.SetActive(true);
        }
        else
        {
            // timeRemaining / 60 is integer division, and "00" pads to two digits. For example,
            // 125 seconds gives "02" and "05", shown as 02:05.
            string minute = Mathf.Floor(timeRemaining / 60).ToString("00");
            string second = (timeRemaining % 60).ToString("00");
             timer.text = "Time remaining: " + string.Format("{0}:{1}", minute, second);
        }
    }


    /// <summary>
    /// Animates the player's bar first and the opponent's second, then shows the opponent score and
    /// hands over to setEffectPosition exactly once.
    /// </summary>
    public void showAnimation()
    {
        // Once set, scoreDisplayed makes every later call a no-op, so the end coroutine is started
        // only once.
        if (!scoreDisplayed)
        {
            // Lerp with t = 1.5 × deltaTime moves the bar a fixed fraction of the remaining gap
            // each frame, so it slows as it nears the target. At 60 fps each frame closes about
            // 2.5% of the gap.
            playerProgressBar.value = Mathf.Lerp(playerProgressBar.value, Mathf.CeilToInt(GameDatas.instance.myCurrentScore), 1.5f * Time.deltaTime);

            // Comparing ceilings lets an easing bar that never quite reaches its target count as
            // full. For a target of 73, a value of 72.2 has ceiling 73 and passes.
            if (!playerGlitterShown && Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore))
            {
                showGlitter(playerBarAnim);
                playerGlitterShown = true;
            }

            // The opponent's bar only starts moving after the player's bar passes the same ceiling
            // test.
            if (Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore))
            {
                // A zero or very low opponent score passes straight to the else branch on the
                // first frame the player bar is full.
                if (Mathf.CeilToInt(botProgressBar.value) < Mathf.CeilToInt(GameDatas.instance.botScore))
                    botProgressBar.value = Mathf.Lerp(botProgressBar.value, Mathf.CeilToInt(GameDatas.instance.botScore), 1.5f * Time.deltaTime);
                else
                {
                    // The opponent glitter is switched on here only, once the opponent bar has
                    // finished.
                    if (!opponentGlitterShown)
                    {
                        showGlitter(opponentBarAnim);
                        opponentGlitterShown = true;
                    }

                    botScore.gameObject.SetActive(true);

                    // Places the win effect and starts the delayed move to the end screen.
                    setEffectPosition();

                    // Set after setEffectPosition, so the coroutine starts once before all further
                    // calls stop.
                    scoreDisplayed = true;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the anchored x position of each bar effect from its score band; y is -3.3 in every
    /// case.
    /// </summary>
    public void handleEffectPos()
    {
        // The first two branches give the same position, so in effect the bands are above 80, 41
        // to 80, and everything below. For example, a score of 65 gets x = -0.33, and a fractional
        // score such as 40.5 falls to the last branch.
        if (GameDatas.instance.myCurrentScore >= 100)
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.17f, -3.3f);
        }
        else if (GameDatas.instance.myCurrentScore < 100 && GameDatas.instance.myCurrentScore > 80)
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.17f, -3.3f);
        }
        else if (GameDatas.instance.myCurrentScore >= 41 && GameDatas.instance.myCurrentScore <= 80)
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.33f, -3.3f);
        }
        else
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.83f, -3.3f);
        }

        // Same bands for the opponent with their own offsets: above 80 gives 2.5, 41 to 80 gives
        // 2, and lower scores give 1.5.
        if (GameDatas.instance.botScore >= 100)
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2.5f, -3.3f);
        }
        else if (GameDatas.instance.botScore < 100 && GameDatas.instance.botScore > 80)
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2.5f, -3.3f);
        }
        else if (GameDatas.instance.botScore >= 41 && GameDatas.instance.botScore <= 80)
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, -3.3f);
        }
        else
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(1.5f, -3.3f);
        }
    }

    /// <summary>
    /// Moves the win effect over the winner's side, shows the win patch and starts the end-screen
    /// countdown.
    /// </summary>
    public void setEffectPosition()
    {
        // Only a strictly higher opponent score moves the effect to the right-hand x of 430. A tie
        // stays on the player's side, which matches ShowEndScreen counting a tie as a win.
        if (GameDatas.instance.botScore > GameDatas.instance.myCurrentScore)
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(430f, -190.7f);
        }
        else
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(41.2f, -190.7f);
        }
        // Shown before the delay starts, so it is visible for the whole wait.
        winPatch.SetActive(true);
        // Started from setEffectPosition, which showAnimation reaches only once.
        StartCoroutine(waitForEndScreen());
    }

    /// <summary>
    /// Waits IdleFocusTime seconds of scaled game time before leaving the screen.
    /// </summary>
    IEnumerator waitForEndScreen()
    {
        // WaitForSeconds follows Time.timeScale, so a paused time scale holds this wait.
        yield return new WaitForSeconds(RALVENIXGameConstants.IdleFocusTime);
        ShowEndScreen();

    }

    /// <summary>
    /// Switches on the given bar effect; showAnimation passes playerBarAnim or opponentBarAnim.
    /// </summary>
    public void showGlitter(GameObject effectAnim)
    {
        effectAnim.SetActive(true);
    }

    /// <summary>
    /// Loads everything that does not depend on the countdown: names, avatars, model bodies,
    /// background and both outfits.
    /// </summary>
    void Start()
	{
        // Assigned here, so CompareScreen.instance is valid only from Start onward.
        instance = this;
        // The opponent score stays hidden until showAnimation finishes the opponent bar.
        botScore.gameObject.SetActive(false);
        #region load initial resource
		
		// This local is not read further on in Start.
		Transform defaultParentTransform = model_face.gameObject.transform.parent;
		// The stored score is on a 0 to 100 scale and shown out of 10 with one decimal. For
		// example, 87 becomes "Score: 8.7/10".
		playerScore.text="Score: "+Math.Round(GameDatas.instance.myCurrentScore/10f,1)+"/10";
		playerName.text = "You";

		// The opponent's name and picture come from SearchOpponent.
		botName.text = SearchOpponent.GetUserName();
		botImage.sprite = SearchOpponent.GetUserImage();

		// Only a non-empty URL is used. The text after its last '/' is taken as a file name under
		// persistentDataPath. A URL with no '/' gives LastIndexOf -1, so the whole string is used.
		if(RALVENIXGameConstants.googlePlayerAvatarUrl!=string.Empty) 
		{
			string file = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring (RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf ('/') + 1);
			playerImage.sprite = ResourceLoader.loadProfile (Application.persistentDataPath + "/" + file);
		}

		// Both face layers are cleared. The body sprite is chosen from the event's model number,
		// and both figures use the player's model number.
		model_face.sprite = null;
		Botmodel_face.sprite = null;
		model_body.sprite = ResourceLoader.Load("All_Character/Model_"+InGameScript.instance.myEvent.Model_No);
		Botmodel_body.sprite = ResourceLoader.Load("All_Character/Model_"+InGameScript.instance.myEvent.Model_No);

		// Model numbers above 3 switch both figures to the dark lips sprite. A lips item loaded
		// later in applyPlayersLook can replace it.
		if(InGameScript.instance.myEvent.Model_No>3)
		{
			modelLips.sprite = ResourceLoader.Load ("All_Character/Model_lips_dark");
			botLips.sprite =  ResourceLoader.Load ("All_Character/Model_lips_dark");
		}


		// Both backgrounds share the one sprite stored in RALVENIXGameConstants.bgSpt.
		inGameBG.sprite = RALVENIXGameConstants.bgSpt;
		BotinGameBG.sprite = RALVENIXGameConstants.bgSpt;		
		// Loads the player's outfit and then the opponent's, and fills in the opponent score text.
		applyPlayersLook();

		/* While opening in iPhone X (Ratio 2.16) the character adjusts with the camera
		 * which makes it look odd. The localscale is handled if the ratio is above 2
		 * i.e. for all screens whose aspect ratio is above 2 the localscale is changed.
		 * As a result the character adjusts well with the camera which makes it look good.
		 */
		float deviceRatio = (float)Screen.height / (float)Screen.width;
		// Height over width, so any portrait screen at least twice as tall as it is wide, or a
		// device flagged as isPhoneX, gets the fixed 5.9 scale on both figures.
		if (deviceRatio >= 2 || RALVENIXGameConstants.isPhoneX)
		{
			playerLook.transform.localScale = Vector2.one * 5.9f;
			botLook.transform.localScale = Vector2.one * 5.9f;
		}
		#endregion
    }

    #region onClickButton
    /// <summary>
    /// Opens the exit confirmation popup instead of leaving straight away; onClickYes and onClickNo
    /// answer it.
    /// </summary>
    public void onBackClick(){
       
		compareExitPopup.SetActive(true);
    }
    /// <summary>
    /// Returns the "coins" value stored for itemID in itemCoinage, or 0 when there is no entry for
    /// that ID.
    /// </summary>
    private int getUnLockValue(string itemID)
    {
        int i = 0;
        // A missing entry compares as null here, so an unknown ID returns 0 instead of reading
        // "coins".
        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            i = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
        }
        return i;
    }


    /// <summary>
    /// Opens the purchase flow for the opponent's outfit. It is loaded additively, so this
    /// comparison scene stays loaded underneath.
    /// </summary>
    public void buyOpponentAssets()
    {
		
        // Replaces any previous purchasable set with a one-element array whose only entry is the
        // opponent's first look list.
        GameDatas.instance.purchasableItems = new List<Table>[1];
		GameDatas.instance.purchasableItems[0] = GameDatas.instance.BotLook[0];
		// Marker string that tells the purchase flow it was opened from here.
		RALVENIXGameConstants.BotLookAccessed = "se_end";
		GameMethods.loadAdditive("AssetPurchase", String.Empty);
    }
    /// <summary>
    /// Confirms leaving the comparison and goes back to the main menu, set up to open the style
    /// event view.
    /// </summary>
    public void onClickYes()
    {
        GAHelper.LogFireBaseEvent("home_level", "select_level", 1);
        GAHelper.LogEvent("Select Level", "Tap");
        // First every menu-open and clicked flag is cleared, so none of them leaks from an earlier
        // visit.
        bool value = false;
        MainMenuScript.doOpenWinner = value;
        MainMenuScript.doOpenVoting = value;
        MainMenuScript.doOpenStyleEvent = value;
        MainMenuScript.doOpenStyleDiary = value;
        RALVENIXGameConstants.clickedOnStyleEvent = value;
        RALVENIXGameConstants.clickedOnStyleDiary = value;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = value;
        RALVENIXGameConstants.clickedOnWinners = value;
        // These flags are written after the reset above, so they are what the main menu sees.
        MainMenuScript.fromIngame = true;
        GameDatas.instance.onlineContest = true;
        // Set back to true after being cleared to false a few lines up; the later write is the one
        // that counts.
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        // The scene change happens last, after every static flag has been written.
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    /// <summary>
    /// Dismisses the exit popup and stays on the comparison screen.
    /// </summary>
    public void onClickNo()
    {
        compareExitPopup.SetActive(false);
    }

	/// <summary>
	/// Generic close handler that deactivates whichever panel the button passes in.
	/// </summary>
	public void onCloseClick(GameObject currentPanel)
    {
		currentPanel.SetActive(false);
      
    }

    #endregion

	/// <summary>
	/// Loads the player's outfit and then each opponent item, then fills in the opponent score
	/// text.
	/// </summary>
	public void applyPlayersLook()
	{
		// One try covers both loads, so an exception while loading the player's outfit also skips
		// the whole opponent loop. The error is logged and swallowed.
		try{
			//Main assets
			loadPlayerOutfits();

			// Only the first list of BotLook is drawn; it is the same list buyOpponentAssets
			// offers for purchase.
			foreach (Table element in GameDatas.instance.BotLook[0]) 
			{
				loadImageFromTable(element);
			}
			Debug.Log ("End");
		}
		catch (Exception e) {
			Debug.Log ("ERROR:" + e);
		}
		// Outside the try, so the opponent score text is set even when loading fails. A score of
		// 64 shows as "Score: 6.4/10".
		botScore.text = "Score: "+Math.Round(GameDatas.instance.botScore/10f,1)+"/10";
	}

    /// <summary>
    /// Puts one opponent item onto the matching Bot renderer. The item's file name starts with
    /// "&lt;type&gt;_&lt;number&gt;": the type, lowercased, and the number pick its category
    /// through InGameScript.instance.Item, and the number also decides where the sprite is loaded
    /// from.
    /// </summary>
    void loadImageFromTable(Table t)
    {
        Debug.Log("Table Category : " + t.getCategory() + " : " + t.getImagePath());
        // Categories without a case here are ignored; there is no default branch.
        switch (t.getCategory())
        {
			// An accessory goes to one of three renderers, face, body or general, chosen by its
			// looked-up category. The other two are disabled but keep any sprite they already had.
			case MyGame.Category.Accessory:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        // The file name is the text after the last '/'. Splitting "top_12" on '_'
                        // gives "top" and "12", and Int32.Parse throws if the second part is not a
                        // plain integer.
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
						
						// Numbers up to accessoryCount load through ResourceLoader.Load. Higher
						// numbers go through loadPersistantFile, which also receives the renderer.
						if (layerCategory == "headaccessory")
                        {
							BotaccessoryFaceSprite.enabled =  true;
							BotaccessorySprite.enabled =  false;
							BotaccessoryBodySprite.enabled =  false;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.accessoryCount)
							{
								BotaccessoryFaceSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotaccessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotaccessoryFaceSprite);
							}
						} else if (layerCategory == "bodyaccessory") {
							BotaccessoryFaceSprite.enabled =  false;
							BotaccessorySprite.enabled =  false;
							BotaccessoryBodySprite.enabled =  true;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.accessoryCount)
							{
								BotaccessoryBodySprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotaccessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotaccessoryBodySprite);
							}
						}
						else
						{
							BotaccessoryFaceSprite.enabled =  false;
							BotaccessorySprite.enabled =  true;
							BotaccessoryBodySprite.enabled =  false;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.accessoryCount)
							{
								BotaccessorySprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
                            {
								BotaccessorySprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotaccessorySprite);
                            }
						}
						// Coordinates keyed by file name are copied to all three accessory
						// renderers, whichever one is enabled.
						if (GameDatas.instance.dressCords [fileName] != null) 
						{
							BotaccessoryFaceSprite.transform.localPosition = getCoord (fileName);
							BotaccessoryFaceSprite.transform.localScale = getScale (fileName);
							BotaccessorySprite.transform.localPosition = getCoord (fileName);
							BotaccessorySprite.transform.localScale = getScale (fileName);
							BotaccessoryBodySprite.transform.localPosition = getCoord (fileName);
							BotaccessoryBodySprite.transform.localScale = getScale (fileName);
						}
                    }
				}
				break;
			// The bag is loaded first and its category looked up afterwards; the bag placement
			// does not depend on the category.
			case MyGame.Category.Bag:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.bagCount)
							{
								BotbagSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotbagSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotbagSprite);
							}
							
	                    layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
							
							if (GameDatas.instance.dressCords [fileName] != null)
							{
								BotbagSprite.transform.localPosition = getCoord (fileName);
								BotbagSprite.transform.localScale = getScale (fileName);
								
							}
					}
				}
				break;
			// If the persistent load gives no sprite, the player's beach sprite is used. Its name
			// then becomes the key for the coordinate lookup.
			case MyGame.Category.Beach:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.beachCount)
							{
								BotbeachSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotbeachSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotbeachSprite);
								if(BotbeachSprite.sprite==null && beachSprite.sprite!=null)
								{
									BotbeachSprite.sprite = beachSprite.sprite;
									fileName = beachSprite.sprite.name;
								}
							}
						
	                    layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                        
						// fileName can be the player's sprite name here, so the coordinates match
						// the sprite actually shown.
						if (GameDatas.instance.dressCords [fileName] != null) 
						{
							BotbeachSprite.transform.localPosition = getCoord (fileName);
							BotbeachSprite.transform.localScale = getScale (fileName);
						}
						// A beach outfit with a sprite hides both inner layers.
						if (BotbeachSprite.sprite != null) {
							Botinner_top.enabled =  false;
							Botinner_bottom.enabled =  false;
						}
					}
				}
				break;
			// Stockings sit at sorting order 1 and any other dress at 7. The order is set before
			// the sprite so both load paths get it.
			case MyGame.Category.Dress:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						
                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
						if (layerCategory == "stockings")
						{
							BotdressSprite.sortingOrder = 1;
						}
						else{
							BotdressSprite.sortingOrder = 7;
						}
						// Numbers up to dressCount use the regular loader; higher ones use
						// loadPersistantFile, falling back to the player's dress sprite.
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.dressCount)
						{
							BotdressSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							BotdressSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotdressSprite);
							// This fallback reads dressSprite, which loadPlayerOutfits has already
							// set because applyPlayersLook runs it first.
							if(BotdressSprite.sprite==null && dressSprite.sprite!=null)
							{
								BotdressSprite.sprite = dressSprite.sprite;

								Debug.Log("fileName::::::::::::::::::::"+fileName);
								fileName = dressSprite.sprite.name;
								Debug.Log("fileName::::::::::::::::::::"+fileName);

							}
						}

                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
						if (GameDatas.instance.dressCords [fileName] != null) 
						{
							BotdressSprite.transform.localPosition = getCoord (fileName);
							BotdressSprite.transform.localScale = getScale (fileName);
						}
						// A dress with any sprite, loaded or copied, hides both inner layers.
						if (BotdressSprite.sprite != null) {
							Botinner_top.enabled =  false;
							Botinner_bottom.enabled =  false;
						}
					}
				}
				break;
			// Hair loads like the other single-slot items. The default hair is switched off after
			// any hair item, whether or not a sprite came back.
			case MyGame.Category.Hair:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.hairCount)
						{
							BothairSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							BothairSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BothairSprite);
						}

                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                     
						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							BothairSprite.transform.localPosition = getCoord (fileName);
							BothairSprite.transform.localScale = getScale (fileName);
						}
						Botdefault_hair.enabled =  false;
					}
				}
				break;
			// Jewellery has no hijab check on this side; it is placed by its coordinates alone.
			case MyGame.Category.Jewellery:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.jewelleryCount)
						{
							BotjewellerySprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							BotjewellerySprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotjewellerySprite);
						}

                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                       
						if (GameDatas.instance.dressCords [fileName] != null) 
						{
							BotjewellerySprite.transform.localPosition = getCoord (fileName);
							BotjewellerySprite.transform.localScale = getScale (fileName);
						}
					}
				}
				break;
			// The pant renderer's order is reset to 4 on every pant item. "bottom" goes to the
			// pant renderer. "stockings" goes to the skirt renderer at order 1, and any other
			// category also goes to the skirt renderer with its existing order.
			case MyGame.Category.Pant:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
						// Set before the category branch, so the pant renderer does not keep the
						// order from an earlier item.
						BotpantSprite.sortingOrder = 4;
						Debug.Log("Layer Category : " + layerCategory);

                        if (layerCategory == "bottom")
                        {
                            BotpantSprite.enabled = true;
                            BotpantSkirtSprite.enabled = false;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.pantCount)
							{
								BotpantSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotpantSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotpantSprite);
								if(BotpantSprite.sprite==null && pantSprite.sprite!=null)
								{
									BotpantSprite.sprite = pantSprite.sprite;
									fileName = pantSprite.sprite.name;
								}
							}

                        }
                        else if (layerCategory == "stockings")
                        {
							// Stockings on the opponent use the skirt renderer at order 1. On the
							// player's side, loadPlayerOutfits puts stockings on the pant renderer
							// instead.
							BotpantSkirtSprite.sortingOrder = 1;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.pantCount)
							{
								BotpantSkirtSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotpantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotpantSkirtSprite);
								if(BotpantSkirtSprite.sprite==null && pantSkirtSprite.sprite!=null)
								{
									BotpantSkirtSprite.sprite = pantSkirtSprite.sprite;
									fileName = pantSkirtSprite.sprite.name;
								}
							}

							BotpantSprite.enabled = false;
                            BotpantSkirtSprite.enabled = true;
                        }
                        else
                        {
							// Any other pant category, such as a skirt, loads onto the skirt
							// renderer and leaves its sorting order as it was.
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.pantCount)
							{
	                            BotpantSkirtSprite.sprite = ResourceLoader.Load(imgPath); 
							}
							else
							{
								BotpantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotpantSkirtSprite);
								if(BotpantSkirtSprite.sprite==null && pantSkirtSprite.sprite!=null)
								{
									BotpantSkirtSprite.sprite = pantSkirtSprite.sprite;
									fileName = pantSkirtSprite.sprite.name;
								}
							}

							BotpantSprite.enabled = false;
                            BotpantSkirtSprite.enabled = true;
                        }
						// The same coordinates go to both leg renderers; only the enabled one is
						// seen.
						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
                            BotpantSprite.transform.localPosition = getCoord (fileName);
                            BotpantSprite.transform.localScale = getScale (fileName);
							BotpantSkirtSprite.transform.localPosition = getCoord (fileName);
							BotpantSkirtSprite.transform.localScale = getScale (fileName);
						}
						Debug.Log((BotpantSprite.sprite != null) + " : " + BotpantSprite.enabled +
							 (BotpantSkirtSprite.sprite != null) + " : " + BotpantSkirtSprite.enabled);
						// The inner bottom is hidden only if the enabled leg renderer actually has
						// a sprite, so a failed persistent load leaves it showing.
						if (BotpantSprite.sprite!=null && BotpantSprite.enabled) {
                            Botinner_bottom.enabled =  false;
                        }
						if (BotpantSkirtSprite.sprite!= null && BotpantSkirtSprite.enabled) {
                            Botinner_bottom.enabled =  false;
                        }
						
					}
				}
				break;
			// "longshoes" uses the long-shoe renderer; every other shoe category uses the regular
			// one. The enabled flags are set before loading.
			case MyGame.Category.Shoes:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                        if (layerCategory == "longshoes")
                        {
                            BotlongshoesSprite.enabled = true;
                            BotshoesSprite.enabled = false;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.shoesCount)
							{
	                            BotlongshoesSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotlongshoesSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotlongshoesSprite);
							}

                        }
                        else
                        {
                            BotlongshoesSprite.enabled = false;
                            BotshoesSprite.enabled = true;
							if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.shoesCount)
							{
	                            BotshoesSprite.sprite = ResourceLoader.Load(imgPath);
							}
							else
							{
								BotshoesSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotshoesSprite);
							}

                        }
						// Coordinates go to both shoe renderers no matter which one is enabled.
						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							BotshoesSprite.transform.localPosition = getCoord (fileName);
							BotshoesSprite.transform.localScale = getScale (fileName);
							BotlongshoesSprite.transform.localPosition = getCoord (fileName);
							BotlongshoesSprite.transform.localScale = getScale (fileName);
						}
						// The default shoe is hidden only when the enabled shoe renderer ends up
						// with a sprite.
						if (BotshoesSprite.sprite != null && BotshoesSprite.enabled) {
                            Botdefault_shoe.enabled =  false;
                        }
						if (BotlongshoesSprite.sprite != null && BotlongshoesSprite.enabled) {
                            Botdefault_shoe.enabled =  false;
                        }
					}
				}
				break;
			// A top that fails to load from persistent storage borrows the player's top sprite and
			// its name for the coordinate key.
			case MyGame.Category.Top:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.topCount)
						{
							BottopSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							BottopSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BottopSprite);
							if(BottopSprite.sprite==null && topSprite.sprite!=null)
							{
								BottopSprite.sprite = topSprite.sprite;
								fileName = topSprite.sprite.name;
							}
						}

                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                       
						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							BottopSprite.transform.localPosition = getCoord (fileName);
							BottopSprite.transform.localScale = getScale (fileName);
						}
						// Any top sprite, loaded or copied, hides the inner top.
						if (BottopSprite.sprite != null) {
							Botinner_top.enabled =  false;
						}
					}
				}
				break;
			// Props, eyes and lips follow the plain pattern: pick the loader by the count limit,
			// look up the category, then apply coordinates if they exist.
			case MyGame.Category.Prop:
				{
                    string imgPath = t.getImagePath();
                    if (imgPath != null)
                    {
                        string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
                        string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.propCount)
						{
							BotpropSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							BotpropSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,BotpropSprite);
						}

                        layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());
                      
						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							BotpropSprite.transform.localPosition = getCoord (fileName);
							BotpropSprite.transform.localScale = getScale (fileName);
						}
					}
				}
				break;
			// Eyes have no fallback to the player's sprite, so a failed persistent load leaves
			// botEyes with whatever loadPersistantFile returned.
			case MyGame.Category.Eyes:
				{
					string imgPath = t.getImagePath();
					if (imgPath != null)
					{
						string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
						string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.eyesCount)
						{
							botEyes.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							botEyes.sprite = ResourceLoader.loadPersistantFile(imgPath,botEyes);
						}

						layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());

						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							botEyes.transform.localPosition = getCoord (fileName);
							botEyes.transform.localScale = getScale (fileName);
						}
					}
				}
				break;
			// This can replace the dark lips sprite set in Start.
			case MyGame.Category.Lips:
				{
					string imgPath = t.getImagePath();
					if (imgPath != null)
					{
						string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
						string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
						if(Int32.Parse(dress[1]) <=RALVENIXGameConstants.lipsCount)
						{
							botLips.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							botLips.sprite = ResourceLoader.loadPersistantFile(imgPath,botLips);
						}

						layerCategory = InGameScript.instance.Item(Int32.Parse(dress[1]), dress[0].ToLower());

						if (GameDatas.instance.dressCords [fileName]  != null) 
						{
							botLips.transform.localPosition = getCoord (fileName);
							botLips.transform.localScale = getScale (fileName);
						}
					}
				}
				break;
		}
    }

    /// <summary>
    /// Looks up an item's layer category in LayerXML. For example, Item(12, "top") reads the path
    /// "top&gt;0&gt;item12&gt;0&gt;category&gt;0&gt;_text" and returns its text, or an empty string
    /// when that text is empty.
    /// </summary>
    public string Item(int n, string t = "")
    {
        element = n;
        type = t;
        // -1 returns an empty string without a lookup. The element and type fields are updated
        // either way.
        if (element != -1)
        {
            // The lookup runs twice when it succeeds: once for the length test and once for the
            // value returned.
            if (GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text").Length >= 1)
            {
                return GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text");
            }
            else
            {
                return string.Empty;
            }

        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds a local position from the x_pos and y_pos entries for fileName, with z set to 0.
    /// Callers first check that the entry exists.
    /// </summary>
    public Vector3 getCoord(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
    }

    /// <summary>
    /// Uses the single "scale" value for both x and y, with z kept at 1, so items scale uniformly.
    /// </summary>
    public Vector3 getScale(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
    }

	/// <summary>
	/// Loads the player's outfit from the current event, one category at a time. Dress comes first
	/// because it sets IsHijabDressApplied; accessory then sets IsHijabApplied; jewellery and the
	/// final hair step read both flags. A null path skips a category, and item number 0 means
	/// nothing is loaded for it.
	/// </summary>
	public void loadPlayerOutfits()
	{
		// A single loader instance whose ClearSprite is called after each category that loads an
		// item.
		ResourceLoader resource = new ResourceLoader ();

		// The dress file name "<type>_<number>" gives the type for the category lookup and the
		// number for the count test.
		string imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Dress);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			// Number 0 skips the dress entirely, leaving the dress renderers and inner layers as
			// they were.
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{   
				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower()); 
				dressSprite.sortingOrder = 7;
				// A "hijab" category dress goes on the separate hijab dress renderer and sets the
				// flag that later hides hair and jewellery and empties every accessory sprite.
				if (layerCategory == "hijab") {
					IsHijabDressApplied = true;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.dressCount) {
						dressHijabSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						dressHijabSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, dressHijabSprite);
					}
					dressSprite.enabled = false;
					dressHijabSprite.enabled = true;
				} else if (layerCategory == "stockings") {
					IsHijabDressApplied = false;
					dressSprite.enabled = true;
					dressHijabSprite.enabled = false;
					dressSprite.sortingOrder = 1;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.dressCount) {
						dressSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						dressSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, dressSprite);
					}
				} 
				else 
				{
					IsHijabDressApplied = false;
					dressSprite.enabled = true;
					dressHijabSprite.enabled = false;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.dressCount) {
						dressSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						dressSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, dressSprite);
					}
				}
					
				// The inner layers are switched off only inside this block, so a dress with no
				// coordinate entry leaves them visible.
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					dressHijabSprite.transform.localPosition = getCoord (fileName);
					dressHijabSprite.transform.localScale = getScale (fileName);
					dressSprite.transform.localPosition = getCoord (fileName);
					dressSprite.transform.localScale = getScale (fileName);
					inner_top.enabled =false;
					inner_bottom.enabled =false;
				}

				resource.ClearSprite();
			}
		}

		// The top keeps a single renderer. The inner top is hidden for any nonzero top, even
		// without coordinates.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Top);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{
				if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.topCount) {
					topSprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					topSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, topSprite);
				}

				layerCategory = Item (Int32.Parse (dress [1]), dress [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					topSprite.transform.localPosition = getCoord (fileName);
					topSprite.transform.localScale = getScale (fileName);
				}
				inner_top.enabled=false;
				resource.ClearSprite();
			}
		}
	
		// Here the category is looked up before the zero check, so layerCategory changes even for
		// item number 0.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Pant);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower());
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{   
				pantSprite.sortingOrder = 4;
				// On the player's side, "skirt" uses the skirt renderer; "stockings" and all other
				// categories use the pant renderer.
				if (layerCategory == "skirt") {
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.pantCount) {
						pantSkirtSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, pantSkirtSprite);
					}
					pantSprite.enabled = false;
					pantSkirtSprite.enabled = true;
				} 
				else if (layerCategory == "stockings")
				{
					// Stockings lower the pant renderer to order 1 after it was set to 4 just
					// above.
					pantSprite.enabled = true;
					pantSkirtSprite.enabled = false;
					pantSprite.sortingOrder = 1;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.pantCount) {
						pantSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						pantSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, pantSprite);
					}
				} 
				else
				{
					pantSprite.enabled = true;
					pantSkirtSprite.enabled = false;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.pantCount) {
						pantSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						pantSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, pantSprite);
					}

				}
				resource.ClearSprite();
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					pantSprite.transform.localPosition = getCoord (fileName);
					pantSprite.transform.localScale = getScale (fileName);
					pantSkirtSprite.transform.localPosition = getCoord (fileName);
					pantSkirtSprite.transform.localScale = getScale (fileName);
				}
				// Any nonzero pant item hides the inner bottom, whether or not it loaded.
				inner_bottom.enabled =false;

			}
		}

		// Same long-shoe and regular split as the opponent side. The default shoe is hidden for
		// any nonzero shoe item.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Shoes);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{   
				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower()); 
				if (layerCategory == "longshoes") {
					longshoesSprite.enabled = true;
					shoesSprite.enabled = false;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.shoesCount) {
						longshoesSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						longshoesSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, longshoesSprite);
					}

				} else {
					longshoesSprite.enabled = false;
					shoesSprite.enabled = true;
					if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.shoesCount) {
						shoesSprite.sprite = ResourceLoader.Load (imgPath);
					} else {
						shoesSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, shoesSprite);
					}
				}
				resource.ClearSprite();
            
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					shoesSprite.transform.localPosition = getCoord (fileName);
					shoesSprite.transform.localScale = getScale (fileName);
					longshoesSprite.transform.localPosition = getCoord (fileName);
					longshoesSprite.transform.localScale = getScale (fileName);
				}
				default_shoe.enabled =false;
			}
		}

		// For the bag, ClearSprite runs even when the item number is 0, because the call sits
		// outside the zero check.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Bag);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{   
				if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.bagCount) {
					bagSprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					bagSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, bagSprite);
				}

				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower());  
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					bagSprite.transform.localPosition = getCoord (fileName);
					bagSprite.transform.localScale = getScale (fileName);
				}
		
			}
			resource.ClearSprite();
		}

		// A nonzero hair item turns the default hair off here, but the check at the end of the
		// method decides the final hair visibility.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Hair);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{ 
				if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.hairCount) {
					hairSprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					hairSprite.sprite = ResourceLoader.loadPersistantFile (imgPath,hairSprite);
				}

				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower());
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					hairSprite.transform.localPosition = getCoord (fileName);
					hairSprite.transform.localScale = getScale (fileName);
				}
				default_hair.enabled=false;
			}
			resource.ClearSprite();
		}
		#region EYES && LIPS
		// Eyes and lips only change sprite and placement; they touch no other layer.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Eyes);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{ 
				if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.eyesCount) {
					modelEyes.sprite = ResourceLoader.Load (imgPath);
				} else {
					modelEyes.sprite = ResourceLoader.loadPersistantFile (imgPath,modelEyes);
				}

				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower());
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					modelEyes.transform.localPosition = getCoord (fileName);
					modelEyes.transform.localScale = getScale (fileName);
				}

			}
			resource.ClearSprite();
		}

		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Lips);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] dress = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (dress [1]).Equals (0)) 
			{ 
				if (Int32.Parse (dress [1]) <= RALVENIXGameConstants.lipsCount) {
					modelLips.sprite = ResourceLoader.Load (imgPath);
				} else {
					modelLips.sprite = ResourceLoader.loadPersistantFile (imgPath,modelLips);
				}

				layerCategory = Item(Int32.Parse (dress [1]), dress[0].ToLower());
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					modelLips.transform.localPosition = getCoord (fileName);
					modelLips.transform.localScale = getScale (fileName);
				}
			}
			resource.ClearSprite();
		}
		#endregion

		// The accessory category is read before the zero check. The hijab dress flag from the
		// dress step decides how head and body accessories are handled.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Accessory);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] access = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			print(access[0]+"JDJJDJDJJDJD::::"+access[1]);
			layerCategory = Item(Int32.Parse (access [1]), access[0].ToLower());
			if (!Int32.Parse (access [1]).Equals (0)) 
			{   
				if (layerCategory == "headaccessory") {
					// With a hijab dress, a head accessory is loaded onto the hijab renderer but
					// all four accessory renderers stay off. The step at the end of the method
					// then clears these sprites.
					if(IsHijabDressApplied){
						accessoryHijabSprite.enabled =  false;
						accessoryFaceSprite.enabled =  false;
						accessorySprite.enabled =  false;
						accessoryBodySprite.enabled =  false;
						if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
						{
							accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryHijabSprite);
						}
					}
					else{
						IsHijabApplied=false;
						accessoryHijabSprite.enabled =  false;
						accessoryFaceSprite.enabled =  true;
						accessorySprite.enabled =  false;
						accessoryBodySprite.enabled =  false;
						if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
						{
							accessoryFaceSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryFaceSprite);
						}
					}
				} else if (layerCategory == "bodyaccessory") {
					if(IsHijabDressApplied){
						accessoryHijabSprite.enabled =  false;
						accessoryFaceSprite.enabled =  false;
						accessorySprite.enabled =  false;
						accessoryBodySprite.enabled =  false;
						if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
						{
							accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryHijabSprite);
						}
					}
					else{
						IsHijabApplied=false;
						accessoryFaceSprite.enabled =  false;
						accessorySprite.enabled =  false;
						accessoryHijabSprite.enabled =  false;
						accessoryBodySprite.enabled =  true;
						if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
						{
							accessoryBodySprite.sprite = ResourceLoader.Load(imgPath);
						}
						else
						{
							accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryBodySprite);
						}
					}
				}
				else if (layerCategory == "hijab") {
					
					// Only a "hijab" category accessory sets IsHijabApplied; the other accessory
					// branches reset it to false.
					IsHijabApplied=true;
					accessoryHijabSprite.enabled = true;
					accessoryFaceSprite.enabled =  false;
					accessorySprite.enabled =  false;
					accessoryBodySprite.enabled =  false;
					if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
					{
						accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
					}
					else
					{
						accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryHijabSprite);
					}
				}
				else if(IsHijabDressApplied)
				{
					// Any other category with a hijab dress is shown on the hijab renderer. Its
					// sprite is still cleared at the end of the method because the dress flag is
					// set.
					IsHijabApplied=false;
					accessoryHijabSprite.enabled = true;
					accessoryFaceSprite.enabled =  false;
					accessorySprite.enabled =  false;
					accessoryBodySprite.enabled =  false;
					if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
					{
						accessoryHijabSprite.sprite = ResourceLoader.Load(imgPath);
					}

					else
					{
						accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessoryHijabSprite);
					}
				}
				else{
					// With no hijab dress, any uncategorised accessory goes on the general
					// accessory renderer.
					IsHijabApplied=false;
					accessoryFaceSprite.enabled =  false;
					accessoryHijabSprite.enabled =  false;
					accessorySprite.enabled =  true;
					accessoryBodySprite.enabled =  false;
					if(Int32.Parse(access[1]) <=RALVENIXGameConstants.accessoryCount)
					{
						accessorySprite.sprite = ResourceLoader.Load(imgPath);
					}
					else
					{
						accessorySprite.sprite = ResourceLoader.loadPersistantFile(imgPath,accessorySprite);
					}
				}
				print ("fileName Dress:::::::::::::::" + fileName);
				// The same coordinates go to all four accessory renderers, whichever one is
				// enabled.
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					accessoryHijabSprite.transform.localPosition = getCoord (fileName);
					accessoryHijabSprite.transform.localScale = getScale (fileName);
					accessoryFaceSprite.transform.localPosition = getCoord (fileName);
					accessoryFaceSprite.transform.localScale = getScale (fileName);
					accessorySprite.transform.localPosition = getCoord (fileName);
					accessorySprite.transform.localScale = getScale (fileName);
					accessoryBodySprite.transform.localPosition = getCoord (fileName);
					accessoryBodySprite.transform.localScale = getScale (fileName);
				}
				resource.ClearSprite();
			}
		
		}
		// A nonzero beach item hides both inner layers whether or not its sprite loaded.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Beach);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] beach = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			print(beach[0]+"JDJJDJDJJDJD::::"+beach[1]);
			if (!Int32.Parse (beach [1]).Equals (0)) 
			{   
				if (Int32.Parse (beach [1]) <= RALVENIXGameConstants.beachCount) {
					beachSprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					beachSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, beachSprite);
				}
				layerCategory = Item(Int32.Parse (beach [1]), beach[0].ToLower()); 
				print ("fileName Dress:::::::::::::::" + fileName);
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					beachSprite.transform.localPosition = getCoord (fileName);
					beachSprite.transform.localScale = getScale (fileName);
				}
				inner_top.enabled =false;
				inner_bottom.enabled=false;
			}
			resource.ClearSprite();
		}
		// Jewellery is loaded and placed but kept disabled when either hijab flag is set, so it
		// reacts to both the dress and the accessory step.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Jewellery);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] jewelryAccessory = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (jewelryAccessory [1]).Equals (0)) 
			{   
				if(IsHijabApplied || IsHijabDressApplied)
				{
					jewellerySprite.enabled =  false;
				}
				else{
					jewellerySprite.enabled =  true;
				}

				if (Int32.Parse (jewelryAccessory [1]) <= RALVENIXGameConstants.jewelleryCount) {
					jewellerySprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					jewellerySprite.sprite = ResourceLoader.loadPersistantFile (imgPath, jewellerySprite);
				}
				layerCategory = Item(Int32.Parse (jewelryAccessory [1]), jewelryAccessory[0].ToLower()); 

				print ("fileName Dress:::::::::::::::" + fileName);
				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					// This writes the same values that getCoord and getScale return, inline.
					jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat,
						GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat,
						0);
					jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat,
						GameDatas.instance.dressCords[fileName]["scale"].AsFloat,
						1);
				}
			}
			resource.ClearSprite();
		}
		// The prop has no category lookup and no effect on other layers.
		imgPath = InGameScript.instance.myEvent.getPath (MyGame.Category.Prop);
		if (imgPath != null) 
		{
			string fileName = imgPath.Substring(imgPath.LastIndexOf("/") + 1);
			string[] prop = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!Int32.Parse (prop [1]).Equals (0)) 
			{   
				if (Int32.Parse (prop [1]) <= RALVENIXGameConstants.propCount) {
					propSprite.sprite = ResourceLoader.Load (imgPath);
				} else {
					propSprite.sprite = ResourceLoader.loadPersistantFile (imgPath, propSprite);
				}

				if (GameDatas.instance.dressCords [fileName] != null) 
				{
					propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat,
						GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat,
						0);
					propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat,
						GameDatas.instance.dressCords[fileName]["scale"].AsFloat,
	                    1);
				}
			}
			resource.ClearSprite();
		}
			
		// Either hijab flag hides both the chosen hair and the default hair. Otherwise the default
		// hair shows only when no hair sprite was loaded.
		if (IsHijabApplied || IsHijabDressApplied) {
			default_hair.enabled =  false;
			hairSprite.enabled =  false;
		} else {
			hairSprite.enabled =  true;
			if (hairSprite.sprite != null) {
				default_hair.enabled =  false;
			} else {
				default_hair.enabled =  true;
			}
		}
		// A hijab dress empties every accessory renderer's sprite, including the one loaded into
		// the hijab renderer above.
		if(IsHijabDressApplied)
		{
			accessorySprite.sprite = null;
			accessoryBodySprite.sprite = null;
			accessoryFaceSprite.sprite = null;
			accessoryHijabSprite.sprite = null;

		}
	}

	/// <summary>
	/// Reads a PNG or JPG from disk into a new texture and wraps it in a sprite the size of the
	/// image with a centre pivot. It returns null when the file does not exist.
	/// </summary>
	public Sprite LoadPNG(string filePath) {
		Texture2D tex = null;
		if (System.IO.File.Exists(filePath))
		{
			byte[] fileData = System.IO.File.ReadAllBytes(filePath);
			// The 2×2 size is only a starting size; LoadImage resizes the texture to the image's
			// dimensions.
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData);
		}
		// The Unity object bool conversion is false only when no texture was created, which here
		// means the file was missing.
		if (tex)    
			return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));

		return null;
	}

	/// <summary>
	/// Records the finished round and switches to the score scene. The player's score is passed on
	/// and totalled out of 10, so 87 adds 8.7.
	/// </summary>
	public void ShowEndScreen()
	{
		// The participation count goes up only when the event's isCracked flag is false. The other
		// counters below always change.
		if(!InGameScript.instance.myEvent.isCracked)
			RALVENIXGameConstants.EventsParticipated++;
		// Both events are reset to their defaults after the score is recorded, before the scene
		// changes.
		InGameScript.instance.myEvent.levelComplete(GameDatas.instance.myCurrentScore/10f);
		RALVENIXGameConstants.totalMultiplayerScore +=(GameDatas.instance.myCurrentScore/10f);

		RALVENIXGameConstants.MultiplayerLevelsPlayed++;
		InGameScript.instance.myEvent.setBackToDefault();
		InGameScript.instance.botEvent.setBackToDefault();
		// A tie counts as a win, matching the effect placement in setEffectPosition.
		if (GameDatas.instance.myCurrentScore >= GameDatas.instance.botScore) 
		{
			RALVENIXGameConstants.TotalMultiplayerWin++;
		}
		// The scene change is the last step, after all counters are updated.
		GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");
	}

	/// <summary>
	/// Flips the expanded buy panel. The flag starts true, so the first call hides it.
	/// </summary>
	public void ToggleBuyButton(){
		isButtonExpanded = !isButtonExpanded;
		buytButtonExpanded.SetActive (isButtonExpanded);
	}

    /// <summary>
    /// Tracks ToggleBuyButton only; the SetActive calls in Awake and PlayTimer do not update it.
    /// </summary>
    bool isButtonExpanded = true;
}
