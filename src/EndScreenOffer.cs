using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;
#if UNITY_ANDROID && !UNITY_EDITOR
#endif
using System;
using System.IO;
using Firebase.Analytics;


public class EndScreenOffer : MonoBehaviour {
	public Text timerTextOffline;
	public Text timerTextOnline;
	public static int currentOffer = 1;
	public string currentOfferId;
	public RawImage offerButtonOffline;
	public RawImage offerButtonOnline;
	public static int offerSearchCount;
	public static EndScreenOffer instance;
	public string FireBaseSource = "level_select";

	void Update(){
		if (DateMaster.specialOfferSeconds [currentOffer - 1] > 0) {
			DateMaster.specialOfferSeconds [currentOffer - 1] = DateMaster.specialOfferSeconds [currentOffer - 1] - Time.deltaTime;
			TimeSpan timespan = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds [currentOffer - 1]);
			string timeString=string.Empty;
			if (timespan.Days > 0) {
				if (timespan.Days == 1) {
					timeString = timespan.Days + " Day";
				} else {
					timeString = timespan.Days + " Days";
				}
			} else {
				timeString = string.Format("{0:00}:{1:00}:{2:00}",timespan.Hours,timespan.Minutes,timespan.Seconds);
			}
			if (GameDatas.instance.onlineContest) {
				timerTextOnline.text = timeString;
			} else {
				timerTextOffline.text = timeString;
			}
			if (timeString == "00:00:00") {
				if (GameDatas.instance.onlineContest) {
					ScoreHandlerScript.instance.offerMultiplayer.SetActive (false);
				} else {
					ScoreHandlerScript.instance.offerSinglePlayer.SetActive (false);
				}
			}
		}
	}

	void Start () {
		instance = this;
		StartCoroutine (DateMaster.instance.InitializeDate ());
        SelectRandomOffer();
		RALVENIXGameConstants.Special_Pack=handleIAPPrize();
		if(PromoCaching.upsellLoaded){
			string settingsFile = Application.persistentDataPath +
			"/upsellofferbuttonImg_"+currentOffer+".upsell";
			
			if (File.Exists(settingsFile)){
				byte[] savedData = File.ReadAllBytes(settingsFile);
				
				Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				
				texture.LoadImage(savedData);
				
				if(texture.width>8){
					if (GameDatas.instance.onlineContest) {
						offerButtonOnline.texture = texture;
					} else {
						offerButtonOffline.texture = texture;
					}
				}
			}
		}
		ScoreHandlerScript.instance.offerMultiplayer.SetActive (false);
		ScoreHandlerScript.instance.offerSinglePlayer.SetActive (false);
	}

	public void SelectRandomOffer(){
		currentOffer=RALVENIXGameConstants.PromoteUpsellCoinpack;
	}
	public int handleIAPPrize(){
		int retVal=RALVENIXGameConstants.Special_Pack;
		try{
			switch((string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"]){
				case "com.ralnovan.fashiondiva.coinpack1":
				case "com.ralnovan.fdus.coinpack1":
					retVal = RALVENIXGameConstants.CoinPack_1;
				break;
				
				case "com.ralnovan.fashiondiva.coinpack2":
				case "com.ralnovan.fdus.coinpack2":
					retVal = RALVENIXGameConstants.CoinPack_2;
				break;
				
				case "com.ralnovan.fashiondiva.coinpack3":
				case "com.ralnovan.fdus.coinpack3":
					retVal = RALVENIXGameConstants.CoinPack_3;
				break;
				
				case "com.ralnovan.fashiondiva.coinpack4":
				case "com.ralnovan.fdus.coinpack4":
					retVal = RALVENIXGameConstants.CoinPack_4;
				break;
				
				case "com.ralnovan.fashiondiva.coinpack5":
				case "com.ralnovan.fdus.coinpack5":
					retVal = RALVENIXGameConstants.CoinPack_5;
				break;

				case "com.ralnovan.fashiondiva.coinpack6":
				case "com.ralnovan.fdus.coinpack6":
					retVal = RALVENIXGameConstants.CoinPack_6;
				break;
					
				case "com.ralnovan.fashiondiva.coinpack7":
				case "com.ralnovan.fdus.coinpack7":
					retVal = RALVENIXGameConstants.CoinPack_7;
				break;
			}
		}catch{}
		return retVal;
	}
	public void buyProduct(){
		currentOfferId=(string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
		if(EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK")){
			switch(currentOfferId){
			case "com.ralnovan.fdus.offers":
			case "com.ralnovan.fashiondiva.offers1":
				GAHelper.LogRichEvent ("Get Special Offer");
				PlayerPrefs.SetInt ("IAP_clicked",1);
			    if (InGameScript.instance != null && InGameScript.instance.currentItem!=string.Empty) {
			        if (GameDatas.instance.onlineContest) {
				 		GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1),InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin,1);
			    	} else {
			        	GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1),InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin,1);
					}
				}else{
					if (GameDatas.instance.onlineContest) {
						GAHelper.LogEvent ("Get IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1),"NONE",1);
					} else {
						GAHelper.LogEvent ("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1),"NONE",1);
					}
				}
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "store_special_offer");
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install",DateMaster.instance.returnDays().ToString());
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
					GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse (GameDatas.instance.EventCount) + 1);
				} else {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
					GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays",RALVENIXGameConstants.GamePlayCount);
				GAHelper.LogFireBaseEvent("iap_get", "source", "store_special_offer");
				GAHelper.LogFireBaseEvent("iap_get", "position_no", 1);
				break;
			}		
			UnityIAPManager.instance.BuyProductID (currentOfferId);
		}
	}

	public void UpdateInventory(string purchasedItem){
		GAHelper.LogEvent ("Buy In-App Purchase", "Tap");
		
		switch (currentOfferId) {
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
			GAHelper.LogRichEvent ("Buy IAP Value Pack");
			if (InGameScript.instance != null && InGameScript.instance.currentItem!=string.Empty) {
				if (GameDatas.instance.onlineContest) {
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1),InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin,1);
				} else {
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1),InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin,1);
				}
			}else{
					if (GameDatas.instance.onlineContest) {
					GAHelper.LogEvent ("Buy IAP Value Pack", "SE:" + (int.Parse (GameDatas.instance.EventCount) + 1),"NONE",1);
				} else {
					GAHelper.LogEvent ("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1),"NONE",1);
				}
			}
			GAHelper.LogEvent ("Buy IAP Value Pack", "Gameplays",RALVENIXGameConstants.GamePlayCount.ToString(),1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Install Day",DateMaster.instance.returnDays().ToString(),1);
			GAHelper.LogEvent ("Buy IAP Value Pack", "Source",RALVENIXGameConstants.storeAccessed,1);
			RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance + RALVENIXGameConstants.Special_Pack;
			RALVENIXGameConstants.BoughtCoin = RALVENIXGameConstants.BoughtCoin + RALVENIXGameConstants.Special_Pack;
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "store_special_offer");
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install",DateMaster.instance.returnDays().ToString());
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
				GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse (GameDatas.instance.EventCount) + 1);
			} else {
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
				GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
			GAHelper.LogFireBaseEvent("iap_buy", "source", "store_special_offer");
			RALVENIXGameConstants.BUYCOUNTER ++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			MangeRemoveAds ();
			break;
		}
		if (InGameScript.instance != null) {
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
			InGameScript.instance.handleLockPanel ();
		} else if (ScoreHandlerScript.instance != null) {
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString ();
		} else if (ProfilePage.instance != null) {
			ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString ();
		} else {
			if (MainMenuScript.instance != null){
				MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString ();
			}	
			if (OnlineEventsListsManager.instance != null){
				OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString ();
				OnlineEventsListsManager.instance.totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString ();
			}
		}
	}

	public void MangeRemoveAds(){
		RALVENIXGameConstants.removeAds=true;
		RALVENIXGameConstants.GracePlay=1000;
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubBannerPhoneID:RALVENIXGameConstants.mopubBannerTabID);
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubExitAdPhoneID:RALVENIXGameConstants.mopubExitAdTabID);
	}

	public void updateDatabase(){
	}
}
