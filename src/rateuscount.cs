/*
 * Counts calls in the ratecounter preference and calls EventHandler.ShowRateUsPopUp once the
 * stored count has reached 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class rateuscount : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public static void ShowRateUsPopUps()
    {
  
        // A missing key reads as 0, so the first two calls only increment; the third and later
        // calls show the popup and leave the count at 2.
        if (PlayerPrefs.GetInt("ratecounter") >= 2)
        {
            EventHandler.ShowRateUsPopUp();
            print("showing app rater");
        }
        else
        {
            PlayerPrefs.SetInt("ratecounter", PlayerPrefs.GetInt("ratecounter")+1);
        }
        Debug.Log("Rate Counter " + PlayerPrefs.GetInt("ratecounter"));

    }


}
