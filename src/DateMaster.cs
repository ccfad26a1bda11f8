using System;
using System.Collections;
using UnityEngine;

public class DateMaster : MonoBehaviour
{
	static DateMaster _instance;
	// Seconds left on each special offer, one per PromotionsManager.UpsellSequence entry.
	public static double[] specialOfferSeconds = new double[6];

	public static DateMaster instance
	{
		get
		{
			if (_instance == null)
				new GameObject("DateMaster").AddComponent<DateMaster>();
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// "installDay" and "lastSavedDateString" hold DateTime.ToBinary text.
	DateTime SavedDate(string key)
	{
		long binary;
		if (long.TryParse(PlayerPrefs.GetString(key), out binary))
			return DateTime.FromBinary(binary);
		return DateTime.Now;
	}

	// Whole days since the install day; 0 on the install day.
	public int returnDays()
	{
		return (DateTime.Now.Date - SavedDate("installDay").Date).Days;
	}

	// The install day counted from 1.
	public int returnInstallationDay()
	{
		return returnDays() + 1;
	}

	// Days since the last saved play day: 0 same day, 1 the next day.
	public int ConsecutiveDays()
	{
		return (DateTime.Now.Date - SavedDate("lastSavedDateString").Date).Days;
	}

	// Sets each upsell offer's seconds left from its "offer_end_time" (kept in
	// PromotionsManager.offerEndTime) and counts the offers still running.
	public IEnumerator InitializeDate()
	{
		if (PromotionsManager.UpsellSequence == null)
			yield break;
		PromotionsManager.runningOffer = 0;
		for (int i = 1; i <= PromotionsManager.UpsellSequence.Count && i <= specialOfferSeconds.Length; i++)
		{
			DateTime end;
			if (DateTime.TryParse(PromotionsManager.UpsellSequence[i.ToString()]["offer_end_time"], out end))
				PromotionsManager.offerEndTime[i - 1] = end;
			specialOfferSeconds[i - 1] = Math.Max(0, (PromotionsManager.offerEndTime[i - 1] - DateTime.Now).TotalSeconds);
			if (specialOfferSeconds[i - 1] > 0)
				PromotionsManager.runningOffer++;
		}
		PromotionsManager.TimerUpdated = true;
	}
}
