/*
 * Static wrappers over saved preferences for one-time flags, locks by score, started levels and
 * coin unlocks. Each flag treats a stored 0 or an unset key as its default, and the matching
 * setter writes 1. The first-run flags and coin unlocks use P31Prefs, while the other flags use
 * PlayerPrefs.
 */
using UnityEngine;
using Prime31;

public class UserPrefs {

	static string firstRun = "FirstRun";
	static string firstStyleDiary = "FirstStyleDiary";
	static string levelTrack = "MyLevelStart-";


	public UserPrefs() {
		
	}

	public static bool isFirstRun() {
		
		if (P31Prefs.getInt(firstRun,0) == 0) {			
			return true;
		} else {					
			return false;
		}
		
	}

	/// <summary>
	/// Appends "-IAP" to the first-run key, so this flag is tracked separately from isFirstRun.
	/// </summary>
	public static bool isIAPFirstRun() {
		
		if (P31Prefs.getInt(firstRun+"-IAP",0) == 0) {			
			return true;
		} else {					
			return false;
		}
		
	}

	public static void setIAPFirstRun() {
		P31Prefs.setInt(firstRun+"-IAP",1);
			
	}


	public static void setFirstRunFalse() {
		P31Prefs.setInt(firstRun,1);
		
	}

	public static bool isFirstStyleDiary() {
		if (PlayerPrefs.GetInt(firstStyleDiary,0)==0) {
			
			return true;
		} else {
			
			return false;
		}
	}

	
	public static void setFirstStyleDiaryFalse() {
		PlayerPrefs.SetInt(firstStyleDiary,1);
	}


	public static bool isFirstDatabase() {
		if (PlayerPrefs.GetInt("isFirstDatabase",0)==0) {

			return true;
		} else {

			return false;
		}
	}


	public static void setFirstDatabaseFalse() {
		PlayerPrefs.SetInt("isFirstDatabase",1);
	}


	/// <summary>
	/// Builds one key per score value; for example, score 50 reads "locked-score-50". An unset key
	/// counts as locked.
	/// </summary>
	public static bool isLocked(int score) {
		
		if (PlayerPrefs.GetInt("locked-score-"+score,0)==0) {
			return true;
		} else {
			return false;
		}
	}

	public static void setUnlocked(int score) {
		PlayerPrefs.SetInt("locked-score-"+score,1);
	}

	public static void clearAll() {
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Unlike the first-run checks, an unset key here means false.
	/// </summary>
	public static bool isLevelStarted(int level) {

		if(PlayerPrefs.GetInt(levelTrack+level,0)==0){
			return false;
		} else {
			return true;
		}

	}

	public static void setLevelWasStarted(int level) {

		PlayerPrefs.SetInt(levelTrack+level,1);
	}

	/// <summary>
	/// Uses the item id string itself as the preference key.
	/// </summary>
	public static bool isItemUnlockedByCoin(string itemID) {
		return P31Prefs.getBool(itemID);
	}
}
