/*
 * Keeps the coin balance in PlayerPrefs under "Coins", starting from "InitialCoins" or 500 when
 * neither is set. Transact spends coins and adds to a lifetime spending total that unlocks an
 * achievement.
 */
using UnityEngine;

public class CoinHandler : MonoBehaviour
{
	private static int coinCount;
    public CoinHandler()
    {

    }

	public static int CoinCount
	{
		get
		{
			// Each read reloads from PlayerPrefs, so the static field only mirrors the last value
			// read or written.
			coinCount = PlayerPrefs.GetInt("Coins",PlayerPrefs.GetInt("InitialCoins",500));
			return coinCount;
		}
		set
		{
			// A negative value is stored as 0.
			if(value>=0)
			{
				coinCount = value;
				PlayerPrefs.SetInt("Coins",coinCount);
			}
			else
			{
				coinCount = 0;
                PlayerPrefs.SetInt("Coins",coinCount);
			}
		}
	}
	
	public static bool Transact(int n)
	{
		// Example: with 300 coins, Transact(400) returns false and changes nothing, while
		// Transact(200) leaves 100.
		if(n > CoinCount)
			return false;

		PlayerPrefs.SetInt("CoinsSpent",PlayerPrefs.GetInt("CoinsSpent",0) + n);
        // Spending is counted before the deduction; the "Fashion Addict!" flag makes the
        // achievement report happen only once, when lifetime spending first reaches 10000.
        if (PlayerPrefs.GetInt("CoinsSpent") >= 10000 && PlayerPrefs.GetInt("Fashion Addict!",0) == 0)
		{
			PlayerPrefs.SetInt("Fashion Addict!",1);
            PlayServiceHelper.instance.reportAchivement("YOUR_ACHIEVEMENT_ID");
        }
		CoinCount -= n;
		
		return true;
	}
}
