/*
 * Drives the promotion popup scene. On start it parses a built-in JSON promotion sequence and a
 * JSON upsell list. It then shows one of two things: the next promotion in the sequence (an in-app
 * purchase offer or a cross-promotion), or a panel of timed special offers whose images come from
 * cached files. Persistent counters in P31Prefs record which sequence entry comes next and how
 * often the popup has appeared. Button handlers log analytics, start purchases through
 * UnityIAPManager or open a store URL, and unload the additive scene; the Update*Inventory methods
 * credit coins after a purchase result and refresh whichever coin labels are live. Price and coin
 * lookups all read the shared promotedIAPID field, so it must be set before handleIAPPromotion,
 * SpecialOfferCoinAmount or FetchTargetCoinPackAmount runs.
 */
using Prime31;
using SimpleJSON;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PromotionsManager : MonoBehaviour
{
	/// <summary>
	/// Parsed from PromotionSequenceData in Start and read by key, where keys are 1-based entry
	/// numbers written as strings.
	/// </summary>
	public static JSONNode PromotionSequence;

	/// <summary>
	/// Parsed from UpsellIAPData in Start; entry key i fills offer slot i-1 in the multiple-offer
	/// panel's timer, text, image and object arrays.
	/// </summary>
	public static JSONNode UpsellSequence;

	/// <summary>
	/// Set in Awake to the most recently awakened manager.
	/// </summary>
	public static PromotionsManager instance;

	public GameObject iap_panel;

	public GameObject also_play_panel;

	public GameObject upsell_panel;

	public GameObject multipleUpsellOffers_panel;

	public Text UpsellTimeText;

	public Text IAPTimeText;

	public Text IAPCOIN;

	public Text IAPPRIZE;

	public RawImage IAPRawImage;

	public RawImage AlsoPlayRawImage;

	public RawImage UpsellRawImage;

	/// <summary>
	/// Parallel arrays indexed by offer slot; slot i-1 belongs to UpsellSequence key i.
	/// </summary>
	public RawImage[] multipleOfferImage;

	public GameObject[] multipleOffers;

	public Text[] multipleOfferTimeText;

	/// <summary>
	/// Loop cap for the promotion sequence; showPromotion resets it to 3 before comparing, and in
	/// that check a value of 0 would mean no cap.
	/// </summary>
	public static int FirebasePromotionLoopCounter = 3;

	public static int FirebaseImpressionCounter = 5;

	public static int FirebaseShowPromotion = 1;

	/// <summary>
	/// Built-in sequence keyed "1" to "7". The first six are IAP entries with promotion_type,
	/// creative_url, promoted_iap and promoted_iap_id. The seventh is an AlsoPlay entry carrying
	/// promotion_url instead of the IAP fields.
	/// </summary>
	public static string PromotionSequenceData = "{\n\t\"1\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack6.png\",\n\t\t\"promoted_iap\": \"store_buyall\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack6\"\n\t},\n\t\"2\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack5.png\",\n\t\t\"promoted_iap\": \"store_superSale\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack5\"\n\t},\n\t\"3\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack4.png\",\n\t\t\"promoted_iap\": \"store_hotDeal\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack4\"\n\t},\n\n\t\"4\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack3.png\",\n\t\t\"promoted_iap\": \"store_steal\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack3\"\n\t},\n\t\"5\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack2.png\",\n\t\t\"promoted_iap\": \"store_bargain\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack2\"\n\t},\n\t\"6\": {\n\t\t\"promotion_type\": \"IAP\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack1.png\",\n\t\t\"promoted_iap\": \"store_budget\",\n\t\t\"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack1\"\n\t},\n\t\"7\": {\n\t\t\"promotion_type\": \"AlsoPlay\",\n\t\t\"creative_url\": \"http://cdn.promotions.example/international_fashion_stylist/promotions/alsoplay_popup.png\",\n\t\t\"promotion_url\": \"https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dalso%26utm_campaign%3Dfd_android_also\"\n\t}\n}";

	public static int FirebaseShowUpsellYOYO = 1;

	public static int FirebaseShowUpsellInStore = 1;

	[HideInInspector]
	public const string IAP_PROMOTION = "IAP";

	[HideInInspector]
	public const string ALSOPLAY_PROMOTION = "AlsoPlay";

	[HideInInspector]
	public const string UPSELL_PROMOTION = "UpSell";

	public static bool isEndScreen;

	/// <summary>
	/// When true at Start, the upsell panel is shown instead of the next promotion; Start clears
	/// it, so it applies to one load only.
	/// </summary>
	public static bool isUpsellPopup;

	/// <summary>
	/// Gates the per-offer countdown in Update; this class only ever clears it.
	/// </summary>
	public static bool TimerUpdated;

	/// <summary>
	/// Shared state of the offer on screen. showPromotion and BuySpecialOffer set these,
	/// handleIAPPromotion sets coinAmount, and the buy, later and inventory methods read them for
	/// logging and lookups.
	/// </summary>
	public string currentIAPName;

	public string imageURL;

	public string promotedIAPID;

	public int coinAmount;

	/// <summary>
	/// Subtracted from the hidden-slot count in checkForAvailableOffer before deciding whether
	/// every offer has expired.
	/// </summary>
	public static int runningOffer = 3;

	/// <summary>
	/// Offer number parsed from the clicked object's name; UpdateSpecialOfferInventory reuses it to
	/// look up the same UpsellSequence entry.
	/// </summary>
	public int OfferClicked = 1;

	public static string UpsellIAPData = string.Empty;

	/// <summary>
	/// checkForAvailableOffer recounts this from zero, so the resets in Start and Update do not
	/// change its result.
	/// </summary>
	public int expireCount;

	public static DateTime[] offerEndTime = new DateTime[6];

	/// <summary>
	/// False from Awake until Start has parsed the JSON and opened a panel, so Update never reads
	/// UpsellSequence before it exists. checkForAvailableOffer sets it false again to stop the
	/// timers once everything has expired.
	/// </summary>
	public bool startTimeUpdate;

	/// <summary>
	/// Persisted sequence position. showPromotion displays key PromotionCounter+1 and then
	/// increments the counter, so afterwards the shown entry sits at key PromotionCounter.
	/// </summary>
	public static int PromotionCounter
	{
		get
		{
			return P31Prefs.getInt("PromotionCounter");
		}
		set
		{
			P31Prefs.setInt("PromotionCounter", value);
		}
	}

	public static int IngameImpressionCounter
	{
		get
		{
			return P31Prefs.getInt("IngameImpressionCounter");
		}
		set
		{
			P31Prefs.setInt("IngameImpressionCounter", value);
		}
	}

	/// <summary>
	/// Persisted count of popup showings; showPromotion and showUpsellPopup increment it before
	/// logging, and the button handlers log its current value.
	/// </summary>
	public static int AppearanceCounter
	{
		get
		{
			return P31Prefs.getInt("AppearanceCounter");
		}
		set
		{
			P31Prefs.setInt("AppearanceCounter", value);
		}
	}

	/// <summary>
	/// Persisted loop count compared against FirebasePromotionLoopCounter; once it reaches the cap,
	/// showPromotion unloads the popup instead of showing an entry. Nothing in this class changes
	/// it.
	/// </summary>
	public static int PromotionLoopCounter
	{
		get
		{
			return P31Prefs.getInt("PromotionLoopCounter");
		}
		set
		{
			P31Prefs.setInt("PromotionLoopCounter", value);
		}
	}

	public static bool showUpsellPopUp
	{
		get
		{
			return P31Prefs.getBool("showUpsellPopUp");
		}
		set
		{
			P31Prefs.setBool("showUpsellPopUp", value);
		}
	}

	/// <summary>
	/// Dismiss handler: logs the "later" action and its source, adds fields that depend on the
	/// promotion type, then unloads the popup scene. UpSell and IAP log the same three fields;
	/// AlsoPlay logs the image URL instead of an IAP name; null or any other type logs only action
	/// and source.
	/// </summary>
	public void LaterClicked(string promotionType)
	{
		GAHelper.LogFireBaseEvent("upsell_popup", "action", "later");
		// isFloating selects whether the source is logged as the floating button or as auto; each
		// handler logs it and then resets it.
		if (RALVENIXGameConstants.isFloating)
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button");
		}
		else
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto");
		}
		if (promotionType != null)
		{
			if (promotionType != UPSELL_PROMOTION)
			{
				if (promotionType != IAP_PROMOTION)
				{
					if (promotionType == ALSOPLAY_PROMOTION)
					{
						GAHelper.LogFireBaseEvent("upsell_popup", "also_play", imageURL);
						GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
					}
				}
				else
				{
					GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName);
					GAHelper.LogFireBaseEvent("upsell_popup", "image_link", imageURL);
					GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName);
				GAHelper.LogFireBaseEvent("upsell_popup", "image_link", imageURL);
				GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
			}
		}
		// Closing clears isFloating and TimerUpdated, so a later popup is logged as auto and
		// starts with its countdown stopped.
		GameMethods.unloadAdditive("PromotionPopUp");
		RALVENIXGameConstants.isFloating = false;
		TimerUpdated = false;
	}

	/// <summary>
	/// Buy handler for one slot of the multiple-offer panel. The clicked object's name must have
	/// the form prefix_number, as in the "offer_N" names showUpsellPopup gives the images; e.g.
	/// "offer_2" gives OfferClicked 2 and reads UpsellSequence key "2". A name with no '_' or with
	/// a non-numeric second part throws before anything is logged.
	/// </summary>
	public void BuySpecialOffer(GameObject offerClicked)
	{
		string[] array = offerClicked.name.Split('_');
		OfferClicked = int.Parse(array[1]);
		// SpecialOfferCoinAmount reads promotedIAPID, so the entry's product id is stored there
		// first.
		promotedIAPID = UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
		int num = SpecialOfferCoinAmount();
		string text = UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
		currentIAPName = UpsellSequence[OfferClicked.ToString()]["promoted_iap"];
		string text2 = UpsellSequence[OfferClicked.ToString()]["promoted_iap_cost"];
		// promotedIAPID is then replaced by the entry's promoted_iap_cost value, and that value is
		// what handleIAPPromotion matches and what BuyProductID receives.
		promotedIAPID = text2;
		string text3 = handleIAPPromotion();
		GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy");
		if (RALVENIXGameConstants.isFloating)
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button");
		}
		else
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto");
		}
		GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName);
		GAHelper.LogFireBaseEvent("upsell_popup", "image_link", imageURL);
		GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
		GAHelper.LogFireBaseEvent("iap_get", "iap_name", text);
		GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
		GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
		// Level is logged 1-based. EventCount is a string parsed with int.Parse, which throws on a
		// non-numeric value; contestId is used as a number directly.
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
		}
		GAHelper.LogFireBaseEvent("iap_get", "iap_price", text3);
		GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
		GAHelper.LogFireBaseEvent("iap_get", "source", "upsell_popup");
		// NetworkAvailable shows the prompt itself when offline; the purchase starts only when it
		// returns true, while the analytics above are sent either way.
		if (EventButtonUtility.NetworkAvailable(showPrompt: true, "Please connect to the network and try again.", "OK"))
		{
			RALVENIXGameConstants.isFloating = false;
			UnityIAPManager.instance.BuyProductID(promotedIAPID);
		}
		// Labels are refreshed from the current balance; the balance itself only changes in
		// UpdateSpecialOfferInventory.
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		if (Store.instance != null)
		{
			Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}

	/// <summary>
	/// Purchase-result handler for a special offer. It looks up the entry chosen by OfferClicked,
	/// credits coins only when isValid, logs the purchase with a verified flag, increments
	/// BUYCOUNTER either way and refreshes the coin labels.
	/// </summary>
	public void UpdateSpecialOfferInventory(string purchasedItem, bool isValid)
	{
		// The price is computed before promotedIAPID is reset on the next line, so it follows
		// whatever value promotedIAPID held on entry.
		string text = handleIAPPromotion();
		promotedIAPID = UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
		// A coin pack id gives that pack's size and any other id gives Special_Pack; e.g. a
		// coinpack3 entry credits CoinPack_3.
		int num = SpecialOfferCoinAmount();
		string text2 = UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
		GAHelper.LogRichEvent("Get Special Offer");
		if (isValid)
		{
			// Only a verified purchase changes the balance and removes ads; an unverified one is
			// still logged below with verified 0.
			RALVENIXGameConstants.coinBalance += num;
			RALVENIXGameConstants.BoughtCoin += num;
			MangeRemoveAds();
		}
		GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", num);
		GAHelper.UserProperty("total_coins_earned", num);
		GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
		GAHelper.LogFireBaseEvent("iap_buy", "iap_name", text2);
		GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
		GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
		if (isValid)
		{
			GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
		}
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
		}
		GAHelper.LogFireBaseEvent("iap_buy", "iap_price", text);
		GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
		GAHelper.LogFireBaseEvent("iap_buy", "source", "upsell_popup");
		// BUYCOUNTER grows on every call, verified or not.
		RALVENIXGameConstants.BUYCOUNTER++;
		GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
		GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
		// Only the first live screen in this order gets its label updated: in-game, then score,
		// then profile, else the main menu and events list together.
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
			InGameScript.instance.handleLockPanel();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		else
		{
			if (MainMenuScript.instance != null)
			{
				Text totalCoinMainMenu = MainMenuScript.instance.totalCoinMainMenu;
				// The chained assignment writes the same balance string to both the events label
				// and the main menu label.
				string coinText = (MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString());
				totalCoinMainMenu.text = coinText;
			}
			if (OnlineEventsListsManager.instance != null)
			{
				Text totalCoinsEvents = OnlineEventsListsManager.instance.totalCoinsEvents;
				string text3 = (OnlineEventsListsManager.instance.totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString());
				totalCoinsEvents.text = text3;
			}
		}
		// The main menu and store labels are refreshed again whichever branch above ran.
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		if (Store.instance != null)
		{
			Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}

	/// <summary>
	/// Buy handler for the single upsell offer. It always reads UpsellSequence key "1" and takes
	/// the price from DynamicPrices[10], the slot handleIAPPromotion uses for the offers1 product.
	/// The network check here only decides whether the popup closes; the method logs and then hides
	/// the main menu's IAPUpsellYOYO object.
	/// </summary>
	public void BuyUpsellOffer()
	{
		promotedIAPID = UpsellSequence["1"]["promoted_iap_id"];
		int num = RALVENIXGameConstants.Special_Pack;
		string text = UpsellSequence["1"]["promoted_iap"];
		string text2 = RALVENIXGameConstants.DynamicPrices[10];
		GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy");
		if (RALVENIXGameConstants.isFloating)
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button");
		}
		else
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto");
		}
		// currentIAPName holds whatever the last shown promotion or special offer left in it. The
		// name read from key "1" above is logged separately as iap_name.
		GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName);
		GAHelper.LogFireBaseEvent("upsell_popup", "image_link", imageURL);
		GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
		GAHelper.LogFireBaseEvent("iap_get", "iap_name", text);
		GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
		GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
		}
		GAHelper.LogFireBaseEvent("iap_get", "iap_price", text2);
		GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
		GAHelper.LogFireBaseEvent("iap_get", "source", "upsell_popup");
		if (EventButtonUtility.NetworkAvailable(showPrompt: true, "Please connect to the network and try again.", "OK"))
		{
			GameMethods.unloadAdditive("PromotionPopUp");
			RALVENIXGameConstants.isFloating = false;
			TimerUpdated = false;
		}
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
			MainMenuScript.instance.IAPUpsellYOYO.SetActive(false);
		}
	}

	/// <summary>
	/// Runs before Start, so the timer gate stays closed while the JSON is still unparsed.
	/// </summary>
	private void Awake()
	{
		instance = this;
		startTimeUpdate = false;
	}

	/// <summary>
	/// Parses both sequences each time the popup scene starts, then takes one of two paths: the
	/// upsell panel or the next promotion.
	/// </summary>
	private void Start()
	{
		expireCount = 0;
		UpsellTimeText.text = string.Empty;
		IAPTimeText.text = string.Empty;
		PromotionSequence = JSON.Parse(PromotionSequenceData);
		UpsellSequence = JSON.Parse(UpsellIAPData);
		if (isUpsellPopup)
		{
			// The date coroutine is started before the panel is filled, and showUpsellPopup does
			// not wait for it.
			StartCoroutine(DateMaster.instance.InitializeDate());
			isUpsellPopup = false;
			showUpsellPopup();
		}
		else
		{
			showPromotion();
		}
		// Opening the gate only now means Update's first pass already sees the parsed
		// UpsellSequence.
		startTimeUpdate = true;
	}

	/// <summary>
	/// Per-frame countdown for each special-offer slot. While TimerUpdated is set and a slot has
	/// seconds left, it subtracts the frame time, formats the remainder and keeps the slot visible;
	/// otherwise it hides the slot and checks whether the whole popup can close.
	/// </summary>
	private void Update()
	{
		if (!startTimeUpdate)
		{
			return;
		}
		try
		{
			// Keys run from 1 to Count and map to index i-1 in specialOfferSeconds,
			// multipleOfferTimeText and multipleOffers, so those arrays need at least Count
			// entries.
			for (int i = 1; i <= UpsellSequence.Count; i++)
			{
				expireCount = 0;
				if (TimerUpdated && DateMaster.specialOfferSeconds[i - 1] > 0.0)
				{
					DateMaster.specialOfferSeconds[i - 1] -= Time.deltaTime;
					TimeSpan timeSpan = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds[i - 1]);
					// Under one day the text is hh:mm:ss, e.g. 3725 seconds shows 01:02:05. 90061
					// seconds is 1 day plus 01:01:01 and shows "1 Day", and 200000 seconds shows
					// "2 Days".
					string text = ((timeSpan.Days <= 0) ? $"{timeSpan.Hours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}" : ((timeSpan.Days != 1) ? (timeSpan.Days + " Days") : (timeSpan.Days + " Day")));
					multipleOfferTimeText[i - 1].text = text;
					if (!multipleOffers[i - 1].activeSelf)
					{
						multipleOffers[i - 1].SetActive(value: true);
					}
				}
				else
				{
					// A slot whose time has run out, or any slot while TimerUpdated is false, is
					// hidden, and the expiry check runs again on each such frame.
					try
					{
						multipleOffers[i - 1].SetActive(value: false);
						checkForAvailableOffer();
					}
					catch
					{
					}
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Counts hidden offer slots, subtracts runningOffer when it is positive, and closes the popup
	/// once the result reaches the slot count. E.g. three slots all hidden with runningOffer 0
	/// gives 3, which reaches 3, so the timers stop and the scene unloads; with runningOffer 3 the
	/// same case gives 0 and the popup stays.
	/// </summary>
	public void checkForAvailableOffer()
	{
		expireCount = 0;
		for (int i = 0; i < multipleOffers.Length; i++)
		{
			if (!multipleOffers[i].activeSelf)
			{
				expireCount++;
			}
		}
		if (runningOffer > 0)
		{
			expireCount -= runningOffer;
		}
		if (expireCount >= multipleOffers.Length)
		{
			// Closing the gate first keeps Update from running this check again while the scene
			// unloads.
			startTimeUpdate = false;
			GameMethods.unloadAdditive("PromotionPopUp");
			// The store reshuffle only happens when both the store and its shuffler exist.
			if (Store.instance != null && StoreShuffle.instance != null)
			{
				StoreShuffle.instance.Shuffle();
			}
		}
	}

	/// <summary>
	/// Opens the multiple-offer panel and, once PromoCaching reports the upsell images as cached,
	/// loads each cached image file into its slot. Slots whose file is missing keep their current
	/// image and visibility.
	/// </summary>
	public void showUpsellPopup()
	{
		multipleUpsellOffers_panel.SetActive(value: true);
		// Without cached images the panel stays open, but nothing is loaded or logged and
		// AppearanceCounter is not incremented.
		if (!PromoCaching.upsellLoaded)
		{
			return;
		}
		for (int i = 1; i <= UpsellSequence.Count; i++)
		{
			string path = Application.persistentDataPath + "/upsellStoreImg_" + i + ".upsell";
			if (File.Exists(path))
			{
				byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/upsellStoreImg_" + i + ".upsell");
				// The 1x1 size is only a start; LoadImage resizes the texture to the decoded PNG
				// or JPG, and SetNativeSize then sizes the RawImage to match.
				Texture2D texture2D = new Texture2D(1, 1, TextureFormat.RGBA32, mipmap: false);
				texture2D.LoadImage(data);
				multipleOfferImage[i - 1].texture = texture2D;
				multipleOfferImage[i - 1].SetNativeSize();
				// This name uses the "offer_N" form that BuySpecialOffer splits on '_' to find the
				// offer number.
				multipleOfferImage[i - 1].name = "offer_" + i;
				multipleOffers[i - 1].SetActive(value: true);
			}
		}
		GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, currentIAPName);
		AppearanceCounter++;
		GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter);
		GAHelper.LogFireBaseEvent("upsell_popup_shown", "discounted", 1);
	}

	/// <summary>
	/// Maps promotedIAPID to its display price from DynamicPrices, with two accepted ids per
	/// product mapped to the same slot. For coin packs it also sets coinAmount; e.g. a coinpack6 id
	/// returns DynamicPrices[8] and sets coinAmount to CoinPack_6. An unmatched id returns an empty
	/// string and leaves coinAmount unchanged.
	/// </summary>
	public string handleIAPPromotion()
	{
		string result = string.Empty;
		switch (promotedIAPID)
		{
		case "com.ralnovan.fashiondiva.unlockall":
		case "com.ralnovan.fdus.unlockall":
			result = RALVENIXGameConstants.DynamicPrices[0];
			break;
		case "com.ralnovan.fashiondiva.coinpack1":
		case "com.ralnovan.fdus.coinpack1":
			result = RALVENIXGameConstants.DynamicPrices[1];
			coinAmount = RALVENIXGameConstants.CoinPack_1;
			break;
		case "com.ralnovan.fashiondiva.coinpack2":
		case "com.ralnovan.fdus.coinpack2":
			result = RALVENIXGameConstants.DynamicPrices[2];
			coinAmount = RALVENIXGameConstants.CoinPack_2;
			break;
		case "com.ralnovan.fashiondiva.coinpack3":
		case "com.ralnovan.fdus.coinpack3":
			result = RALVENIXGameConstants.DynamicPrices[3];
			coinAmount = RALVENIXGameConstants.CoinPack_3;
			break;
		case "com.ralnovan.fashiondiva.coinpack4":
		case "com.ralnovan.fdus.coinpack4":
			result = RALVENIXGameConstants.DynamicPrices[4];
			coinAmount = RALVENIXGameConstants.CoinPack_4;
			break;
		case "com.ralnovan.fashiondiva.coinpack5":
		case "com.ralnovan.fdus.coinpack5":
			result = RALVENIXGameConstants.DynamicPrices[5];
			coinAmount = RALVENIXGameConstants.CoinPack_5;
			break;
		case "com.ralnovan.fd.removeads":
		case "com.ralnovan.fduds.removeads":
			result = RALVENIXGameConstants.DynamicPrices[6];
			break;
		case "com.ralnovan.fashiondiva.unlockmode":
		case "com.ralnovan.fdus.unlockmode":
			result = RALVENIXGameConstants.DynamicPrices[7];
			break;
		case "com.ralnovan.fashiondiva.coinpack6":
		case "com.ralnovan.fdus.coinpack6":
			result = RALVENIXGameConstants.DynamicPrices[8];
			coinAmount = RALVENIXGameConstants.CoinPack_6;
			break;
		case "com.ralnovan.fashiondiva.coinpack7":
		case "com.ralnovan.fdus.coinpack7":
			result = RALVENIXGameConstants.DynamicPrices[9];
			coinAmount = RALVENIXGameConstants.CoinPack_7;
			break;
		case "com.ralnovan.fashiondiva.offers1":
		case "com.ralnovan.fdus.offers":
			result = RALVENIXGameConstants.DynamicPrices[10];
			break;
		case "com.ralnovan.fashiondiva.offers2":
		case "com.ralnovan.fdus.offers2":
			result = RALVENIXGameConstants.DynamicPrices[11];
			break;
		case "com.ralnovan.fashiondiva.offers3":
		case "com.ralnovan.fdus.offers3":
			result = RALVENIXGameConstants.DynamicPrices[12];
			break;
		case "com.ralnovan.fashiondiva.offers4":
		case "com.ralnovan.fdus.offers4":
			result = RALVENIXGameConstants.DynamicPrices[13];
			break;
		case "com.ralnovan.fashiondiva.offers5":
		case "com.ralnovan.fdus.offers5":
			result = RALVENIXGameConstants.DynamicPrices[14];
			break;
		case "com.ralnovan.fashiondiva.offers6":
		case "com.ralnovan.fdus.offers6":
			result = RALVENIXGameConstants.DynamicPrices[15];
			break;
		}
		return result;
	}

	/// <summary>
	/// Coin amount for promotedIAPID: a coin pack id gives that pack's size, and anything else
	/// falls back to Special_Pack.
	/// </summary>
	public int SpecialOfferCoinAmount()
	{
		int result = RALVENIXGameConstants.Special_Pack;
		switch (promotedIAPID)
		{
		case "com.ralnovan.fashiondiva.coinpack1":
		case "com.ralnovan.fdus.coinpack1":
			result = RALVENIXGameConstants.CoinPack_1;
			break;
		case "com.ralnovan.fashiondiva.coinpack2":
		case "com.ralnovan.fdus.coinpack2":
			result = RALVENIXGameConstants.CoinPack_2;
			break;
		case "com.ralnovan.fashiondiva.coinpack3":
		case "com.ralnovan.fdus.coinpack3":
			result = RALVENIXGameConstants.CoinPack_3;
			break;
		case "com.ralnovan.fashiondiva.coinpack4":
		case "com.ralnovan.fdus.coinpack4":
			result = RALVENIXGameConstants.CoinPack_4;
			break;
		case "com.ralnovan.fashiondiva.coinpack5":
		case "com.ralnovan.fdus.coinpack5":
			result = RALVENIXGameConstants.CoinPack_5;
			break;
		case "com.ralnovan.fashiondiva.coinpack6":
		case "com.ralnovan.fdus.coinpack6":
			result = RALVENIXGameConstants.CoinPack_6;
			break;
		case "com.ralnovan.fashiondiva.coinpack7":
		case "com.ralnovan.fdus.coinpack7":
			result = RALVENIXGameConstants.CoinPack_7;
			break;
		}
		return result;
	}

	/// <summary>
	/// Shows the entry at key PromotionCounter+1 while PromotionLoopCounter is under the cap, and
	/// otherwise unloads the popup. E.g. PromotionCounter 0 shows key "1" and leaves the counter at
	/// 1, which is the key BuyPromotionOffer and openPromotedApp read back.
	/// </summary>
	public void showPromotion()
	{
		string promotionType = PromotionSequence[(PromotionCounter + 1).ToString()]["promotion_type"];
		// The cap is reset to 3 here, so the check below reduces to PromotionLoopCounter < 3.
		FirebasePromotionLoopCounter = 3;
		if (FirebasePromotionLoopCounter == 0 || PromotionLoopCounter < FirebasePromotionLoopCounter)
		{
			AppearanceCounter++;
			GAHelper.LogFireBaseEvent("upsell_popup_shown", "action", "shown");
			GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "auto");
			// A type other than IAP or AlsoPlay opens no panel, but the appearance is still
			// counted and PromotionCounter still advances.
			if (promotionType != null)
			{
				if (promotionType != IAP_PROMOTION)
				{
					if (promotionType == ALSOPLAY_PROMOTION)
					{
						also_play_panel.SetActive(value: true);
						// The panel opens even before the images are cached; only the image and
						// the extra logging need promoLoaded.
						if (PromoCaching.promoLoaded)
						{
							GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter);
							imageURL = PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];
							GAHelper.LogFireBaseEvent("upsell_popup_shown", "also_play", imageURL);
							string path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
							if (File.Exists(path))
							{
								byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
								Texture2D texture2D = new Texture2D(1, 1, TextureFormat.RGBA32, mipmap: false);
								texture2D.LoadImage(data);
								AlsoPlayRawImage.texture = texture2D;
								AlsoPlayRawImage.SetNativeSize();
							}
						}
					}
				}
				else
				{
					iap_panel.SetActive(value: true);
					if (PromoCaching.promoLoaded)
					{
						currentIAPName = PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap"];
						promotedIAPID = PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap_id"];
						// handleIAPPromotion must run before the coin label is filled, because it
						// is what sets coinAmount.
						IAPPRIZE.text = handleIAPPromotion();
						IAPCOIN.text = coinAmount.ToString();
						GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, currentIAPName);
						GAHelper.LogFireBaseEvent("upsell_popup_shown", "appearance_counter", AppearanceCounter);
						GAHelper.LogFireBaseEvent("upsell_popup_shown", "discounted", 0);
						imageURL = PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];
						GAHelper.LogFireBaseEvent("upsell_popup_shown", "image_link", imageURL);
						string path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
						if (File.Exists(path))
						{
							byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
							Texture2D texture2D = new Texture2D(1, 1, TextureFormat.RGBA32, mipmap: false);
							texture2D.LoadImage(data);
							IAPRawImage.texture = texture2D;
							IAPRawImage.SetNativeSize();
						}
					}
				}
			}
			// Advancing after display makes PromotionCounter the key of the entry now on screen.
			PromotionCounter++;
		}
		else
		{
			GameMethods.unloadAdditive("PromotionPopUp");
			RALVENIXGameConstants.isFloating = false;
		}
	}

	/// <summary>
	/// Buy handler for the sequence IAP panel. It relies on showPromotion having set promotedIAPID
	/// and on PromotionCounter still pointing at the shown entry; when the network is up it closes
	/// the popup and starts the purchase with that id.
	/// </summary>
	public void BuyPromotionOffer()
	{
		// Reading key PromotionCounter rather than PromotionCounter+1 picks the entry
		// showPromotion just displayed.
		string a = PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];
		string text = handleIAPPromotion();
		int value = FetchTargetCoinPackAmount();
		GAHelper.LogFireBaseEvent("upsell_popup", "action", "buy");
		if (RALVENIXGameConstants.isFloating)
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button");
		}
		else
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto");
		}
		GAHelper.LogFireBaseEvent("upsell_popup", IAP_PROMOTION, currentIAPName);
		GAHelper.LogFireBaseEvent("upsell_popup", "image_link", imageURL);
		GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
		GAHelper.LogFireBaseEvent("iap_get", "iap_name", a);
		GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
		GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
		}
		GAHelper.LogFireBaseEvent("iap_get", "iap_price", (text).ToString());
		GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
		GAHelper.LogFireBaseEvent("iap_get", "source", "upsell_popup");
		if (EventButtonUtility.NetworkAvailable(showPrompt: true, "Please connect to the network and try again.", "OK"))
		{
			GameMethods.unloadAdditive("PromotionPopUp");
			RALVENIXGameConstants.isFloating = false;
			TimerUpdated = false;
			UnityIAPManager.instance.BuyProductID(promotedIAPID);
		}
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}

	/// <summary>
	/// Same mapping as SpecialOfferCoinAmount but with 0 as the fallback, so a non-coin product
	/// credits nothing in UpdatePromotionInventory.
	/// </summary>
	private int FetchTargetCoinPackAmount()
	{
		int result = 0;
		switch (promotedIAPID)
		{
		case "com.ralnovan.fashiondiva.coinpack1":
		case "com.ralnovan.fdus.coinpack1":
			result = RALVENIXGameConstants.CoinPack_1;
			break;
		case "com.ralnovan.fashiondiva.coinpack2":
		case "com.ralnovan.fdus.coinpack2":
			result = RALVENIXGameConstants.CoinPack_2;
			break;
		case "com.ralnovan.fashiondiva.coinpack3":
		case "com.ralnovan.fdus.coinpack3":
			result = RALVENIXGameConstants.CoinPack_3;
			break;
		case "com.ralnovan.fashiondiva.coinpack4":
		case "com.ralnovan.fdus.coinpack4":
			result = RALVENIXGameConstants.CoinPack_4;
			break;
		case "com.ralnovan.fashiondiva.coinpack5":
		case "com.ralnovan.fdus.coinpack5":
			result = RALVENIXGameConstants.CoinPack_5;
			break;
		case "com.ralnovan.fashiondiva.coinpack6":
		case "com.ralnovan.fdus.coinpack6":
			result = RALVENIXGameConstants.CoinPack_6;
			break;
		case "com.ralnovan.fashiondiva.coinpack7":
		case "com.ralnovan.fdus.coinpack7":
			result = RALVENIXGameConstants.CoinPack_7;
			break;
		}
		return result;
	}

	/// <summary>
	/// Purchase-result handler for a sequence promotion. It uses the same entry lookup as
	/// BuyPromotionOffer, credits FetchTargetCoinPackAmount coins only when isValid, logs the
	/// purchase and refreshes labels. Unlike the special-offer version it has no profile-page
	/// branch and no final main menu and store refresh.
	/// </summary>
	public void UpdatePromotionInventory(string purchasedItem, bool isValid)
	{
		string a = PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];
		string text = handleIAPPromotion();
		int value = FetchTargetCoinPackAmount();
		GAHelper.LogEvent("Buy In-App Purchase", "Tap");
		GAHelper.LogRichEvent("Get IAP Budget");
		if (isValid)
		{
			RALVENIXGameConstants.coinBalance += value;
			RALVENIXGameConstants.BoughtCoin += value;
			MangeRemoveAds();
		}
		GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", value);
		GAHelper.UserProperty("total_coins_earned", value);
		GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
		GAHelper.LogFireBaseEvent("iap_buy", "iap_name", a);
		GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
		GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
		if (isValid)
		{
			GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
		}
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
		}
		GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (text).ToString());
		GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
		GAHelper.LogFireBaseEvent("iap_buy", "source", "upsell_popup");
		// BUYCOUNTER grows whether or not the purchase was verified.
		RALVENIXGameConstants.BUYCOUNTER++;
		GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
		GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
			InGameScript.instance.handleLockPanel();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		else
		{
			if (MainMenuScript.instance != null)
			{
				Text totalCoinMainMenu = MainMenuScript.instance.totalCoinMainMenu;
				string coinText = (MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString());
				totalCoinMainMenu.text = coinText;
			}
			if (OnlineEventsListsManager.instance != null)
			{
				Text totalCoinsEvents = OnlineEventsListsManager.instance.totalCoinsEvents;
				string text2 = (OnlineEventsListsManager.instance.totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString());
				totalCoinsEvents.text = text2;
			}
		}
	}

	/// <summary>
	/// Install handler for the AlsoPlay panel; it reads promotion_url from the entry at
	/// PromotionCounter, the one just shown. Online, it closes the popup and opens the URL;
	/// offline, it only shows the network prompt and leaves the popup open.
	/// </summary>
	public void openPromotedApp()
	{
		string promotionUrl = PromotionSequence[PromotionCounter.ToString()]["promotion_url"];
		GAHelper.LogFireBaseEvent("upsell_popup", "action", "install");
		if (RALVENIXGameConstants.isFloating)
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "float_button");
		}
		else
		{
			GAHelper.LogFireBaseEvent("upsell_popup", "source", "auto");
		}
		GAHelper.LogFireBaseEvent("upsell_popup", "also_play", imageURL);
		GAHelper.LogFireBaseEvent("upsell_popup", "appearance_counter", AppearanceCounter);
		// Reachability is read from Unity directly, so the NetworkAvailable call below is made
		// only to show its message.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			GameMethods.unloadAdditive("PromotionPopUp");
			RALVENIXGameConstants.isFloating = false;
			TimerUpdated = false;
			Application.OpenURL(promotionUrl);
		}
		else
		{
			EventButtonUtility.NetworkAvailable(showPrompt: true, "Please connect to the network and try again.", "OK");
		}
	}

	/// <summary>
	/// Called by both inventory handlers after a verified purchase. It sets removeAds for any
	/// product, sets GracePlay to 1000 only for coin packs 3 to 7 in either id form, then destroys
	/// the banner and the exit ad.
	/// </summary>
	public void MangeRemoveAds()
	{
		RALVENIXGameConstants.removeAds = true;
		switch (promotedIAPID)
		{
		case "com.ralnovan.fashiondiva.coinpack3":
		case "com.ralnovan.fdus.coinpack3":
		case "com.ralnovan.fdus.coinpack4":
		case "com.ralnovan.fashiondiva.coinpack4":
		case "com.ralnovan.fdus.coinpack5":
		case "com.ralnovan.fashiondiva.coinpack5":
		case "com.ralnovan.fdus.coinpack6":
		case "com.ralnovan.fashiondiva.coinpack6":
		case "com.ralnovan.fdus.coinpack7":
		case "com.ralnovan.fashiondiva.coinpack7":
			RALVENIXGameConstants.GracePlay = 1000;
			break;
		}
		// DeviceSize.isPhone picks between the phone and tablet ad unit ids, so only the pair
		// matching this device is destroyed.
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
	}
}
