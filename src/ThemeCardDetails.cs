/*
 * Shows a theme card as locked or unlocked, depending on whether its themeNumber is in the saved
 * "ThemeOrder" list. Unlocked cards show stars earned out of 25; locked cards show their cost.
 * Start calls itself again every two seconds so the card follows new unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeCardDetails : MonoBehaviour {

	public string themeName;
	public int themeNumber;
	/// <summary>
	/// 1-based position used to index GameData.costProgression.
	/// </summary>
	public int originalSequence;
	public Text theme;
	public Text unlockCost;
	public Text lockCost;
	public GameObject unlockCard;
	public GameObject unlockImage;
	public GameObject girlMasker;
	
	// Use this for initialization
	void Start () {


		bool alreadyUnlocked = false;

		int[] unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
		for (int j = 0; j < unlockedStuff.Length; j++)
		{
			if(themeNumber == unlockedStuff[j])
			{
				alreadyUnlocked=true;
			}
		}


		if(alreadyUnlocked)
		{
			int stars=0;
			// Adds five star entries keyed "Stars"+themeNumber+i for i from 1 to 5, each worth up
			// to 5. For example, theme 3 reads Stars31 through Stars35, giving a score out of 25.
			for (int i =1; i<6; i++)
			{
				stars+= PlayerPrefs.GetInt("Stars"+themeNumber+i);
			}
			unlockCard.SetActive(true);
			unlockCost.text = stars + "/25";
			if(unlockImage != null)
			unlockImage.SetActive(false);
			
			if(girlMasker != null)
			{
				girlMasker.GetComponent<Image>().enabled = false;
				girlMasker.GetComponent<Mask>().enabled = false;
			}
		}
		else
		{
			unlockCard.SetActive(false);
			// originalSequence 1 reads the first cost entry.
			lockCost.text = "For "+ GameData.costProgression[originalSequence-1];
			if(girlMasker != null)
			{
				girlMasker.GetComponent<Image>().enabled = true;
				girlMasker.GetComponent<Mask>().enabled = true;		
			}
			
			if(unlockImage != null)
			unlockImage.SetActive(true);
		}
		// Re-runs Start every two seconds while the card exists, so the card updates after a
		// purchase or a rating without being rebuilt.
		Invoke("Start", 2f);
	}
}
