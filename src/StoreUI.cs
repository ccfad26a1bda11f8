/*
 * Runs the in-game store screen. On start it fills the price and coin labels from the shared price
 * tables and hides options already bought. When the store is opened from theme selection, it also
 * shows the rate-to-unlock offer for the next theme in the unlock order. Coin-priced items go
 * through CoinHandler.Transact and add to InventoryHandler counts at once. Real-money items go
 * through BuyItemGeneric, whose IAP callback calls the static PurchaseCompleted; that sets the
 * static gottaUpdateCoins flag, which Update on the live store instance turns into refreshed
 * labels and a sound. Popups and panels play an exit animation and are hidden or destroyed after a
 * short real-time wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class StoreUI : MonoBehaviour
{

public string themeName=string.Empty;
	//selected panel
	private string[] flurryPanelNames = new string[4]{"Coins","Powerup","Deals","Colour Consumable"}; 
	/// <summary>
	/// Static, so the open tab survives the store being destroyed and reopened; ChangePanel
	/// compares against it to skip a tap on the tab already shown.
	/// </summary>
	static private int currentPanel = 0;
	/// <summary>
	/// Set in Start from the unlock order and read later by incentivisedrating, which appends this
	/// theme number to the saved order.
	/// </summary>
	private static int currentThemeNum;

	/// <summary>
	/// Cleared while a panel transition runs and set again by ClosePanel, so only one tab switch
	/// animates at a time.
	/// </summary>
	private bool canChange = true;

	public  GameObject removeAdsBtn;
	public  GameObject removeAdsBtn1;
	public  GameObject adsPopup;
	public  GameObject unlockAllBtn;

	public  GameObject ratePanel;
	public  GameObject unlockAll;
	public  Text[] prices;
	public Text[] prices2;
	public Text[] purchase;
	public Animator[] activeButtons;
	public GameObject[] panels;

	/// <summary>
	/// Flags written by the purchase paths: slot 0 on any completed real-money purchase, slot 1 on
	/// a powerup tap, slot 2 on a colour tap.
	/// </summary>
	public static int[] allAdvantages;

	public static string[] DynamicPrices;
	public static int[] DynamicCoins;

    public GameObject[] themeMandate;
	void Start () 
	{
		// Both tables are read by index: slot i of prices, prices2 and purchase shows entry i, so
		// none of those arrays may be longer than these tables.
		DynamicPrices = GameData.DynamicPrices;
		DynamicCoins = YoyoImageCache.PurchaseVal;
		// Counts store openings; the count is later sent in the analytics property strings built
		// by the purchase methods.
		PlayerPrefs.SetInt("Store Accessed",PlayerPrefs.GetInt("Store Accessed",0)+1);
		for(int i=0;i<DynamicPrices.Length;i++)
		{
			Debug.Log("Price: "+DynamicPrices[i]);
		}
		GAHelper.LogEvent("Open Store","Source",GameData.storeSource,1);
		if(PlayerPrefs.GetInt("AdsRemoved",0)==1)
		{
			removeAdsBtn.SetActive(false);
			removeAdsBtn1.SetActive(false);
		}
		coinText.text = CoinHandler.CoinCount.ToString();

		for(int i=0;i<prices.Length;i++)
		{
			if(prices[i] != null)
			{
				prices[i].text=DynamicPrices[i];
			}
		}
		for(int i=0;i<prices2.Length;i++)
		{
			if(prices2[i] != null)
			{
				prices2[i].text=DynamicPrices[i];
			}
		}
		for(int i=0;i<purchase.Length;i++)
		{
			if(purchase[i] != null)
			{
				purchase[i].text=DynamicCoins[i].ToString() + " COINS";
				Debug.Log ("purchase [i].text:" + purchase [i].text);
			}
		}

		if(PlayerPrefs.GetInt("GotAll",0)==1)
		{
			unlockAllBtn.GetComponent<Button>().interactable=false;
		}
		isPurchasing = false;
		//code for rate us thanks panel

		if(rateUs_coins != null)
		rateUs_coins.text = GameData.rate_us_coins + " COINS";

		// GameObject.Find returns only active objects, so this stays null unless the theme
		// selection screen is showing; DestroyStore relies on that.
		themeselection = GameObject.Find("Theme Selection UI");

		disableAfterreview();
		
        removeads.text = GameData.remove_ads_coin.ToString();

        if (GameData.storeSource == "Theme Selection")
        {
            ratePanel.SetActive(true);
            // The number of themes already unlocked is the index of the next theme in
            // GameData.themeUnlockFlow. For example, two saved entries give currentThemeNum =
            // themeUnlockFlow[2].
            int[] unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder", 1, 1);
            Debug.Log("unlockedStuff:::****::" + unlockedStuff.Length);
            currentThemeNum = GameData.themeUnlockFlow[unlockedStuff.Length];
            Debug.Log("currentThemeNum::::::::::::::::::::::::::" + currentThemeNum);

                // Theme numbers 2 to 6 map to mandate slots 5 down to 1, while 7, 8 and 9 share
                // slot 6 and differ only in the name. Any other number shows no mandate and leaves
                // themeName empty.
                switch (currentThemeNum)
                {
                    case 2:
                        themeMandate[5].SetActive(true);
                        themeName = GameData.themeNames[5];
                        break;
                    case 3:
                        themeMandate[4].SetActive(true);
                        themeName = GameData.themeNames[4];
                        break;
                    case 4:
                        themeMandate[3].SetActive(true);
                        themeName = GameData.themeNames[3];
                        break;
                    case 5:
                        themeMandate[2].SetActive(true);
                        themeName = GameData.themeNames[2];
                        break;
                    case 6:
                        themeMandate[1].SetActive(true);
                        themeName = GameData.themeNames[1];
                        break;
                    case 7:
                        themeMandate[6].SetActive(true);
                        themeName = GameData.themeNames[6];
                        break;
                    case 8:
                        themeMandate[6].SetActive(true);
                        themeName = GameData.themeNames[7];
                        break;
                    case 9:
                        themeMandate[6].SetActive(true);
                        themeName = GameData.themeNames[8];
                        break;
                }

                GAHelper.LogEvent("Rate to Unlock - Popup", "Theme Name", themeName, 1);
                // The rate-to-unlock panel replaces the unlock-all offer when coming from theme
                // selection; the else branch shows the reverse pairing.
                unlockAll.SetActive(false);
        }
        else
        {
            ratePanel.SetActive(false);
            unlockAll.SetActive(true);
        }

	}
	

	/// <summary>
	/// Hides the first two scroll panels. This runs on every store open and again after the player
	/// rates.
	/// </summary>
	private void disableAfterreview()
	{
		scrollpanels[0].SetActive(false);
		scrollpanels[1].SetActive(false);
	}



	public Text rateUs_coins;

	public GameObject[] scrollpanels;
	private GameObject themeselection;
	/// <summary>
	/// n is 1-based (packs 1 to 4) and is shifted to the 0-based purchase slot that BuyItemGeneric
	/// and DynamicCoins use.
	/// </summary>
	public void BuyCoins(int n )
	{
		
		string userid=string.Empty;
		// Builds a readable property string and then appends a '#'-joined copy after " ALL ". For
		// example, 10 plays, 4 wins, 6 losses, 2 store visits and 3 sessions give "10#4#6#2#3#",
		// with the empty user id at the end.
		string param = "Gameplays " + PlayerPrefs.GetInt("Gameplays",0) + " Win Plays " + PlayerPrefs.GetInt("Win Plays",0) +
			" Lose Plays " + PlayerPrefs.GetInt("Lose Plays",0) + " Store Accessed " + PlayerPrefs.GetInt("Store Accessed",0) +
			" Session Count "+ PlayerPrefs.GetInt("Session Count",0) + " UserID "+userid;

		string param1=  PlayerPrefs.GetInt("Gameplays",0) + "#" + PlayerPrefs.GetInt("Win Plays",0) +"#" + PlayerPrefs.GetInt("Lose Plays",0) +
			"#" + PlayerPrefs.GetInt("Store Accessed",0)+ "#" + PlayerPrefs.GetInt("Session Count",0) +"#" + userid ;
		param += " ALL " + param1;

		string[] packNames = new string[4]{"Coins - Pack 1","Coins - Pack 2","Coins - Pack 3","Coins - Pack 4"};

		GAHelper.LogEvent("Get " + packNames[n-1],"Properties",param,1);

		if(EventHandler.NetworkAvailable(true))
		{
			BuyItemGeneric(n-1);
		}
		// Runs right after the purchase request is issued, so it shows the balance from before the
		// purchase; the credited coins reach the label later, through gottaUpdateCoins in Update.
		coinText.text = CoinHandler.CoinCount.ToString();
	}

	public void BuyPowerups(int n)
	{
		string[] packNames = new string[4]{"5 Timer","10 Timer","5 Energy Refill","10 Energy Refill"};

		GAHelper.LogEvent("Get Pack of " + packNames[n-1],"Tap");

		// Set on every tap, before and whatever the outcome of the coin transaction.
		allAdvantages[1] = 1;
		// Items are credited only when Transact returns true. Cases 1 and 3 cost 50 coins for 5
		// items; cases 2 and 4 cost 100 coins for 10.
		switch(n)
		{
		case 1:
			if(CoinHandler.Transact(50))
			InventoryHandler.TimeBoosterCount+=5;
			break;
		case 2:
			if(CoinHandler.Transact(100))
			InventoryHandler.TimeBoosterCount+=10;
			break;
		case 3:
			if(CoinHandler.Transact(50))
			InventoryHandler.EnergyBoosterCount+=5;
			break;
		case 4:
			if(CoinHandler.Transact(100))
			InventoryHandler.EnergyBoosterCount+=10;
			break;
		}

		coinText.text = CoinHandler.CoinCount.ToString();
	}

	public void BuyColor(int n)
	{
		// The logged pack size is n*5, so pack 1 logs 5 and pack 2 logs 10, matching what the
		// cases below credit.
		GAHelper.LogEvent("Get Color Consumable - Pack of " + (n*5),"Tap");
		allAdvantages[2] = 1;
		switch(n)
		{
		case 1:
			if(CoinHandler.Transact(50))
			InventoryHandler.ColorBoosterCount+=5;
			break;
		case 2:
			if(CoinHandler.Transact(100))
			InventoryHandler.ColorBoosterCount+=10;
			break;
		}
		coinText.text = CoinHandler.CoinCount.ToString();
	}

	public void BuyBundle(int n)
	{
		GAHelper.LogEvent("Get Bundle " + n,"Tap");
		print("******************************************Get Bundle "+n);
		// Bundle 1 costs 200 coins for five of each booster. Bundle 2 costs 950 for all themes
		// plus energy and time. Bundle 3 costs 1000 for all themes plus all three boosters.
		switch(n)
		{
		case 1:
			if(CoinHandler.Transact(200))
			{
			InventoryHandler.ColorBoosterCount += 5;
			InventoryHandler.EnergyBoosterCount+=5;
			InventoryHandler.TimeBoosterCount+=5;
			}


			break;
		case 2:
			if(CoinHandler.Transact(950))
			{
				UnlockThemes();	
				InventoryHandler.EnergyBoosterCount+=5;
				InventoryHandler.TimeBoosterCount+=5;
		}
			break;
		case 3:
			if(CoinHandler.Transact(1000))
			{
			UnlockThemes();
			InventoryHandler.ColorBoosterCount += 5 ;
			InventoryHandler.EnergyBoosterCount+=5;
			InventoryHandler.TimeBoosterCount+=5;
		}
			break;
		}
		
		coinText.text = CoinHandler.CoinCount.ToString();
	}

	public void FREE()
	{
		// Adds 7000 coins with no transaction or purchase check.
		CoinHandler.CoinCount+=7000;
		coinText.text = CoinHandler.CoinCount.ToString();
	}

	/// <summary>
	/// Marks every theme unlocked by saving the full themeUnlockFlow as the unlock order, and sets
	/// the "Fashion Universe!" flag.
	/// </summary>
	public static void UnlockThemes()
	{
		int[] unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
		
		PlayerPrefsX.SetIntArray("ThemeOrder",GameData.themeUnlockFlow);
		
		unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
		
		PlayerPrefs.SetInt("Fashion Universe!",1);
	}


	/// <summary>
	/// n is the 0-based purchase slot. Slots 0 to 3 are consumable coin packs. Slots above 3 (4
	/// remove ads, 5 get all, 6 colours) are bought as non-consumables. Both callbacks show an
	/// alert on failure and hand success to PurchaseCompleted.
	/// </summary>
	public static void BuyItemGeneric(int n)
	{
		print("BuyItemGeneric::::"+n);
		isRestoring = false;
		if(n > 3)
		{
			print("BuyItemGeneric((((((((((((((((((((((((((((");
			IAP.purchaseNonconsumableProduct(GameData.purchaseIDs[n], (bool didSucceed, string error) => 
			{
				if(!didSucceed) 
				{
					Debug.Log("purchase error: " + error);
					EtceteraAndroid.showAlert("Purchase Failed!","Please try again later.","OK");
				} 
				else
				{
					PurchaseCompleted(n);
				}

			});
		}
		else
		{
			IAP.purchaseConsumableProduct(GameData.purchaseIDs[n], (bool didSucceed, string error) =>
			{
				if(!didSucceed) 
				{
					Debug.Log("purchase error: " + error);
						EtceteraAndroid.showAlert("Purchase Failed!","Please try again later.","OK");
				} 
				else
				{
					Debug.Log("enter in purchase completed event of of non consumable "+isRestoring);
					PurchaseCompleted(n);
				}

			});
		}
		// Updates the live store's label only if a "Store UI" object is active at the moment the
		// request is issued.
		if(GameObject.Find("Store UI"))
		{
			GameObject.Find("Store UI").GetComponent<StoreUI>().coinText.text = CoinHandler.CoinCount.ToString();

		}

	}
	/// <summary>
	/// Static because it runs inside the IAP callback. It credits the item for slot n, logs it,
	/// raises gottaUpdateCoins, and then reloads the ThemeSelection scene.
	/// </summary>
	private static void PurchaseCompleted(int n)
		{
		//building user data
		allAdvantages[0] = 1;
		string userid=string.Empty;
		string param = "Gameplays " + PlayerPrefs.GetInt("Gameplays",0) + " Win Plays " + PlayerPrefs.GetInt("Win Plays",0) +
			" Lose Plays " + PlayerPrefs.GetInt("Lose Plays",0) + " Store Accessed " + PlayerPrefs.GetInt("Store Accessed",0) +
			" Session Count "+ PlayerPrefs.GetInt("Session Count",0) + " UserID "+userid;

		string param1=  PlayerPrefs.GetInt("Gameplays",0) + "#" + PlayerPrefs.GetInt("Win Plays",0) +"#" + PlayerPrefs.GetInt("Lose Plays",0) +
			"#" + PlayerPrefs.GetInt("Store Accessed",0)+ "#" + PlayerPrefs.GetInt("Session Count",0) +"#" + userid ;
		param += " ALL " + param1;


		switch(n)
		{
		case 0:
			Debug.Log("completed with 1000 adding");
				GAHelper.LogEvent("Buy Coins - Pack 1","Properties",param,1);
			// Coin packs credit DynamicCoins[n], the same amount Start printed on the matching
			// purchase label.
			CoinHandler.CoinCount+=DynamicCoins[n];
			break;
			case 1:
				GAHelper.LogEvent("Buy Coins - Pack 2","Properties",param,1);
				CoinHandler.CoinCount+=DynamicCoins[n];
				break;
			case 2:
				GAHelper.LogEvent("Buy Coins - Pack 3","Properties",param,1);
				CoinHandler.CoinCount+=DynamicCoins[n];
				
				break;
			case 3:
				GAHelper.LogEvent("Buy Coins - Pack 4","Properties",param,1);
				CoinHandler.CoinCount+=DynamicCoins[n];
				
				break;
			case 4:
				PlayerPrefs.SetInt("AdsRemoved",1);
				GAHelper.LogEvent("Buy Remove Ad using $0.99","Properties",param,1);

			// The banner id depends on the device type; the same choice appears wherever the store
			// shows or hides the banner.
			string bannerAdID = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;
			
			MoPubHelper.hideBanner (bannerAdID);
			MoPubHelper.BannerDestroy (bannerAdID);
				break;
			case 5:
				GAHelper.LogEvent("Buy - Get All","Properties",param,1);

				PlayerPrefs.SetInt("AdsRemoved",1);
				PlayerPrefs.SetInt("GotAll",1);

			string bannerAdID1 = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;
			
			MoPubHelper.BannerDestroy (bannerAdID1);

				// The get-all pack removes ads, grants 5000 coins and 30 of each booster, and
				// unlocks every theme through UnlockThemes.
				CoinHandler.CoinCount+=5000;
				InventoryHandler.ColorBoosterCount+=30;
				InventoryHandler.TimeBoosterCount+=30;
				InventoryHandler.EnergyBoosterCount+=30;

				UnlockThemes();
				break;
		case 6:
			GAHelper.LogEvent("Buy Colors","Tap");
				PlayerPrefs.SetInt("UnlockedColors",1);
				break;
		}


			// Picked up by Update on a store instance, which refreshes the labels and plays the
			// success sound.
			gottaUpdateCoins = true;
			Application.LoadLevel("ThemeSelection");
		}

	public void RestorePurchases () 
	{
	}

	void OnRestorePurchasesFailed( string errMessage )
	{
	}

	void OnRestorePurchasesComplete()
	{
		Debug.Log("Store Kit : Restoring complete1");
	}


	public void purchaseGetAll()
	{
	if(EventHandler.NetworkAvailable(true))
		{
			GAHelper.LogEvent("Get - Get All","Tap");					

			if(GameData.isBillingSupported)
			{
				// Slot 5 is the get-all product in BuyItemGeneric's numbering.
				BuyItemGeneric(5);
			}
			else
			{
				EtceteraAndroid.showAlert("NO ACCOUNT CONFIGURED","PLEASE LOGIN INTO YOUR GOOGLE ACCOUNT AND TRY AGAIN LATER.","OK");
			}
		}
	}
	// Code For Get All


	public void GetAll()
	{
		GAHelper.LogEvent("Open - Get All","Tap");					

        unlockAll.SetActive(true);
			string bannerAdID = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

			MoPubHelper.hideBanner (bannerAdID);


        // Starts checking 2 seconds after opening and then every 5 seconds, so the button greys
        // out once GotAll is saved. Unity stops the repeat when this object is destroyed.
        InvokeRepeating("checkGetAllBtn", 2f, 5f);
    }

    public void checkGetAllBtn()
    {
		if(PlayerPrefs.GetInt("GotAll",0)==1)
		{
        	unlockAllBtn.GetComponent<Button>().interactable = false;
		}

		// Hides the theme selection screen's locked popup on each check; it needs an active "Theme
		// Selection UI" object to be found.
		GameObject.Find("Theme Selection UI").GetComponent<ThemeSelection>().ThemeLockedPopup.SetActive(false);

    }	

	public void openPanel(GameObject panel)
	{
		panel.SetActive(true);
		GAHelper.LogEvent("Get Remove Ad","Tap");					
	}
	// Code For Remove Ads
	public void RemoveAdsWithCoins()
	{
		// Ads are removed only if Transact takes GameData.remove_ads_coin coins; the popup closes
		// either way.
		if(CoinHandler.Transact(GameData.remove_ads_coin))
		{
			GAHelper.LogEvent("Buy Remove Ad using Ingame currency","Tap");					
			PlayerPrefs.SetInt("AdsRemoved",1);
			removeAdsBtn.SetActive(false);
			removeAdsBtn1.SetActive(false);
			ClosePopup(adsPopup);
			coinText.text = CoinHandler.CoinCount.ToString();
		}
			ClosePopup(adsPopup);
	}

	public void RemoveAdsWithPurchase() {
		// When ads are already removed, no purchase starts and only the remove-ads buttons are
		// hidden. Both branches close the popup.
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 0) {
						if (EventHandler.NetworkAvailable (true)) {

				string userid=string.Empty;
				string param = "Gameplays " + PlayerPrefs.GetInt("Gameplays",0) + " Win Plays " + PlayerPrefs.GetInt("Win Plays",0) +
					" Lose Plays " + PlayerPrefs.GetInt("Lose Plays",0) + " Store Accessed " + PlayerPrefs.GetInt("Store Accessed",0) +
					" Session Count "+ PlayerPrefs.GetInt("Session Count",0) + " UserID "+userid;
				
				string param1=  PlayerPrefs.GetInt("Gameplays",0) + "#" + PlayerPrefs.GetInt("Win Plays",0) +"#" + PlayerPrefs.GetInt("Lose Plays",0) +
					"#" + PlayerPrefs.GetInt("Store Accessed",0)+ "#" + PlayerPrefs.GetInt("Session Count",0) +"#" + userid ;
				param += " ALL " + param1;
				
			GAHelper.LogEvent("Get Remove Ad using $0.99","Properties",param,1);

								// Slot 4 is the remove-ads product, bought as a non-consumable.
								BuyItemGeneric (4);

						ClosePopup (adsPopup);
				}
				} else {
						removeAdsBtn.SetActive(false);
						removeAdsBtn1.SetActive(false);
				}
		ClosePopup(adsPopup);
	}

	/// <summary>
	/// Code For Hit the OK Close Button
	/// </summary>
	/// <param name="popup">Popup.</param>
	public void ClosePopup(GameObject popup)
	{
		// The exit animation plays first, and closePopupLate deactivates the popup afterwards. The
		// banner is shown again only if ads were not removed.
		popup.GetComponent<Animator>().Play("StorePanelOut");
		StartCoroutine(closePopupLate(popup));
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 0) {

			string bannerAdID = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

			MoPubHelper.showBanner (bannerAdID);

				}
	}
	
	
	IEnumerator closePopupLate(GameObject popup)
	{
		// Waits on Time.realtimeSinceStartup, so the 0.4 second delay still passes when
		// Time.timeScale is zero.
		float pauseEndTime = Time.realtimeSinceStartup + 0.4f;
		
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		popup.SetActive(false);
	}


	public Text coinText;


	public Text removeads;
	/// <summary>
	/// Code For Exit the Store Panel
	/// </summary>
	public void ExitStore()
	{
		if(GameObject.Find("CoinBalance"))
		{
			GameObject.Find("CoinBalance").GetComponent<Text>().text = CoinHandler.CoinCount.ToString();
		}

		gameObject.GetComponent<Animator>().Play("StorePanelOut");
		// DestroyStore waits 0.3 seconds of real time so the exit animation can play before the
		// store object is destroyed.
		StartCoroutine("DestroyStore");
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {

			string bannerAdID = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

			MoPubHelper.hideBanner (bannerAdID);
		}
	}
	public void ExitStore1()
	{
		// Same as ExitStore apart from this analytics event, which records a skipped
		// rate-to-unlock offer.
		GAHelper.LogEvent("Rate to Unlock - Skip","Tap");

		if(GameObject.Find("CoinBalance"))
		{
			GameObject.Find("CoinBalance").GetComponent<Text>().text = CoinHandler.CoinCount.ToString();
		}

		gameObject.GetComponent<Animator>().Play("StorePanelOut");
		StartCoroutine("DestroyStore");
		if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {

			string bannerAdID = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

			MoPubHelper.hideBanner (bannerAdID);
		}
	}

	IEnumerator DestroyStore()
	{
		float pauseEndTime = Time.realtimeSinceStartup + 0.3f;
		
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		// If theme selection was showing when the store opened, the source is reset to "Theme
		// Selection", so the next store open shows the rate panel again.
		if(themeselection !=null && themeselection.gameObject.activeSelf)
		{
			GameData.storeSource = "Theme Selection";
			ThemeSelection.TapFrom = string.Empty;
		}
		Destroy(gameObject);
	}
	/// <summary>
	/// Code For CoinsPacks
	/// </summary>
	/// 
	public void BuyTimepacks()
	{
		// GetInt without a default reads 0 for a missing key, so the first call stores 5.
		PlayerPrefs.SetInt("Time", PlayerPrefs.GetInt("Time")+5);

	}
	public void BuyEnergy()
	{
		// Energy is capped at 10; for example, 8 becomes 10 rather than 13. The handler's count is
		// then read back from the saved value.
		PlayerPrefs.SetInt("Energy", Mathf.Clamp(PlayerPrefs.GetInt("Energy") + 5, 0,10));
		EnergyHandler.EnergyCount = PlayerPrefs.GetInt("Energy", 5);
	}
	//Code For Panel Change

	public void ChangePanel(int n)
	{
		if(n != currentPanel && canChange)
		{
			canChange = false;
			// n indexes flurryPanelNames, panels and activeButtons, so it must be 0 to 3.
			GAHelper.LogEvent("Open " + flurryPanelNames[n],"Tap");
			panels[n].SetActive(true);
			panels[n].GetComponent<Animator>().Play("StorePanelIn");
			// The old panel animates out while the new one animates in; ClosePanel deactivates the
			// old one and re-enables tab changes 0.3 seconds later.
			panels[currentPanel].GetComponent<Animator>().Play("StorePanelOut");
			StartCoroutine(ClosePanel(currentPanel));
			activeButtons[n].Play("FadeIn");
			activeButtons[currentPanel].Play("FadeOut");
			currentPanel = n;
		}
	}
	
	/// <summary>
	/// Gets the index of the outgoing panel, because currentPanel already points at the new one by
	/// the time this runs.
	/// </summary>
	public IEnumerator ClosePanel(int panel)
	{
		float pauseEndTime = Time.realtimeSinceStartup + 0.3f;
		
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		canChange = true;
		panels[panel].SetActive(false);
	}
	//Code For Rate us in Store
	public void RateUs()
	{
		EventHandler.RateUs();
	}
	//Coe for Updating Coins

	void Update()
	{

		// The flag is static, so a purchase completed anywhere is handled once here by the first
		// live store that sees it, which then clears it.
		if(gottaUpdateCoins)
		{
			if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {
				removeAdsBtn.SetActive(false);
				removeAdsBtn1.SetActive(false);
			}
			
			if(GameObject.Find("CoinBalanceCount"))
			{
				GameObject.Find("CoinBalanceCount").GetComponent<Text>().text = CoinHandler.CoinCount.ToString();
				
			}
			
			coinText.text = CoinHandler.CoinCount.ToString();

			AudioManager.PlayAudio(purchaseSuccessSound);
			gottaUpdateCoins = false;
		}
	}
	
	public AudioClip purchaseSuccessSound;

	private static bool isPurchasing;

	private static bool isRestoring;

	/// <summary>
	/// Shared by the static PurchaseCompleted and incentivisedrating, and consumed by Update.
	/// </summary>
	private static bool gottaUpdateCoins;



	//Code For Incentivised Rating 

	public void incentivisedrating(int coins)
	{

		if(EventHandler.NetworkAvailable(true))
		{
			GAHelper.LogEvent("Rate to Unlock - Rate","Theme Name",themeName,1);					

			GameData.rateAchSource = "Store";
			EventHandler.RateUs();
			PlayerPrefs.SetInt("freecoinsview",1);
			// Adds GameData.rate_us_coins on every call; the coins argument is not used to pick
			// the amount.
			CoinHandler.CoinCount += GameData.rate_us_coins;
			bool alreadyRated = false;

			int[] unlockedStuff = PlayerPrefsX.GetIntArray("ThemeOrder",1,1);
			// Checks whether the offered theme is already in the saved unlock order, so it is
			// never added twice.
			for (int j = 0; j < unlockedStuff.Length; j++)
			{
				if(currentThemeNum == unlockedStuff[j])
				{
					alreadyRated=true;
				}
			}//end of for loop


			if(!alreadyRated)
			{
				// Appends the theme to the end of the saved order. For example, [1,3] with
				// currentThemeNum 5 becomes [1,3,5], which also advances the next offer Start will
				// compute.
				int[] newUnlockedStuff = new int[unlockedStuff.Length + 1];
				
				for(int i = 0;i<unlockedStuff.Length;i++)
				{
					newUnlockedStuff[i] = unlockedStuff[i];
				}
				
				newUnlockedStuff[newUnlockedStuff.Length-1] = currentThemeNum;
				PlayerPrefsX.SetIntArray("ThemeOrder",newUnlockedStuff);
				unlockedStuff = newUnlockedStuff;
			}


			// Needs the theme selection screen to be active, because GameObject.Find does not see
			// inactive objects.
			GameObject.Find("Theme Selection UI").GetComponent<ThemeSelection>().freecoins.SetActive(false);

			disableAfterreview();
			
			gottaUpdateCoins = true;

		}

	}


	//Code for More Games

    public void MoreGames()
    {
        EventHandler.MoreGames();
    }

    //Code For Achievements

    public void Achievements()
    {
        EventHandler.Achievements();
    }
}
