using UnityEngine;

//This scripts handles Stars and the star achievement
public class StarHandler : MonoBehaviour
{
	//the star count variable
	static int starCount;
	private void Start () {
	}

	//The property returns how many stars you have, iterating for all levels and sub levels, 
	//gets the right prefs from memory.
	public static int StarCount
	{
		// Whatever is set here is overwritten by the next get, which always recounts from the
		// per-level keys.
		set { starCount = value; PlayerPrefs.SetInt("TotalStars",starCount); }
		
		get
		{
			// Stars are summed over 10 levels with 5 sub-levels each, using keys like "Stars34"; a
			// key never saved reads as 0.
			starCount = 0;
			for(int i = 1; i <= 10 ; ++i){
				for(int j = 1; j <= 5; ++j){
					starCount += PlayerPrefs.GetInt("Stars"+i.ToString()+j.ToString());
				}
			}

			// The achievement is reported once at 150 or more stars, and the "Fashion Genius!"
			// pref stops it from being sent on every later read.
			if(starCount >=150 && PlayerPrefs. GetInt("Fashion Genius!") == 0){
                PlayerPrefs.SetInt("Fashion Genius!", 1);
                PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_PLACEHOLDER");
			}

			PlayerPrefs.SetInt("TotalStars",starCount);
			return starCount;
		}
	}




}
