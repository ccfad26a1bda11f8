/*
 * Drives the startup scene. Awake sets the frame rate from device memory and prepares ByteBuffer,
 * and UpdateProgress fills a slider until it reaches 100, then loads the Intro scene. Start
 * records session and user-property analytics, tracks a consecutive-day streak through a date
 * stored in PlayerPrefs, initializes game data and starts the looping title music. The class also
 * subscribes to notification events and logs which stored notification line opened the app, and
 * quits the application when its alert-button handler runs.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PreloaderScript : MonoBehaviour
{
	public bool isSignInCalled = false;

    public Slider progressBar;

	public static PreloaderScript instance;

	public void UpdateProgress(float percent)
	{
		// Adds to the bar rather than setting it, so callers pass increments: four calls of 25
		// reach 100. Each call made at or above 100 while still in the Preloader scene schedules
		// another LoadIntro one second later.
		progressBar.value += percent;
		if (Mathf.CeilToInt(progressBar.value) >= 100
		    && SceneManager.GetActiveScene().name == MyGame.GameScenes.Preloader.ToString())
		{
			Invoke("LoadIntro", 1f);
		}
	}

	void Awake()
	{
		instance = this;

		// systemMemorySize is in megabytes, so devices reporting more than 1280 MB target 60 fps
		// and the rest target 45.
		if (SystemInfo.systemMemorySize > 1280f) {
			Application.targetFrameRate = 60;
		} else {
			Application.targetFrameRate = 45;
		}
						
		ByteBuffer.SetSize (85);
		ByteBuffer.Initialize ();

		Debug.Log("Application.persistentDataPath:::::" + Application.persistentDataPath);
	}

	public void UpdateProgressBar(string response){
		Debug.Log("UpdateProgressBar:::::::::::::" + response);
	}

	void OnEnable()
	{
		Prime31.EtceteraAndroid.checkForNotifications();
		Prime31.EtceteraAndroidManager.notificationReceivedEvent += OnNotificationReceived;
	}

	public void OnNotificationReceived(string extras)
	{
		// Each known extras value maps to one of three stored notification lines for the same
		// analytics event, and any other value is ignored.
		if (extras == "dataForGA1") {
			GAHelper.LogEvent ("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine1, 1L);
		} else if (extras == "dataForGA2") {
			GAHelper.LogEvent ("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine2, 1L);
		} else if (extras == "dataForGA3") {
			GAHelper.LogEvent ("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine3, 1L);
		}
	}

	public void alertButtonClickedEvent( string buttonName )
	{
		Application.Quit();
	}

	// Use this for initialization
	void Start()
	{
		// Incremented before anything reports it, so every value logged below already includes the
		// current session.
		RALVENIXGameConstants.sessionCount++;

		// The network check only runs for users flagged as having seen the grace-play prompt, and
		// the event is logged only when the network is available.
		if (PlayerPrefs.GetInt ("GRACEPLAY_SHOWN") == 1) {
			if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
			{
				GAHelper.LogFireBaseEvent("graceplay_popup", "internet_on", "1");
			}
		}

		GAHelper.LogFireBaseEvent("app_open");
		GAHelper.LogFireBaseEvent("session_count", "Count", RALVENIXGameConstants.sessionCount);
		GAHelper.UserProperty("session_count", RALVENIXGameConstants.sessionCount);

		if (RALVENIXGameConstants.IAP_VIEW_COUNT > 0)
		{
			GAHelper.UserProperty("IAP_viewed", 1);
		}

		if (PlayerPrefs.GetInt("IAP_clicked") == 1)
		{
			GAHelper.UserProperty("intent_iap", 1);
		}
		else{
			GAHelper.UserProperty("intent_iap", 0);
		}		

		GAHelper.LogEvent("Sessions", "Count", RALVENIXGameConstants.sessionCount.ToString(), 1L);

		// Seeds the stored date with today on first run, as a DateTime.ToBinary string, so the
		// streak check below has a value to compare against.
		if (!PlayerPrefs.HasKey("lastSavedDateString")) {
			PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.ToBinary().ToString());
		}

		// A gap of exactly one day extends the streak and stores today; a longer gap reports the
		// old streak as days since last play, then resets it to zero and stores today.
		if (DateMaster.instance.ConsecutiveDays() == 1) {
			RALVENIXGameConstants.ConsecutiveDay += 1;
			GAHelper.UserProperty("consec_days_played", RALVENIXGameConstants.ConsecutiveDay);
			if (PlayerPrefs.GetString ("lastSavedDateString") != DateTime.Now.Date.ToBinary ().ToString ()) {
				PlayerPrefs.SetString ("lastSavedDateString", DateTime.Now.Date.ToBinary ().ToString ());
			}
		} else if (DateMaster.instance.ConsecutiveDays () > 1) {
			GAHelper.UserProperty("days_since_lastplay", RALVENIXGameConstants.ConsecutiveDay);
			RALVENIXGameConstants.ConsecutiveDay = 0;
			PlayerPrefs.SetString ("lastSavedDateString", DateTime.Now.Date.ToBinary ().ToString ());
		}

		if(RALVENIXGameConstants.multiPlayerUnlocked)
		{
			GAHelper.UserProperty("unlock_style_event", 1);
		}
		else
		{
			GAHelper.UserProperty("unlock_style_event", 0);
		}

		if(RALVENIXGameConstants.votingUnlocked)
		{
			GAHelper.UserProperty("unlock_voting", 1);
		}
		else
		{
			GAHelper.UserProperty("unlock_voting", 0);
		}

		RALVENIXGameConstants.EventTriggered = true;

		// Game data is updated and its database initialized before the title sound starts.
		GameDatas.instance.handleFlashUpdateScenario();
		GameDatas.instance.initializeDB();
		// Looping is set on the shared AudioSource before the title track plays, so the track
		// repeats.
		SoundManager.Instance.GetComponent<AudioSource>().loop = true; //Title Sound
		SoundManager.PlaySound(GameSounds.title);
		// The title sound is started first and then muted when the saved setting is off.
		if (!RALVENIXGameConstants.isSoundOn) {
			SoundManager.ToggleSound(false);
		}
	}

	public void LoadIntro()
	{
		// Loads asynchronously by scene name; UpdateProgress invokes it one second after the bar
		// completes.
		SceneManager.LoadSceneAsync ("Intro");
	}
}
