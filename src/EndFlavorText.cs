/*
 * Fills the level-end screen. On a win it shows the flavor object for the star count, adds an
 * extra one on some levels, and calls the rate-us prompt. It always picks a random localized lose
 * message, chosen by whether energy or time was declined. It also swaps in the speed-bonus sprite
 * every fifth level and refreshes the coin label every 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndFlavorText : MonoBehaviour {

	public LevelUI lui;

	public Text loseText;
	
	public Text coinText;

	public Image winText;
	public Image timeBonusImg;
	public Sprite speedBonus;

	public GameObject[] winFlavor;
	
	void Start ()
	{
				if(!lui.levelLost){
				// starCount must be at least 1, because the index used is starCount - 1.
				winFlavor[lui.starCount - 1].SetActive(true);
				// Levels divisible by 3 or 5 (for example 3, 5, 6, 9 and 10) show the extra flavor
				// at index 5.
				if((LevelData.levelNumber%3 ==0)||(LevelData.levelNumber%5 ==0))
				{
					// Not shown for the tag challenge themes.
					if(LevelData.themeNumber != 7 && LevelData.themeNumber != 8 && LevelData.themeNumber != 9 && LevelData.themeNumber != 10)
					{
					winFlavor[5].SetActive(true);
					}
				}

				winText.preserveAspect = true;
		rateuscount.ShowRateUsPopUps();
			}
		 // The integer Random.Range excludes its upper bound, so Range(0,2) picks index 0 or 1 and
		 // Range(0,3) picks 0 to 2.
		 if(LevelUI.wasEnergyDeclined)
			 loseText.GetComponent<TextLocalize>().key = new string[] {"LEVEL_FAILED_TRY_ENERGY","LEVEL_FAILED_TRY_POWERUP"}[Random.Range(0,2)];
		else if(LevelUI.wasTimeDeclined)
		 loseText.GetComponent<TextLocalize>().key = new string[] {"LEVEL_FAILED_TRY_TIME","LEVEL_FAILED_TRY_POWERUP"}[Random.Range(0,2)];
		else
			 loseText.GetComponent<TextLocalize>().key = new string[] {"LEVEL_FAILED_PERFORMANCE_1","LEVEL_FAILED_PERFORMANCE_2","LEVEL_FAILED_PERFORMANCE_3"}[Random.Range(0,3)];

		// Time bonus.
		if(LevelData.levelNumber%5==0)
		{
			timeBonusImg.sprite = speedBonus;
		}

		// The first refresh comes after 2 seconds and then repeats every 2 seconds, so coin
		// changes made after the screen opens still show up.
		InvokeRepeating("EndCoinUpdate",2f,2f);
	}

	void EndCoinUpdate()
	{
		coinText.text = CoinHandler.CoinCount.ToString();
	}
}
