/*
 * Keeps one persistent instance that loads remote configuration and promo images at startup. Start
 * launches fetchDynamicYoyo, then requests GameData.requestURL itself and copies ad, coin, energy,
 * unlock, cost and level-time values from the JSON into GameData, MoPubHelper, InventoryHandler
 * and PlayerPrefs or PlayerPrefsX. It then downloads three more-games images in turn and finally
 * runs checkNextUnlockableTheme. fetchDynamicYoyo requests the same URL separately, downloads each
 * in-game promo whose image URL changed, and writes a PNG file plus PlayerPrefs entries that
 * YoyoHeadImage reads by index. FixedUpdate advances the MoPub interstitial timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using static MiniJSON;
using System;

public class YoyoImageCache : MonoBehaviour {

	public static WWW wwwUrl;

	/// <summary>
	/// Reset to false in every Awake and set true in Start once the wwwUrl wait finishes.
	/// </summary>
	public static bool bUrlLoad;
	/// <summary>
	/// Each flag is set once its more-games image request finishes.
	/// </summary>
	public static bool image1loaded, image2loaded, image3loaded;

	/// <summary>
	/// clickURL is filled by YoyoHeadImage from PlayerPrefs; yoyoImageURL is set here to the URL of
	/// a promo image that failed to download.
	/// </summary>
	public static string clickURL, yoyoImageURL;
	public static WWW image1,image2,image3;

	public static string clickURL1 , clickURL2 , clickURL3 ;
	public static string campaignName1 , campaignName2 , campaignName3 ;

	/// <summary>
	/// The instance kept alive across scenes; later copies destroy themselves in Awake.
	/// </summary>
	public static YoyoImageCache yoyo;  

	public RawImage yoyoImage;
	/// <summary>
	/// Set true when a promo image is saved or an entry is unchanged; YoyoHeadImage only shows a
	/// promo when this is true.
	/// </summary>
	public static bool yoyoLoaded;

	/// <summary>
	/// Holds at most one PNG at a time, because it is cleared before each add.
	/// </summary>
	private Dictionary<int,byte[]> savedYoYos = new Dictionary<int, byte[]>();

	/// <summary>
	/// Default coin amounts, overwritten slot by slot from the purchase section and saved as
	/// PurchaseVal.
	/// </summary>
	public static int[] PurchaseVal = new int[]{1000, 3000, 7000, 15000};


	void Awake()
	{
		bUrlLoad = false;
		if (yoyo == null)
		{
			DontDestroyOnLoad(gameObject);
			yoyo = this;
		}
		else if (yoyo != this)
		{
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// Accumulates Time.deltaTime each fixed step; inside FixedUpdate that value is the fixed
	/// timestep.
	/// </summary>
	public void FixedUpdate()
	{
		MoPubHelper.interstitialTimeCount += Time.deltaTime;
	}

	public IEnumerator Start()
	{
		DontDestroyOnLoad (gameObject);
		print ("fetchDynamicYoycallllllllllllllo:::::::::");
		// Runs alongside the code below, which issues its own request to the same URL.
		StartCoroutine ("fetchDynamicYoyo");

		WWW req = new WWW (GameData.requestURL);
		yield return req;
		// On a request error nothing is parsed, so the static values keep whatever they held
		// before.
		if (req.error == null)
		{
			Dictionary<string, object> reqData = Json.Deserialize (req.text) as Dictionary<string, object>;
			Dictionary<string, object> result = reqData["result"] as Dictionary<string, object>;

			// The null test covers a JSON null; an absent key throws from the dictionary indexer
			// and ends this coroutine. A non-numeric value makes TryParse write 0.
			if (result != null && result ["interstitial_freq"] != null)
				int.TryParse (result ["interstitial_freq"].ToString().Trim(), out GameData.interstitFreq);

			if (result != null && result ["interstitial_timer"] != null)
				int.TryParse (result ["interstitial_timer"].ToString().Trim(), out MoPubHelper.interstitialTimer);
			
			Debug.Log ("MoPubHelper.interstitialTimer::***********: " + MoPubHelper.interstitialTimer.ToString ());
			Debug.Log ("GameData.interstitFreq:*********************" + GameData.interstitFreq.ToString ());

			// The rest of the parsing waits on wwwUrl before bUrlLoad is set.
			yield return wwwUrl;

			bUrlLoad = true;
			Dictionary<string, object> extras = result["extras"] as Dictionary<string, object> ;

			// int.Parse throws on a non-numeric value, ending the coroutine with only the values
			// above this line applied.
			PlayerPrefs.SetInt ("InitialCoins",int.Parse(extras ["initial_coins"].ToString()));

			if (extras != null && extras ["rateus_coin"] != null)
				int.TryParse (extras ["rateus_coin"].ToString().Trim(), out GameData.rateus_coins);

			// The parsed value is mirrored into a second GameData field; the same pattern follows
			// for remove-ads coins and the energy timer.
			GameData.rate_us_coins = GameData.rateus_coins;

			if (extras != null && extras ["remove_ads"] != null)
				int.TryParse (extras ["remove_ads"].ToString().Trim(), out GameData.removeads_coin);

			GameData.remove_ads_coin = GameData.removeads_coin;				
			Debug.Log ("remove ads coins:" + GameData.remove_ads_coin);

			if (extras != null && extras ["energy_refill_time"] != null)
				int.TryParse (extras ["energy_refill_time"].ToString().Trim(), out GameData.energyInterval);

			GameData.energy_timer_value = GameData.energyInterval;


			// Sub-dictionaries are keyed by number strings starting at "1".
			Dictionary<string,object> multipliers = extras ["coin_multiplier"] as Dictionary<string,object>;
			PlayerPrefs.SetInt ("LowMultiplier", int.Parse(multipliers ["1"].ToString()));
			PlayerPrefs.SetInt ("HighMultiplier", int.Parse(multipliers ["2"].ToString()));

			Dictionary<string,object> starCosts = extras ["unlock_cost"] as Dictionary<string,object>;
			// Ten costs keyed "1" to "10" are stored in order, so array index i holds key i + 1.
			PlayerPrefsX.SetIntArray ("UnlockCosts",new int[]{int.Parse(starCosts ["1"].ToString())
				, int.Parse(starCosts ["2"].ToString())
				, int.Parse(starCosts ["3"].ToString())
				, int.Parse(starCosts ["4"].ToString())
				, int.Parse(starCosts ["5"].ToString())
				, int.Parse(starCosts ["6"].ToString())
				, int.Parse(starCosts ["7"].ToString())
				, int.Parse(starCosts ["8"].ToString())
				, int.Parse(starCosts ["9"].ToString())
				, int.Parse(starCosts ["10"].ToString())});
			GameData.costProgression = InventoryHandler.UnlockCosts;


			Dictionary<string,object> fasionShowCost = extras["fashion_show_cost"] as Dictionary<string,object>;
			PlayerPrefsX.SetIntArray ("fashionshowcost",new int[]{int.Parse(fasionShowCost ["1"].ToString())
				, int.Parse(fasionShowCost ["2"].ToString())
				, int.Parse(fasionShowCost ["3"].ToString())
				, int.Parse(fasionShowCost ["4"].ToString())
				, int.Parse(fasionShowCost ["5"].ToString())
				, int.Parse(fasionShowCost ["6"].ToString())
				, int.Parse(fasionShowCost ["7"].ToString())
				, int.Parse(fasionShowCost ["8"].ToString())
				, int.Parse(fasionShowCost ["9"].ToString())
				, int.Parse(fasionShowCost ["10"].ToString())});

			Dictionary<string,object> fashion_show_energyrefill = extras ["theme_end_refill"] as Dictionary<string,object>;
			// Seven refill values keyed "1" to "7"; the theme energy costs below have the same
			// shape.
			PlayerPrefsX.SetIntArray ("fashionshowenergy",new int[]{int.Parse(fashion_show_energyrefill ["1"].ToString())
				, int.Parse(fashion_show_energyrefill ["2"].ToString())
				, int.Parse(fashion_show_energyrefill ["3"].ToString())
				, int.Parse(fashion_show_energyrefill ["4"].ToString())
				, int.Parse(fashion_show_energyrefill ["5"].ToString())
				, int.Parse(fashion_show_energyrefill ["6"].ToString())
				, int.Parse(fashion_show_energyrefill ["7"].ToString())});

			Dictionary<string,object> themeEnergy = extras["theme_energy_cost"] as Dictionary<string,object>;
			PlayerPrefsX.SetIntArray ("ThemeEnergyCost", new int[]{int.Parse(themeEnergy ["1"].ToString())
				, int.Parse(themeEnergy ["2"].ToString())
				, int.Parse(themeEnergy ["3"].ToString())
				, int.Parse(themeEnergy ["4"].ToString())
				, int.Parse(themeEnergy ["5"].ToString())
				, int.Parse(themeEnergy ["6"].ToString())
				, int.Parse(themeEnergy ["7"].ToString())});
			LevelData.energyCosts = InventoryHandler.ThemeEnergyCost;

			Dictionary<string,object> energyPowerup = extras ["cost_energy_powerup"] as Dictionary<string, object>;
			PlayerPrefs.SetInt ("Energy1Price", int.Parse(energyPowerup ["1"].ToString()));
			PlayerPrefs.SetInt ("Energy2Price", int.Parse(energyPowerup ["2"].ToString()));

			Dictionary<string,object> timePowerup = extras ["cost_time_powerup"] as Dictionary<string, object>;
			PlayerPrefs.SetInt ("Time1Price", int.Parse(timePowerup ["1"].ToString()));
			PlayerPrefs.SetInt ("Time2Price", int.Parse(timePowerup ["2"].ToString()));

			PlayerPrefs.SetInt ("ColorCost", int.Parse(extras ["cost_color"].ToString()));

			Dictionary<string,object> levelTimings = extras ["level_time"] as Dictionary<string, object>;
			// Level times are keyed "1" to "30"; key "1" lands in timings[0], and a missing key
			// throws.
			int[] timings = new int[30];
			for (int i = 1; i <= 30; i++) {
				timings [i - 1] = int.Parse (levelTimings [i.ToString ()].ToString ());
			}
			InventoryHandler.LevelTime = timings;


			Dictionary<string,object> images = result["more_games"] as Dictionary<string,object> ;

			Debug.Log("images*************************************************" + images);
			Dictionary<string,object> image_1 = images["one"] as Dictionary<string,object>;
			// The three images download one after another, each yield waiting for the previous
			// request to finish.
			image1 = new WWW (image_1 ["image_url"].ToString());
			yield return image1;
			image1loaded = true;
			clickURL1 = image_1["click_url"].ToString();
			campaignName1 = image_1["campaign"].ToString();
			Debug.Log("Image name" + campaignName1);

			Dictionary<string,object> image_2 = images["two"] as Dictionary<string,object>;
			image2 = new WWW (image_2 ["image_url"].ToString());
			yield return image2;
			image2loaded = true;
			clickURL2 = image_2["click_url"].ToString();
			campaignName2 = image_2["campaign"].ToString();

			Dictionary<string,object> image_3 = images["three"] as Dictionary<string,object>;
			image3 = new WWW (image_3 ["image_url"].ToString());
			yield return image3;
			image3loaded = true;
			clickURL3 = image_3["click_url"].ToString();
			campaignName3 = image_3["campaign"].ToString();

			// Each purchase slot is overwritten only when its entry is not null; a non-numeric
			// entry writes 0 into that slot.
			Dictionary<string,object> coin = extras["purchase"] as Dictionary<string,object> ;

			if (extras != null && coin ["1"] != null)
				int.TryParse (coin ["1"].ToString().Trim(), out PurchaseVal[0]);

			if (extras != null && coin ["2"] != null)
				int.TryParse (coin ["2"].ToString().Trim(), out PurchaseVal[1]);

			if (extras != null && coin ["3"] != null)
				int.TryParse (coin ["3"].ToString().Trim(), out PurchaseVal[2]);

			if (extras != null && coin ["4"] != null)
				int.TryParse (coin ["4"].ToString().Trim(), out PurchaseVal[3]);
			
			// The whole array is saved, with defaults kept for any skipped slot.
			PlayerPrefsX.SetIntArray ("PurchaseVal", PurchaseVal);

			if (extras != null && extras ["showUnlockPopup"] != null)
				int.TryParse (extras ["showUnlockPopup"].ToString().Trim(), out GameData.showUnlockPopup);

			// Reached only when every step above succeeded, after the unlock costs were stored.
			checkNextUnlockableTheme ();
		}
	}

	IEnumerator fetchDynamicYoyo()
	{
		// Waits one frame at a time until Unity's cache system is ready before requesting.
		while (!Caching.ready)
		{
			yield return null;
		}
		WWW req = new WWW (GameData.requestURL);
		yield return req;
		Debug.Log("fetchDynamicYoyo(((((((((((((((((((((((((((((((((((((((((((((((");
		if (req.error == null)
		{
			Debug.Log("INSIDE     fetchDynamicYoyo");

			Dictionary<string, object> reqData = Json.Deserialize (req.text) as Dictionary<string, object>;
			Dictionary<string, object> result = reqData["result"] as Dictionary<string, object>;
			// Promo entries are keyed "1" upward but stored by zero-based slot: entry "1" becomes
			// yoyo_image_url0 and yoyoImg_0.yoyo.
			Dictionary<string, object> yoyo = result["ingame_multi_promo"] as Dictionary<string, object>;
			if (yoyo != null)
			{
				for (int i = 0; i < yoyo.Count; i++)
				{
					Dictionary<string,object> yoyo_ = yoyo[(i+1) + ""] as Dictionary<string,object>;

					// A slot is downloaded only when its stored image URL differs from the
					// server's, so unchanged promos are not fetched again.
					if ( yoyo_!= null && PlayerPrefs.GetString("yoyo_image_url" + i ) != yoyo_["image_url"].ToString())
					{
						Debug.Log("No error " + i);
						Debug.Log("Image URL: "+yoyo_["image_url"].ToString());
						Debug.Log("Click URL : "+yoyo_["click_url"].ToString());

						WWW www_yoyoImage = new WWW(yoyo_["image_url"].ToString());
						yield return www_yoyoImage;

						// The click URL is also requested and waited on, but only the image result
						// is checked below.
						WWW www_yoyoClickurl = new WWW(yoyo_["click_url"].ToString());
						yield return www_yoyoClickurl;

						// On failure the slot's PlayerPrefs stay as they were, so the next run
						// retries it; yoyoImageURL records the failed URL.
						if ( !string.IsNullOrEmpty( www_yoyoImage.error ) )
						{
							Debug.Log("www_yoyoImage error: " + www_yoyoImage.error);
							yoyoImageURL = www_yoyoImage.url;
							yield return null;
						}
						else
						{
							yoyoLoaded = true;

							// yoyoCount is the total number of server entries, which YoyoHeadImage
							// uses to wrap its index.
							PlayerPrefs.SetInt("yoyoCount" , yoyo.Count);
							PlayerPrefs.SetString("yoyo_image_url"+i, yoyo_["image_url"].ToString());
							PlayerPrefs.SetString("yoyo_click_url"+i, yoyo_["click_url"].ToString());
							PlayerPrefs.SetString("yoyo_campaign"+i, yoyo_["campaign"].ToString());

							savedYoYos.Clear();

							// The downloaded texture is re-encoded as PNG whatever format the
							// server sent.
							savedYoYos.Add (i, www_yoyoImage.texture.EncodeToPNG ());

							File.WriteAllBytes (Application.persistentDataPath + "/yoyoImg_" + i + ".yoyo", savedYoYos[i]);
						}
					}
					else
					{
						yoyoLoaded = true;
						Debug.Log("No new YOYO available");
					}
				}
			}
		}
	}

	void checkNextUnlockableTheme()
	{
		// The stored list of unlocked themes; its length picks both the cost and the next theme
		// below.
		var unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder", 1, 1);
		print("InventoryHandler.UnlockCosts:" + InventoryHandler.UnlockCosts);
		Debug.Log("checkNextUnlockableTheme********************************:" + unlockedStuff.Length);
		print ("FTAAAAAAAAAAAAAAA:" + PlayerPrefs.GetInt("TotalStars"));
		Debug.Log("******************************************************************" + StarHandler.StarCount);
		print(InventoryHandler.UnlockCosts[unlockedStuff.Length - 1]);
		// A zero cost at the current index ends the check without unlocking anything.
		if(InventoryHandler.UnlockCosts[unlockedStuff.Length - 1]==0)
		{
			return;
		}

		print ("InventoryHandler.UnlockCosts [unlockedStuff.Length - 1]:::::" + 
			InventoryHandler.UnlockCosts [unlockedStuff.Length - 1]);


		// At most one theme unlocks per call: with 2 themes unlocked, TotalStars is compared with
		// UnlockCosts[1], and themeUnlockFlow[1] is the candidate.
		if (unlockedStuff.Length < 10 && PlayerPrefs.GetInt("TotalStars") >= InventoryHandler.UnlockCosts[unlockedStuff.Length - 1])
		{
			print("JJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJ");
			var itemToUnlock = GameData.themeUnlockFlow[unlockedStuff.Length - 1];
			var alreadyExists = false;
			// Skips the append when the next theme is already in the list.
			for (var i = 0; i < unlockedStuff.Length; i++)
			{
				if (itemToUnlock == unlockedStuff[i])
				{
					alreadyExists = true;
				}
			}
			if (!alreadyExists)
			{
				var newUnlockedStuff = new int[unlockedStuff.Length + 1];
				for (int i = 0; i < unlockedStuff.Length; i++)
				{
					newUnlockedStuff[i] = unlockedStuff[i];
				}
				newUnlockedStuff[newUnlockedStuff.Length - 1] = itemToUnlock;

				PlayerPrefsX.SetIntArray("ThemeOrder", newUnlockedStuff);
				unlockedStuff = newUnlockedStuff;
			}


			// On reaching ten unlocked themes, five achievements are reported, each guarded by its
			// own PlayerPrefs flag; the other four are checked only when the Fashion Universe flag
			// is first set.
			if(unlockedStuff.Length==10 && PlayerPrefs.GetInt("Fashion Universe!" , 0) == 0)
			{
				PlayerPrefs.SetInt("Fashion Universe!" , 1);
				PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_FASHION_UNIVERSE");
				if(PlayerPrefs.GetInt("Rapid-Fire Fashion!" , 0) == 0)
				{
					PlayerPrefs.SetInt("Rapid-Fire Fashion!" , 1);
					PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_RAPID_FIRE_FASHION");
				}
				if(PlayerPrefs.GetInt("All the Advantages!" , 0) == 0)
				{
					PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_ALL_THE_ADVANTAGES");
					PlayerPrefs.SetInt("All the Advantages!" , 1);
				}
				if(PlayerPrefs.GetInt("Choice Couture!" , 0) == 0)
				{
					PlayerPrefs.SetInt("Choice Couture!" , 1);
					PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_CHOICE_COUTURE");
				}
				if(PlayerPrefs.GetInt("Style Whizkid!" , 0) == 0)
				{
					PlayServiceHelper.instance.reportAchivement("ACHIEVEMENT_ID_STYLE_WHIZKID");
					PlayerPrefs.SetInt("Style Whizkid!" , 1);
				}
			}
		}
	}
}
