/*
 * Runs an in-game coin store screen. On Start it fills pack amounts and prices from
 * RALVENIXGameConstants, selects the promoted upsell offer and may load a cached image for it, and
 * each frame it counts down that offer's timer in DateMaster.specialOfferSeconds. A purchase
 * begins in buyProduct or BuyNoAds, which store the product id in currentOfferId, send analytics
 * events and pass the id to UnityIAPManager. The result arrives in UpdateInventory, which switches
 * on that stored id, adds coins only for valid results and refreshes the coin readouts of any
 * other screens that are open. Removed ads are marked by removeAds plus GracePlay reaching 1000.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Several members are static (currentOffer, instance, offerSearchCount), and most balances and
/// flags live in RALVENIXGameConstants. Reopening the store therefore starts from the offer and
/// values left by the previous store, not from fresh defaults.
/// </summary>
public class Store : MonoBehaviour
{
	/// <summary>
	/// Coin amount labels, one per pack. setValues fills them and inserts a comma at a fixed
	/// position for each pack.
	/// </summary>
	public Text coinPack_1;
	public Text coinPack_2;
	public Text coinPack_3;
	public Text coinPack_4;
	public Text coinPack_5;
	public Text coinPack_6;
	public Text coinPack_7;
	/// <summary>
	/// Shows Special_Pack, the coin amount of whichever coin pack the current upsell promotes, as
	/// worked out by handleIAPPrize.
	/// </summary>
	public Text specialPack;
	/// <summary>
	/// Price labels, filled from fixed DynamicPrices slots in setValues. buyProduct and
	/// UpdateInventory read their text back as the iap_price analytics value, so setValues must run
	/// before any purchase for those values to be prices.
	/// </summary>
	public Text LocalizedCoinPack1;
	public Text LocalizedCoinPack2;
	public Text LocalizedCoinPack3;
	public Text LocalizedCoinPack4;
	public Text LocalizedCoinPack5;
	public Text LocalizedCoinPack6;
	public Text LocalizedCoinPack7;
	public Text LocalizedSpecialPack;
	/// <summary>
	/// Shows the unlock-all price, or a localized purchased text when unlockAllOutfits is set.
	/// </summary>
	public Text LocalizedPrizeUnlockAll;
	/// <summary>
	/// Shows the remove-ads price until MangeRemoveAds, or the unlockAllOutfits branch of
	/// setValues, writes a localized purchased text into it.
	/// </summary>
	public Text LocalizedPrizeRemoveAd;
	/// <summary>
	/// The store's own balance readout. Start, setCoinBalance and the end of every UpdateInventory
	/// call rewrite it from coinBalance.
	/// </summary>
	public Text coinText;
	/// <summary>
	/// Countdown for the current special offer. Update rewrites it every frame while that offer's
	/// timer is positive.
	/// </summary>
	public Text timerText;
	public Button unlockAll;
	/// <summary>
	/// MangeRemoveAds sets this button to non-interactable, so remove-ads cannot be tapped again on
	/// this screen once it has been granted.
	/// </summary>
	public Button removeAd;
	/// <summary>
	/// Display price of the special offer. buyProduct sets it only for product 10, and it is read
	/// only in that same case for the iap_price event.
	/// </summary>
	public string currentOfferCost;
	/// <summary>
	/// Product id of the purchase in progress. buyProduct and BuyNoAds write it before calling
	/// BuyProductID, and UpdateInventory dispatches on it. It must still hold the same id when the
	/// purchase result arrives, or the result is credited as a different product.
	/// </summary>
	public string currentOfferId;
	public RawImage storeRawImage;
	public static int offerSearchCount = 0;
	/// <summary>
	/// Start assigns this, so it refers to the most recently started store.
	/// </summary>
	public static Store instance;
	/// <summary>
	/// Analytics source name for this visit. setValues overwrites it for recognised storeAccessed
	/// values; with no match, the initializer or the last value set stands.
	/// </summary>
	public string FireBaseSource = "level_select";
	/// <summary>
	/// 1-based key of the promoted upsell. currentOffer - 1 indexes DateMaster.specialOfferSeconds,
	/// and currentOffer.ToString() keys PromotionsManager.UpsellSequence. Because it is static, it
	/// keeps its value across store openings until SelectRandomOffer replaces it.
	/// </summary>
	public static int currentOffer = 1;

	/// <summary>
	/// Each frame, subtracts the frame time from the current offer's remaining seconds and shows
	/// the result as whole days or as HH:MM:SS. For example, 3725 s shows 01:02:05, 90061 s shows 1
	/// Day and 200000 s shows 2 Days. Once the timer is zero or below, every frame clears the
	/// upsell flag and requests a shuffle.
	/// </summary>
	void Update()
	{
		// The seconds live in the shared DateMaster array. The countdown continues from wherever
		// an earlier store or another screen left it, and the decrement here is visible to them.
		if (DateMaster.specialOfferSeconds[currentOffer - 1] > 0)
		{
			// Time.deltaTime is scaled game time, so the countdown follows Time.timeScale rather
			// than wall-clock time.
			DateMaster.specialOfferSeconds[currentOffer - 1] -= Time.deltaTime;
			// TimeSpan.FromSeconds keeps the fraction, but Days, Hours, Minutes and Seconds are
			// whole components, so 59.9 s shows 00:00:59.
			TimeSpan t = TimeSpan.FromSeconds (DateMaster.specialOfferSeconds[currentOffer - 1]);
			string answer = string.Empty;
			// Above one day the hours and minutes are dropped and only the day count is shown,
			// with the singular word for exactly one day.
			if (t.Days > 0) {
				if (t.Days == 1)
					answer = t.Days + " Day";
				else
					answer = t.Days + " Days";
			} else {
				// The D2 format pads each part to two digits. Hours stay below 24 here because
				// whole days were handled above.
				answer = string.Format ("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
			}
			timerText.text = answer;
			// With less than one second left the text reads 00:00:00 while the timer is still
			// positive. The shuffle is then requested from this branch, and again on each frame
			// until the value reaches zero or below.
			if (answer == "00:00:00") {
				StoreShuffle.instance.Shuffle();
			}
		}
		else {
			// Reached every frame once the offer has expired, so both steps repeat for as long as
			// the timer stays at or below zero. The null test lets the store run in a scene
			// without StoreShuffle.
			PromotionsManager.FirebaseShowUpsellInStore = 0;
			if (StoreShuffle.instance != null) {
				StoreShuffle.instance.Shuffle();
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		// Published before the other setup calls, so code reached from them through Store.instance
		// sees this object.
		instance = this;
		// Shows the balance at once. UpdateInventory refreshes it after purchases.
		coinText.text = RALVENIXGameConstants.coinBalance.ToString ();
		// StartCoroutine runs InitializeDate up to its first yield before setValues starts; the
		// rest continues over later frames. The coroutine is tied to this object and stops if the
		// object is deactivated or destroyed.
		StartCoroutine (DateMaster.instance.InitializeDate ());
		// setValues calls handleIAPPrize while currentOffer still holds the value left from before
		// this Start, because SelectRandomOffer runs after it.
		setValues ();
		SelectRandomOffer ();
		// Recomputed after SelectRandomOffer so Special_Pack matches the newly chosen offer. The
		// specialPack label written inside setValues is not rewritten here.
		RALVENIXGameConstants.Special_Pack = handleIAPPrize();
		// The cached image is read only when PromoCaching.upsellLoaded is set and a file for this
		// offer exists. Otherwise storeRawImage keeps the image set in the scene.
		if (PromoCaching.upsellLoaded)
		{
			// Example: with currentOffer 3 the path is upsellStoreImg_3.upsell directly under
			// Application.persistentDataPath.
			string tmpPath = Application.persistentDataPath + "/" + "upsellStoreImg_" + currentOffer + ".upsell";
			if(System.IO.File.Exists(tmpPath))
			{
				// Reads the whole file synchronously on the main thread during Start.
				byte[] tmpBytes = System.IO.File.ReadAllBytes(tmpPath);
				// LoadImage replaces this 1x1 texture with the decoded image's size and format.
				Texture2D tmpTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				tmpTexture.LoadImage(tmpBytes);
				// Only a decoded texture wider than 8 pixels replaces the existing image, so a
				// tiny or undecodable file leaves the scene image in place.
				if (tmpTexture.width > 8){
					storeRawImage.texture = tmpTexture;
				}
			}
		}
	}

	/// <summary>
	/// Copies RALVENIXGameConstants.PromoteUpsellCoinpack into currentOffer; there is no random
	/// choice. If that offer's timer has already run out, it clears FirebaseShowUpsellInStore and
	/// asks StoreShuffle to shuffle. Start calls it after setValues.
	/// </summary>
	public void SelectRandomOffer ()
	{
		currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;
		
		// The negated comparison treats zero and negative values as expired. currentOffer must be
		// at least 1 and within the array, or this index throws before the shuffle is reached.
		if (!(DateMaster.specialOfferSeconds[currentOffer - 1] > 0))
		{
			PromotionsManager.FirebaseShowUpsellInStore = 0;
			try
			{
				// The empty catch hides any exception, including a missing StoreShuffle instance,
				// so an expired offer with no shuffler just leaves currentOffer as copied.
				StoreShuffle.instance.Shuffle();
			}catch{};
		}
	}

	/// <summary>
	/// Rewrites only this store's label from coinBalance. Other screens' coin texts are refreshed
	/// only at the end of UpdateInventory.
	/// </summary>
	public void setCoinBalance ()
	{
		coinText.text = RALVENIXGameConstants.coinBalance.ToString ();
	}

	/// <summary>
	/// Logs the store opening, resolves FireBaseSource from storeAccessed, then fills every amount
	/// and price label and the two purchased states. Start calls it. The purchase methods later
	/// read FireBaseSource and these label texts for analytics, so it has to run first.
	/// </summary>
	public void setValues ()
	{
		// The Source parameter is the raw storeAccessed value; the Firebase events below use the
		// mapped FireBaseSource names instead.
		GAHelper.LogEvent ("Open Store", "Source", RALVENIXGameConstants.storeAccessed, 1);
		// The purchase methods call int.Parse(EventCount) whenever onlineContest is set, and an
		// empty string would make Parse throw. So it is defaulted here to 0, which those calls
		// report as level 1.
		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty) {
			GameDatas.instance.EventCount = "0";
		}
		
		// Maps the screen that opened the store to an analytics source name. A value with no case
		// logs no open_store event here and leaves FireBaseSource unchanged.
		switch (RALVENIXGameConstants.storeAccessed) {
		// The in-game and end-screen sources split on onlineContest into se_ and sd_ prefixed
		// names.
		case "Ingame Screen":
			if (GameDatas.instance.onlineContest) {
				FireBaseSource = "se_ingame_store_buttton";
				GAHelper.LogFireBaseEvent ("open_store", "source", "se_ingame_store_buttton");
			} else {
				FireBaseSource = "sd_ingame_store_buttton";
				GAHelper.LogFireBaseEvent ("open_store", "source", "sd_ingame_store_buttton");
			}
			break;
		// Profile and main menu have one fixed name each, independent of contest mode.
		case "profile":
			FireBaseSource = "profile";
			GAHelper.LogFireBaseEvent ("open_store", "source", FireBaseSource);
			break;
		case "End Screen":
			if (GameDatas.instance.onlineContest) {
				FireBaseSource = "se_end_screen";
				GAHelper.LogFireBaseEvent ("open_store", "source", "se_end_screen");
			} else {
				FireBaseSource = "sd_end_screen";
				GAHelper.LogFireBaseEvent ("open_store", "source", "sd_end_screen");
			}
			break;
		case "MainMenu":
			FireBaseSource = "home_screen";
			GAHelper.LogFireBaseEvent ("open_store", "source", FireBaseSource);
			break;
		// The flags are checked in order: openWin, then openVote, then onlineContest. If both list
		// flags are set, the source is sw_level_select.
		case "Level Select":
			if (OnlineEventsListsManager.openWin) {
				FireBaseSource = "sw_level_select";
				GAHelper.LogFireBaseEvent ("open_store", "source", "sw_level_select");
			} else if (OnlineEventsListsManager.openVote) {
				FireBaseSource = "vt_level_select";
				GAHelper.LogFireBaseEvent ("open_store", "source", "vt_level_select");
			} else if (GameDatas.instance.onlineContest) {
				FireBaseSource = "se_level_select";
				GAHelper.LogFireBaseEvent ("open_store", "source", "se_level_select");
			} else {
				FireBaseSource = "sd_level_select";
				GAHelper.LogFireBaseEvent ("open_store", "source", "sd_level_select");
			}
			break;
		// These four popup sources pass storeAccessed through unchanged as the Firebase source.
		case "locked_popup_se":
		case "locked_popup_vt":
		case "se_asset_popup":
		case "sd_asset_popup":
			FireBaseSource = RALVENIXGameConstants.storeAccessed;
			GAHelper.LogFireBaseEvent ("open_store", "source", FireBaseSource);
			break;
			
		}
		
		// Sent for every opening, whether or not storeAccessed matched a case.
		GAHelper.LogRichEvent ("Open Store");
		// Each pack gets one comma at a fixed index that assumes a fixed digit count: index 1
		// turns 1500 into 1,500, index 2 turns 25000 into 25,000 and index 3 turns 100000 into
		// 100,000. An amount with another digit count gets the comma in the wrong place, and one
		// shorter than the index makes Insert throw.
		coinPack_1.text = RALVENIXGameConstants.CoinPack_1.ToString ();
		coinPack_1.text = coinPack_1.text.Insert (1, ",");
		coinPack_2.text = RALVENIXGameConstants.CoinPack_2.ToString ();
		coinPack_2.text = coinPack_2.text.Insert (1, ",");
		coinPack_3.text = RALVENIXGameConstants.CoinPack_3.ToString ();
		coinPack_3.text = coinPack_3.text.Insert (2, ",");
		coinPack_4.text = RALVENIXGameConstants.CoinPack_4.ToString ();
		coinPack_4.text = coinPack_4.text.Insert (2, ",");
		coinPack_5.text = RALVENIXGameConstants.CoinPack_5.ToString ();
		coinPack_5.text = coinPack_5.text.Insert (2, ",");
		coinPack_6.text = RALVENIXGameConstants.CoinPack_6.ToString ();
		coinPack_6.text = coinPack_6.text.Insert (3, ",");
		coinPack_7.text = RALVENIXGameConstants.CoinPack_7.ToString ();
		coinPack_7.text = coinPack_7.text.Insert (3, ",");
		// Computed from currentOffer as it stands now; in Start that is the offer from before
		// SelectRandomOffer runs.
		RALVENIXGameConstants.Special_Pack = handleIAPPrize ();
		specialPack.text = RALVENIXGameConstants.Special_Pack.ToString ();
		
		// DynamicPrices uses fixed slots: 0 unlock all, 1 to 5 packs one to five, 6 remove ads, 8
		// and 9 packs six and seven, 10 special pack. This method does not read slot 7, and slots
		// 11 to 15 are read only by GetPurchaseCost.
		LocalizedCoinPack1.text = RALVENIXGameConstants.DynamicPrices [1].ToString ();
		LocalizedCoinPack2.text = RALVENIXGameConstants.DynamicPrices [2].ToString ();
		LocalizedCoinPack3.text = RALVENIXGameConstants.DynamicPrices [3].ToString ();
		LocalizedCoinPack4.text = RALVENIXGameConstants.DynamicPrices [4].ToString ();
		LocalizedCoinPack5.text = RALVENIXGameConstants.DynamicPrices [5].ToString ();
		// Set to the price here, then possibly replaced by the purchased text below, and then set
		// once more by the GracePlay check at the end of the method.
		LocalizedPrizeRemoveAd.text = RALVENIXGameConstants.DynamicPrices [6].ToString ();
		
		// Packs six and seven skip slot 7 and use slots 8 and 9.
		LocalizedCoinPack6.text = RALVENIXGameConstants.DynamicPrices [8].ToString ();
		LocalizedCoinPack7.text = RALVENIXGameConstants.DynamicPrices [9].ToString ();
		// The special pack label is fixed to slot 10. GetPurchaseCost may return a different slot
		// for the same offer.
		LocalizedSpecialPack.text = RALVENIXGameConstants.DynamicPrices [10].ToString ();
		
		// With unlockAllOutfits set, both labels get a purchased text chosen by currentLanguage.
		// Any code not listed falls back to the same text as code 0.
		if (RALVENIXGameConstants.unlockAllOutfits) {
			if (RALVENIXGameConstants.currentLanguage == 1) {
				LocalizedPrizeRemoveAd.text = "Acheté";
			} else if (RALVENIXGameConstants.currentLanguage == 0) {
				LocalizedPrizeRemoveAd.text = "Purchased";
			} else if (RALVENIXGameConstants.currentLanguage == 5) {
				LocalizedPrizeRemoveAd.text = "gekauft";
			} else if (RALVENIXGameConstants.currentLanguage == 2) {
				LocalizedPrizeRemoveAd.text = "Acquistati";
			} else if (RALVENIXGameConstants.currentLanguage == 3) {
				LocalizedPrizeRemoveAd.text = "Comprado";
			} else if (RALVENIXGameConstants.currentLanguage == 4) {
				LocalizedPrizeRemoveAd.text = "Comprado";
			} else if (RALVENIXGameConstants.currentLanguage == 6) {
				LocalizedPrizeRemoveAd.text = "Telah Dibeli";
			} else {
				LocalizedPrizeRemoveAd.text = "Purchased";
			}

			// The same language ladder as above, this time for the unlock-all label.
			if (RALVENIXGameConstants.currentLanguage == 1) {
				LocalizedPrizeUnlockAll.text = "Acheté";
			} else if (RALVENIXGameConstants.currentLanguage == 0) {
				LocalizedPrizeUnlockAll.text = "Purchased";
			} else if (RALVENIXGameConstants.currentLanguage == 5) {
				LocalizedPrizeUnlockAll.text = "gekauft";
			} else if (RALVENIXGameConstants.currentLanguage == 2) {
				LocalizedPrizeUnlockAll.text = "Acquistati";
			} else if (RALVENIXGameConstants.currentLanguage == 3) {
				LocalizedPrizeUnlockAll.text = "Comprado";
			} else if (RALVENIXGameConstants.currentLanguage == 4) {
				LocalizedPrizeUnlockAll.text = "Comprado";
			} else if (RALVENIXGameConstants.currentLanguage == 6) {
				LocalizedPrizeUnlockAll.text = "Telah Dibeli";
			} else {
				LocalizedPrizeUnlockAll.text = "Purchased";
			}
		} else {
			// Without the unlock, the label shows the unlock-all price from slot 0.
			LocalizedPrizeUnlockAll.text = RALVENIXGameConstants.DynamicPrices [0].ToString ();
		}
		
		// GracePlay of 1000 or more marks ads as removed; MangeRemoveAds sets exactly 1000. Below
		// that, the remove-ads label goes back to its price, which replaces the purchased text
		// written above when unlockAllOutfits is true.
		if (RALVENIXGameConstants.GracePlay >= 1000) {
			MangeRemoveAds ();
		} else {
			// Repeats the slot 6 assignment made earlier, undoing any change between the two.
			LocalizedPrizeRemoveAd.text = RALVENIXGameConstants.DynamicPrices [6].ToString ();
		}
	}

	/// <summary>
	/// Opens the promotion scene in upsell mode.
	/// </summary>
	public void openSpecialOffers () 
	{
		// Set before the scene load so the loaded scene already sees the flag when it starts.
		PromotionsManager.isUpsellPopup = true;
		// Additive load, so this store stays loaded underneath the popup.
		GameMethods.loadAdditive ("PromotionPopUp");
	}

	/// <summary>
	/// Returns the coin amount of the pack named by promoted_iap_id in the current upsell entry. It
	/// starts from the current Special_Pack, so an id that is not one of the fourteen coin pack ids
	/// (an offers id, for example) keeps the previous value. Example: currentOffer 2 whose entry
	/// names coinpack3 returns CoinPack_3.
	/// </summary>
	public int handleIAPPrize ()
	{
		int currentCost = RALVENIXGameConstants.Special_Pack;

		// Any exception from the lookup or the string cast is swallowed, and Special_Pack is
		// returned unchanged.
		try {
			// Looks up the entry by the decimal string of currentOffer, so offer 1 is key "1".
			switch ((string)PromotionsManager.UpsellSequence [currentOffer.ToString ()] ["promoted_iap_id"]) {
			// Each pack has two id variants, and both map to the same amount.
			case "com.ralnovan.fashiondiva.coinpack1":
			case "com.ralnovan.fdus.coinpack1":
				currentCost = RALVENIXGameConstants.CoinPack_1;
				break;
			case "com.ralnovan.fashiondiva.coinpack2":
			case "com.ralnovan.fdus.coinpack2":
				currentCost = RALVENIXGameConstants.CoinPack_2;
				break;
			case "com.ralnovan.fashiondiva.coinpack3":
			case "com.ralnovan.fdus.coinpack3":
				currentCost = RALVENIXGameConstants.CoinPack_3;
				break;
			case "com.ralnovan.fashiondiva.coinpack4":
			case "com.ralnovan.fdus.coinpack4":
				currentCost = RALVENIXGameConstants.CoinPack_4;
				break;
			case "com.ralnovan.fashiondiva.coinpack5":
			case "com.ralnovan.fdus.coinpack5":
				currentCost = RALVENIXGameConstants.CoinPack_5;
				break;
			case "com.ralnovan.fashiondiva.coinpack6":
			case "com.ralnovan.fdus.coinpack6":
				currentCost = RALVENIXGameConstants.CoinPack_6;
				break;
			case "com.ralnovan.fashiondiva.coinpack7":
			case "com.ralnovan.fdus.coinpack7":
				currentCost = RALVENIXGameConstants.CoinPack_7;
				break;
			}
		} catch {
		}
		// On no match or on an error, this is the value Special_Pack already had, so repeated
		// calls are stable.
		return currentCost;
	}

	/// <summary>
	/// Returns the display price for the current upsell's promoted_iap_id. Offers ids 1 to 6 map to
	/// DynamicPrices slots 10 to 15, and any other id keeps the slot 10 default. Unlike
	/// handleIAPPrize, the lookup here has no try/catch, so a missing entry throws to the caller,
	/// buyProduct.
	/// </summary>
	public string GetPurchaseCost()
	{
		// Default for ids not listed, including coin pack ids.
		string purchaseCost = RALVENIXGameConstants.DynamicPrices [10].ToString ();
		// Same entry and field that handleIAPPrize reads, so both describe the same promoted
		// product.
		switch ((string)PromotionsManager.UpsellSequence [currentOffer.ToString ()] ["promoted_iap_id"]) {
		case "com.ralnovan.fashiondiva.offers1":
		case "com.ralnovan.fdus.offers":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [10].ToString ();
			break;
		case "com.ralnovan.fashiondiva.offers2":
		case "com.ralnovan.fdus.offers2":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [11].ToString ();
			break;
		case "com.ralnovan.fashiondiva.offers3":
		case "com.ralnovan.fdus.offers3":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [12].ToString ();
			break;
		case "com.ralnovan.fashiondiva.offers4":
		case "com.ralnovan.fdus.offers4":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [13].ToString ();
			break;
		case "com.ralnovan.fashiondiva.offers5":
		case "com.ralnovan.fdus.offers5":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [14].ToString ();
			break;
		case "com.ralnovan.fashiondiva.offers6":
		case "com.ralnovan.fdus.offers6":
			purchaseCost = RALVENIXGameConstants.DynamicPrices [15].ToString ();
			break;
		}
		// Returned as text, ready for the iap_price event.
		return purchaseCost;
	}

	/// <summary>
	/// isStoreLoaded follows the component's enabled state: set here and cleared in OnDisable, so
	/// other code can tell whether a store is active.
	/// </summary>
	void OnEnable ()
	{
		RALVENIXGameConstants.isStoreLoaded = true;
	}

	/// <summary>
	/// Cleared on disable, which also happens when the Store scene is unloaded.
	/// </summary>
	void OnDisable ()
	{
		RALVENIXGameConstants.isStoreLoaded = false;
	}
	
	/// <summary>
	/// Handler for the remove-ads button. It logs the tap and iap_get parameters, increments
	/// IAP_VIEW_COUNT, and only with a network stores the remove-ads id in currentOfferId and
	/// starts the purchase. UpdateInventory then handles the result through its remove-ads case.
	/// </summary>
	public void BuyNoAds ()
	{
		GAHelper.LogRichEvent ("Get IAP Ad-Free Game Play");
		// Sets the IAP_clicked PlayerPrefs key before any network check, so it records the tap
		// even if no purchase starts.
		PlayerPrefs.SetInt ("IAP_clicked", 1);
		// The level label is SE:<EventCount+1> in an online contest, otherwise SD:<contestId+1>;
		// EventCount 4 gives SE:5. Inside a game the item label is currentItem_unlockCoin, here
		// with no empty-item check, and NONE elsewhere.
		if (InGameScript.instance != null) {	
			if (GameDatas.instance.onlineContest)
				GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			else
				GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
		}
		else
		{
			// Outside a game there is no item context, so NONE is sent.
			if (GameDatas.instance.onlineContest)
				GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
			else
				GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
		}
		// Sends the iap_get parameters one call at a time, each with the same event name.
		GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "ads_free_gameplay");
		GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
		// Days since install comes from DateMaster.returnDays, turned into text.
		GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
		if (GameDatas.instance.onlineContest) {
			// The chapter name and level follow the same contest split as the SE/SD label above.
			GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
			GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
		} else {
			GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
			GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
		}
		// The price is the remove-ads label text, which may already read as a purchased text.
		GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedPrizeRemoveAd.text.ToString ());
		GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
		// Source is the name resolved by setValues for this store visit.
		GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
		GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_noadsPosition);
		// Incremented before the network check, so it counts taps even when no purchase starts.
		RALVENIXGameConstants.IAP_VIEW_COUNT ++;
		// Offline, nothing is stored or bought, and currentOfferId keeps whatever id an earlier
		// purchase left.
		if(EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			// Stored before BuyProductID so UpdateInventory sees the remove-ads id when the result
			// comes back.
			currentOfferId = "com.ralnovan.fd.removeads";
			UnityIAPManager.instance.BuyProductID("com.ralnovan.fd.removeads");
		}
	}

	/// <summary>
	/// Starts a purchase for a product number. It resolves the product id into currentOfferId,
	/// sends analytics for the matching product if a network is available, and passes the id to
	/// UnityIAPManager. The result is handled later by UpdateInventory, which reads the same
	/// currentOfferId.
	/// </summary>
	public void buyProduct(int productid)
	{
		// Product 10 is the special offer. Its id comes from the promoted_iap_cost field of the
		// current upsell entry, and its price from GetPurchaseCost, which throws if the entry is
		// missing.
		if (productid == 10) {
			currentOfferId = (string)PromotionsManager.UpsellSequence [currentOffer.ToString ()] ["promoted_iap_cost"];
			currentOfferCost = GetPurchaseCost ();
		} else {
			// Any other number indexes purchaseIDs directly, so it must be within that array.
			currentOfferId = RALVENIXGameConstants.purchaseIDs[productid];
		}

		// currentOfferId is already set at this point, so an offline tap still changes it without
		// buying.
		if(EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			// This switch only sends analytics. Every id, including ones with no case such as
			// offers2 to offers6, reaches BuyProductID below.
			switch(currentOfferId)
			{
			case "com.ralnovan.fdus.unlockall":
			case "com.ralnovan.fashiondiva.unlockall":
				// Unlock-all sends only the tap and context events, with no iap_get parameters.
				GAHelper.LogEvent ("Get IAP Unlock All Outfits", "Tap");
				GAHelper.LogRichEvent ("Get IAP Unlock All Outfits");
				// The item label is used only when an in-game item is actually selected; an empty
				// currentItem falls back to NONE.
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP asset", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP asset", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				break;
			
			// The remove-ads ids log the same events as BuyNoAds does, minus the iap_get
			// parameters.
			case "com.ralnovan.fduds.removeads":
			case "com.ralnovan.fd.removeads":
				GAHelper.LogRichEvent ("Get IAP Ad-Free Game Play");
				// Marks that a purchase was attempted; set per product case, not for unlock-all.
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				break;
			
			case "com.ralnovan.fdus.coinpack1":
			case "com.ralnovan.fashiondiva.coinpack1":
				// Every coin pack case follows the same pattern: a rich event, the context event,
				// then iap_get parameters with the pack's own name, price label and store position
				// value.
				GAHelper.LogRichEvent ("Get IAP Budget");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Budget", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Budget", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				// Each parameter goes out as its own call under iap_get.
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "budget");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				// For product 10 the logged price is GetPurchaseCost's value, because the special
				// offer promotes this pack; a direct tap logs the pack's own price label.
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack1.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				// Each pack reports its own store position from RALVENIXGameConstants.
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_budgetPosition);
				break;
			
			case "com.ralnovan.fdus.coinpack2":
			case "com.ralnovan.fashiondiva.coinpack2":
				// Pack two, same logging pattern as pack one, with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Bargain");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Bargain", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Bargain", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "bargain");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack2.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_bargainPosition);
				break;
			
			case "com.ralnovan.fdus.coinpack3":
			case "com.ralnovan.fashiondiva.coinpack3":
				// Pack three, same pattern with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Steal");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance != null && InGameScript.instance.currentItem !=string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Steal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Steal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "steal");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack3.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_stealPosition);
				break;
			
			case "com.ralnovan.fdus.coinpack4":
			case "com.ralnovan.fashiondiva.coinpack4":
				// Pack four, same pattern with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Hot Deal");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem !=string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Hot Deal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Hot Deal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "hot_deal");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack4.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_hotdealPosition);
				break;
			
			case "com.ralnovan.fdus.coinpack5":
			case "com.ralnovan.fashiondiva.coinpack5":
				// Pack five, same pattern with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Super Sale");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Super Sale", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);				
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Super Sale", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "super_sale");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack5.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_supersalePosition);
				break;
			
			case "com.ralnovan.fdus.coinpack6":
			case "com.ralnovan.fashiondiva.coinpack6":
				// Pack six, same pattern with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Buys Everything!");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Buys Everything", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Buys Everything", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "buys_everything");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack6.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_buyallPosition);
				break;
			
			case "com.ralnovan.fdus.coinpack7":
			case "com.ralnovan.fashiondiva.coinpack7":
				// Pack seven, same pattern with its own names and position.
				GAHelper.LogRichEvent ("Get IAP Value Pack");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "value_pack");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedCoinPack7.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , FireBaseSource);
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , RALVENIXGameConstants.store_valuepackPosition);
				break;

			// Only the first offer id has a case here. Its context event reuses the Value Pack
			// name, while the rich event and iap_name identify the special offer.
			case "com.ralnovan.fdus.offers":
			case "com.ralnovan.fashiondiva.offers1":
				GAHelper.LogRichEvent ("Get Special Offer");
				PlayerPrefs.SetInt ("IAP_clicked", 1);
				if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
					else
						GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				}
				else
				{
					if (GameDatas.instance.onlineContest)
						GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
					else
						GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "iap_name" , "store_special_offer");
				GAHelper.LogFireBaseEvent ("iap_get" , "session" , RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent ("iap_get" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_events");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "chapter_name" , "style_diary");
					GAHelper.LogFireBaseEvent ("iap_get" , "Level" , GameDatas.instance.contestId + 1);
				}
				// Product 10 logs the GetPurchaseCost price; otherwise the special pack label.
				if (productid == 10) {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , currentOfferCost.ToString ());
				} else {
					GAHelper.LogFireBaseEvent ("iap_get" , "iap_price" , LocalizedSpecialPack.text.ToString ());
				}
				GAHelper.LogFireBaseEvent ("iap_get" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
				// Source and position are fixed for the special offer rather than taken from
				// FireBaseSource.
				GAHelper.LogFireBaseEvent ("iap_get" , "source" , "store_special_offer");
				GAHelper.LogFireBaseEvent ("iap_get" , "position_no" , 1);
				break;
			}

			// Runs for every id once the network check has passed. The outcome comes back later
			// through UpdateInventory.
			UnityIAPManager.instance.BuyProductID(currentOfferId);
		}
	}

	/// <summary>
	/// Handles a finished purchase. It dispatches on the stored currentOfferId set by buyProduct or
	/// BuyNoAds, so it must be called before another purchase overwrites that id. Coins are added
	/// only when isValid is true, but analytics, BUYCOUNTER and the display refresh at the end run
	/// either way.
	/// </summary>
	public void UpdateInventory (string purchasedItem, bool isValid)
	{
		// Sent once for every result, before the product is known.
		GAHelper.LogEvent ("Buy In-App Purchase", "Tap");
		switch(currentOfferId)
		{
		// Remove-ads sends no analytics here; only a valid result calls MangeRemoveAds.
		case "com.ralnovan.fduds.removeads":
		case "com.ralnovan.fd.removeads":
			if(isValid)
				MangeRemoveAds ();
			break;

		case "com.ralnovan.fdus.coinpack1":
		case "com.ralnovan.fashiondiva.coinpack1":
			// Each coin pack case logs the context, gameplays, install day and source events, adds
			// the pack to coinBalance and BoughtCoin when valid, then sends the iap_buy parameters
			// with verified 1 or 0.
			GAHelper.LogRichEvent ("Get IAP Budget");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Budget", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Budget", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			// The Source here is the raw storeAccessed value; the iap_buy source further down uses
			// FireBaseSource.
			GAHelper.LogEvent ("Buy IAP Budget", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Budget", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Budget", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				// coinBalance and BoughtCoin grow by the same amount. An invalid result leaves
				// both untouched.
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_1;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_1;
			}
			// Reports the pack size as earned even when isValid is false and nothing was added.
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_1);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_1);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "budget");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack1.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			// BUYCOUNTER increases on every result that reaches a pack case, valid or not, and is
			// sent right after.
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			// Packs one and two set removeAds and destroy both ad views regardless of isValid.
			// They leave GracePlay and the remove-ads button unchanged, unlike MangeRemoveAds.
			RALVENIXGameConstants.removeAds = true;
			MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
			MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
			break;
		
		case "com.ralnovan.fdus.coinpack2":
		case "com.ralnovan.fashiondiva.coinpack2":
			// Pack two, same flow as pack one with its own amount and labels.
			GAHelper.LogRichEvent ("Buy IAP Bargain");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Bargain", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Bargain", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Bargain", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Bargain", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Bargain", "Source", RALVENIXGameConstants.storeAccessed, 1);
			// Only a valid result adds CoinPack_2.
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_2;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_2;
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_2);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_2);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "bargain");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack2.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			RALVENIXGameConstants.removeAds = true;
			MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
			MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
			break;
		
		case "com.ralnovan.fdus.coinpack3":
		case "com.ralnovan.fashiondiva.coinpack3":
			// Pack three, same logging and crediting as the earlier packs.
			GAHelper.LogRichEvent ("Buy IAP Steal");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Steal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Steal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Steal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Steal", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Steal", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_3;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_3;
				// From pack three up, a valid purchase runs the full MangeRemoveAds, which also
				// sets GracePlay to 1000 and disables the remove-ads button.
				MangeRemoveAds ();
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_3);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_3);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "steal");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack3.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		
		case "com.ralnovan.fdus.coinpack4":
		case "com.ralnovan.fashiondiva.coinpack4":
			// Pack four, same flow as pack three.
			GAHelper.LogRichEvent ("Buy IAP Hot Deal");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Hot Deal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Hot Deal", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Hot Deal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Hot Deal", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Hot Deal", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_4;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_4;
				MangeRemoveAds ();
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_4);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_4);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "hot_deal");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack4.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		
		case "com.ralnovan.fdus.coinpack5":
		case "com.ralnovan.fashiondiva.coinpack5":
			// Pack five, same flow as pack three.
			GAHelper.LogRichEvent ("Buy IAP Super Sale");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Super Sale", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Super Sale", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Super Sale", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Super Sale", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Super Sale", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_5;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_5;
				MangeRemoveAds ();
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_5);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_5);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "super_sale");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack5.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		
		case "com.ralnovan.fdus.coinpack6":
		case "com.ralnovan.fashiondiva.coinpack6":
			// Pack six, same flow as pack three.
			GAHelper.LogRichEvent ("Buy IAP Buys Everything");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Buys Everything", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Buys Everything", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Buys Everything", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Buys Everything", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Buys Everything", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_6;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_6;
				MangeRemoveAds ();
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_6);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_6);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "buys_everything");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack6.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		
		case "com.ralnovan.fdus.coinpack7":
		case "com.ralnovan.fashiondiva.coinpack7":
			// Pack seven, same flow as pack three.
			GAHelper.LogRichEvent ("Buy IAP Value Pack");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_7;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_7;
				MangeRemoveAds ();
			}
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.CoinPack_7);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.CoinPack_7);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "value_pack");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedCoinPack7.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , FireBaseSource);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		
		// All twelve offer ids share one case and credit Special_Pack, the amount handleIAPPrize
		// derived from the promoted coin pack. Their price is logged from the special pack label,
		// not from currentOfferCost.
		case "com.ralnovan.fdus.offers":
		case "com.ralnovan.fashiondiva.offers1":
		case "com.ralnovan.fdus.offers2":
		case "com.ralnovan.fashiondiva.offers2":
		case "com.ralnovan.fdus.offers3":
		case "com.ralnovan.fashiondiva.offers3":
		case "com.ralnovan.fdus.offers4":
		case "com.ralnovan.fashiondiva.offers4":
		case "com.ralnovan.fdus.offers5":
		case "com.ralnovan.fashiondiva.offers5":
		case "com.ralnovan.fdus.offers6":
		case "com.ralnovan.fashiondiva.offers6":
			// Logs under the Value Pack event names, while iap_name marks it as the store special
			// offer.
			GAHelper.LogRichEvent ("Buy IAP Value Pack");
			if(InGameScript.instance !=null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
				else
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
			}
			else
			{
				if (GameDatas.instance.onlineContest)
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1), "NONE", 1);
				else
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
			}
			GAHelper.LogEvent ("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays ().ToString (), 1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
			if(isValid)
			{
				// The credited amount depends on Special_Pack having been computed for the same
				// offer that was bought.
				RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.Special_Pack;
				RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.Special_Pack;
				MangeRemoveAds ();
			}
			// As with the packs, this reports the amount even when no coins were added.
			GAHelper.LogFireBaseEvent ("total_coins_earned" , "iap_packs" , RALVENIXGameConstants.Special_Pack);
			GAHelper.UserProperty ("total_coins_earned" , RALVENIXGameConstants.Special_Pack);
			GAHelper.UserProperty ("total_coins_balance" , RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_name" , "store_special_offer");
			GAHelper.LogFireBaseEvent ("iap_buy" , "session" , RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent ("iap_buy" , "days_since_install" , DateMaster.instance.returnDays ().ToString ());
			if (isValid) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "verified" , 0);
			}
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_events");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , int.Parse (GameDatas.instance.EventCount)+1);
			} else {
				GAHelper.LogFireBaseEvent ("iap_buy" , "chapter_name" , "style_diary");
				GAHelper.LogFireBaseEvent ("iap_buy" , "Level" , GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_price" , LocalizedSpecialPack.text.ToString ());
			GAHelper.LogFireBaseEvent ("iap_buy" , "gameplays" , RALVENIXGameConstants.GamePlayCount);
			// Source is fixed to store_special_offer, matching the name buyProduct uses for this
			// product.
			GAHelper.LogFireBaseEvent ("iap_buy" , "source" , "store_special_offer");
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent ("iap_buy" , "iap_count" , RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty ("bought_iap" , RALVENIXGameConstants.BUYCOUNTER);
			break;
		}
		// After any result, valid or not, the balance is pushed to every coin display that is
		// currently open.
		coinText.text = RALVENIXGameConstants.coinBalance.ToString ();
		// Only the first one present of InGameScript, ScoreHandlerScript and ProfilePage is
		// updated, in that order. The in-game screen also gets handleLockPanel called. The main
		// menu, event lists and reward screen below are each checked on their own.
		if (InGameScript.instance != null) {
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
			InGameScript.instance.handleLockPanel ();
		} else if (ScoreHandlerScript.instance != null) {
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
		} else if (ProfilePage.instance != null) {
			ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString ();
		}
		if (MainMenuScript.instance != null) {
			// The chained assignment writes the same text into both main menu labels.
			MainMenuScript.instance.totalCoinsEvents.text = MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString ();
		}
		if (OnlineEventsListsManager.instance != null) {
			// Both event list labels receive the same text in one chained assignment.
			OnlineEventsListsManager.instance.totalCoinsVoteWin.text = OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
		}

		if (OfflineEventsListsManager.instance != null) {
			OfflineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
		}
		if (RewardInterface.instance != null) {
			RewardInterface.instance.TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}
	
	/// <summary>
	/// Marks ads as removed in shared state, destroys the banner and exit ad, then disables the
	/// remove-ads button and shows a purchased text by currentLanguage. setValues calls it when
	/// GracePlay is already at least 1000; UpdateInventory calls it after valid purchases of
	/// remove-ads, pack three and above, and offers.
	/// </summary>
	public void MangeRemoveAds ()
	{
		// removeAds and GracePlay 1000 together make up the removed state; setValues tests the
		// GracePlay part on the next opening.
		RALVENIXGameConstants.removeAds = true;
		RALVENIXGameConstants.GracePlay = 1000;
		// Phone and tablet use different ad ids; DeviceSize.isPhone picks which banner id and exit
		// ad id to destroy.
		MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
		MoPubAndroid.DestroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
		// Holds right after the assignment above, so the button and label update on each call.
		if (RALVENIXGameConstants.GracePlay >= 1000) {
			removeAd.interactable = false;
			// Unlisted language codes fall back to the same text as code 0.
			if(RALVENIXGameConstants.currentLanguage == 1){LocalizedPrizeRemoveAd.text = "Acheté";}
			else if(RALVENIXGameConstants.currentLanguage == 0){LocalizedPrizeRemoveAd.text = "Purchased";}
			else if(RALVENIXGameConstants.currentLanguage == 5){LocalizedPrizeRemoveAd.text = "gekauft";}
			else if(RALVENIXGameConstants.currentLanguage == 2){LocalizedPrizeRemoveAd.text = "Acquistati";}
			else if(RALVENIXGameConstants.currentLanguage == 3){LocalizedPrizeRemoveAd.text = "Comprado";}
			else if(RALVENIXGameConstants.currentLanguage == 4){LocalizedPrizeRemoveAd.text = "Comprado";}
			else if(RALVENIXGameConstants.currentLanguage == 6){LocalizedPrizeRemoveAd.text = "Telah Dibeli";}
			else{LocalizedPrizeRemoveAd.text = "Purchased";}
		}
	}

	public void updateDatabase()
	{
	}

	/// <summary>
	/// Unloads the Store scene first. Then, if an in-game screen exists and showTimeUpLoseScreen is
	/// set, TimeKeeper shows the end screen.
	/// </summary>
	public void closeStore ()
	{
		GameMethods.unloadAdditive ("Store");
		if (InGameScript.instance != null) {
			// Outside a game this flag is not checked, and closing the store only unloads it.
			if (RALVENIXGameConstants.showTimeUpLoseScreen) {
				TimeKeeper.instance.ShowEndScreen ();
			}
		}	
	}
}
