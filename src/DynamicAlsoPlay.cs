/*
 * Shows up to three cross-promotion tiles and opens a store link when one is tapped. Each time the
 * component is enabled, it resets the first two click links to built-in defaults and clears the
 * shared load flag. If a network is reachable, it starts a coroutine that reads slots "one" and
 * "two" from the remote JSON and downloads their images. Otherwise it shows the inspector fallback
 * sprites. The click handlers open the current link for their slot and log analytics, so taps
 * before the fetch finishes use the default links.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DynamicAlsoPlay : MonoBehaviour {


	public UnityEngine.UI.RawImage alsoPlayImg01;
	public UnityEngine.UI.RawImage alsoPlayImg02;
	public UnityEngine.UI.RawImage alsoPlayImg03;
	private string clickURL01;
	private string clickURL02;
	private string clickURL03;
	public string ImageURL01;
	public string ImageURL02;
	public string ImageURL03;
	public string promo01;
	public string promo02;
	public string promo03;
	private WWW imgLink01;
	private WWW imgLink02;
	private WWW imgLink03;
	/// <summary>
	/// Static, so every instance and other scripts see one value; it is cleared on each enable and
	/// set only after a successful fetch.
	/// </summary>
	public static bool bDataLoad = false;
	public Sprite defaultImage01;
	public Sprite defaultImage02;
	public Sprite defaultImage03;

    void OnEnable () {

		clickURL01 = "https://play.google.com/store/apps/details?id=com.example.promoone&referrer=utm_source%3Dalso_play%26utm_campaign%3DFD_in_INT FS";
		clickURL02 = "https://play.google.com/store/apps/details?id=com.example.promotwo&referrer=utm_source%3Dalso_play%26utm_campaign%3DFTDS_in_INT FS";
		clickURL03 = string.Empty;
		bDataLoad = false;

		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Default sprites are not applied on this path, so each image keeps its scene texture
			// until its download succeeds.
			StartCoroutine (FetchPromoData_alsoplay ());

		} 
		else 
		{
			//Internet not connected, set to defaut
			alsoPlayImg01.texture = defaultImage01.texture;
			alsoPlayImg02.texture = defaultImage02.texture;
			alsoPlayImg03.texture = defaultImage03.texture;
		}
    }




	/// <summary>
	/// Steps through result.more_games, finishing slot one's image download before slot two's
	/// starts. Slot three is never read here, so clickURL03 stays empty after OnEnable.
	/// </summary>
	public IEnumerator FetchPromoData_alsoplay(){
		WWW req = new WWW(RALVENIXGameConstants.interstitialLink);		//fetch the json data for updation
		yield return req;

		if (req.error == null)
		{
			Hashtable reqData=(Hashtable)MiniJSON.jsonDecode(req.text);
			Hashtable result = reqData ["result"] as Hashtable;
			Hashtable promo = result ["more_games"] as Hashtable;

			Hashtable promoNo_1 = promo ["one"] as Hashtable;

			imgLink01 = new WWW(promoNo_1["image_url"].ToString());
			ImageURL01 = promoNo_1["image_url"].ToString();
			yield return imgLink01;

			// A failed image download keeps the existing texture, but the click link and campaign
			// below are still replaced with the remote values.
			if (imgLink01.error == null && imgLink01.texture != null) {
				//Image found Assign to texture
				alsoPlayImg01.texture = imgLink01.texture;
			}

			clickURL01 = promoNo_1["click_url"].ToString();
			promo01 = promoNo_1["campaign"].ToString();



			Hashtable promoNo_2 = promo ["two"] as Hashtable;
			imgLink02 = new WWW(promoNo_2["image_url"].ToString());
			ImageURL02 = promoNo_2["image_url"].ToString();
			yield return imgLink02;

			if (imgLink02.error == null && imgLink02.texture != null) {
				//Image found Assign to texture
				alsoPlayImg02.texture = imgLink02.texture ;
			}

			clickURL02 = promoNo_2["click_url"].ToString ();
			promo02 = promoNo_2["campaign"].ToString();

			// This checks only that slot one has some texture, which may be the scene texture
			// rather than the downloaded one.
			if (alsoPlayImg01.texture != null) {
				bDataLoad = true;
			}
			

	


		}else{
			// On a request error every field keeps its OnEnable default and bDataLoad stays false.
			Debug.Log("Error! Error!");
		}


	}



	/// <summary>
	/// The contest branches are checked in order: a voting screen first, then online contest, then
	/// diary.
	/// </summary>
	public void promoClick1()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			Application.OpenURL(clickURL01);

			GAHelper.LogEvent("Cross promotion - 1", "Image URL", ImageURL01.ToString(), 1);
			GAHelper.LogRichEvent("Cross Promotion 1");
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.slot,1);
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.image_url,ImageURL01.ToString());
			// The days-since-install value is sent as a string, unlike the numeric slot value.
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.session,RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.days_since_install,DateMaster.instance.returnDays().ToString());

			if(VotingDetail.instance!=null)
			{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.vote);
			}
			else if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.style_events);
				// The event count is stored as text and logged one higher, so "4" is reported as
				// level 5.
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_level,int.Parse(GameDatas.instance.EventCount)+1);
			}
			else{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.style_diary);
				// The contest id is logged one higher, so id 0 is reported as level 1.
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_level,GameDatas.instance.contestId+1);
			}
		} 
		else 
		{
			// When offline, nothing is opened or logged, and the player is asked to reconnect.
			EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.","OK");
		}
	}
	public void promoClick2()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			Application.OpenURL(clickURL02);

			GAHelper.LogEvent("Cross promotion - 2", "Image URL", ImageURL02.ToString(), 1);
			GAHelper.LogRichEvent("Cross Promotion 2");
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.slot,2);
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.image_url,ImageURL02.ToString());
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.session,RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.days_since_install,DateMaster.instance.returnDays().ToString());

			if(VotingDetail.instance!=null)
			{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.vote);
			}
			else if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.style_events);
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_level,int.Parse(GameDatas.instance.EventCount)+1);
			}
			else{
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_chapter,GAHelper.FiebaseParamType.style_diary);
				GAHelper.LogFireBaseEvent(GAHelper.FirebaseEventType.cross_promotion,GAHelper.FiebaseParamType.last_played_level,GameDatas.instance.contestId+1);
			}
		} 
		else 
		{
			EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.","OK");
		}
		
	}
	/// <summary>
	/// Slot three logs only the plain event and skips the extra analytics sent for slots one and
	/// two.
	/// </summary>
	public void promoClick3()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			Application.OpenURL(clickURL03);
			GAHelper.LogEvent("Cross promotion - 3", "Image URL", ImageURL03.ToString(), 1);
		} 
		else 
		{
			EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.","OK");
		}
	}
}
