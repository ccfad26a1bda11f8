/*
 * Keeps a corrected clock for a timed reward. It fetches the current time from a world clock web
 * API, stores the difference from the device clock, and advances the corrected time every second.
 * Start runs InitializeTimer, which waits for InitializeDate, compares the corrected time with the
 * last claim time saved in PlayerPrefs, and then raises onInitialize, whose handler here sets the
 * reward flag. Losing focus forces a new fetch on the next focus or tick, and ResetTimer records a
 * claim.
 */
using System;
using System.Collections;
using UnityEngine;
using Prime31;
using NiobiumStudios;
using System.Globalization;

public class RewardSystem : MonoBehaviour
{
	public WorldClock worldClock;
	public string errorMessage;
	public bool isErrorConnect;
	public DateTime now;
	int connectrionRetries;

	public delegate void OnInitialize(bool error = false, string errorMessage = "");

	public static OnInitialize onInitialize;
	public bool isInitialized;
	private bool _rewardAvailable;
	/// <summary>
	/// Setting true also tells RewardInterface, when it exists, that rewards can be unlocked by
	/// video; setting false leaves that flag alone.
	/// </summary>
	public bool isRewardAvailable{
		get{
			return _rewardAvailable;
		}
		set{
			if(value){
				if(RewardInterface.instance)
					RewardInterface.instance.isRewardsUnlockablebyVideo = true;
			}
			_rewardAvailable = value;
		}
	}

	public bool isRewardAvailablebyVideo{
		get{
			return Prime31.P31Prefs.getBool("isRewardAvailablebyVideo");
		}

		set{
			Prime31.P31Prefs.setBool("isRewardAvailablebyVideo", value);
		}
	}

	[Header("Time Settings")]
	public string worldClockUrl = "http://worldclockapi.com/api/json/est/now";
	public string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
	public bool useWorldClockApi = true;
	public int maxRetries = 3;


	public static RewardSystem instance;

	public DateTime lastRewardTime;
	public TimeSpan GlobalTimeOffset;
	const string LAST_REWARD_TIME = "LastRewardTime";
	const string FMT = "O";

	public IEnumerator InitializeDate()
	{
		if (useWorldClockApi)
		{
			WWW www = new WWW(worldClockUrl);
			// Polls once per frame until the request finishes.
			while (!www.isDone)
			{
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				// Each retry reruns the whole coroutine and waits for it; the counter is a field
				// that is only incremented, so maxRetries bounds retries across all calls
				// together.
				if (connectrionRetries < maxRetries)
				{
					connectrionRetries++;
					Debug.LogError("Error Loading World Clock. Retrying connection " + connectrionRetries);
					yield return StartCoroutine(InitializeDate());
				}
				else
				{
					isErrorConnect = true;
					Debug.LogError("Error Loading World Clock:" + www.error);
					errorMessage = www.error;
				}
			}
			else
			{
				string json = www.text;
				try {
					worldClock = JsonUtility.FromJson<WorldClock> (json);	
					string ct = worldClock.currentDateTime;
					// The format has only hours and minutes, so the device clock's seconds are
					// added to fill them in; the stored offset then maps any later DateTime.Now to
					// corrected time.
					now = DateTime.ParseExact (ct, worldClockFMT, CultureInfo.InvariantCulture);
					now = now.AddSeconds (DateTime.Now.Second);
					GlobalTimeOffset = now - DateTime.Now;
					isInitialized = true;
				} catch (Exception e) {
					isErrorConnect = true;
					Debug.LogError("Error Parsing World Clock:" + e.Message);
					errorMessage = e.Message;
				}
	
			}
		}
		else
		{
			GlobalTimeOffset = TimeSpan.Zero;
			now = DateTime.Now;
			isInitialized = true;
		}
	}

	public bool isActualTimeSet;
	/// <summary>
	/// this is what updates the time stamp
	/// </summary>
	public void UpdateNowTime(){		
		// The first call after startup or refocus starts a fresh fetch; later calls, made every
		// second by InvokeRepeating, just add the stored offset to the device clock.
		if(!isActualTimeSet){
			StartCoroutine(InitializeDate());
			isActualTimeSet = true;
		}else{
			now = (DateTime.Now + GlobalTimeOffset);
		}
	}

	IEnumerator InitializeTimer()
	{		
		yield return StartCoroutine(InitializeDate());

		if (isErrorConnect)
		{
			onInitialize(true, errorMessage);
		}
		else
		{
			// Seconds are dropped before the comparison with the last claim time.
			now = now.AddSeconds(-now.Second);
			CheckifRewardsAvailable();
			onInitialize(false);
		}
	}

	void OnEnable()
	{
		onInitialize += OnInitialized;
	}

	void OnDisable()
	{
		onInitialize -= OnInitialized;
	}

	float hours;
	private void OnInitialized(bool error = false, string errorMessage = "")
	{
		if (error)
		{
		}
		else
		{
			// hours is set by CheckifRewardsAvailable, which InitializeTimer runs just before
			// raising this callback.
			if(hours >= RALVENIXGameConstants.RewardIntervalTime){
				isRewardAvailable = true;
			}
		}
	}

	public void ResetTimer()
	{
		StartCoroutine(InitializeDate());
		var date = now;
		string str = date.ToString("O");
		// The claim time is saved in round-trip "O" format, so GetRemainingTime and
		// CheckifRewardsAvailable can parse it back with the same pattern.
		PlayerPrefs.SetString("LastRewardTime", str);
		isRewardAvailablebyVideo = false;
		ScoreHandlerScript.instance.handleRewardCollected ();
	}

	public TimeSpan GetRemainingTime()
	{
		TimeSpan resetTime = TimeSpan.FromHours(RALVENIXGameConstants.RewardIntervalTime);
		string date = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

		if (!string.IsNullOrEmpty(date))
		{
			lastRewardTime = DateTime.ParseExact(date, "O", CultureInfo.InvariantCulture);
			TimeSpan timeDiff = now - lastRewardTime;
			// The result goes negative once the interval has passed: if RewardIntervalTime is 24
			// and the last claim was 30 hours ago, it returns -6 hours.
			return resetTime - timeDiff;
		}

		// With no saved claim, the full interval is returned.
		return resetTime;
	}

	void OnApplicationFocus(bool hasFocus)
	{
		if(!hasFocus){
			isActualTimeSet = false;
		}else{
			UpdateNowTime();
		}
	}

	public void CheckifRewardsAvailable(){
		string date = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

		if (!string.IsNullOrEmpty(date))
		{
			lastRewardTime = DateTime.ParseExact(date, "O", CultureInfo.InvariantCulture);

			TimeSpan timeDiff = now - lastRewardTime;
			// Taking the absolute value means a saved claim time in the future also counts as
			// elapsed hours.
			hours = (float)Math.Abs (timeDiff.TotalHours);

			if(hours >= RALVENIXGameConstants.RewardIntervalTime){
				isRewardAvailable = true;
			}else{
				isRewardAvailable = false;
			}
		}
		else
		{
			// With no claim ever saved, the reward is available at once.
			isRewardAvailable = true;
		}
	}

	#region mono
	void Awake()
	{
		if (instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		StartCoroutine(InitializeTimer());
		// Ticks start one second after Start and repeat every second, keeping now current between
		// fetches.
		InvokeRepeating("UpdateNowTime", 1, 1);
	}
	#endregion
}
